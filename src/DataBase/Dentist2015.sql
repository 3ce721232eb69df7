-- The clinic's database in its plainest form: the tables and columns that the library's SQL names.
-- The build runs this script through sqlite3 to make DataBase/Dentist2015.db (see the csproj).
-- Names, specifications and codes are declared "collate nocase": SQL Server and SQL Anywhere compare text case-insensitively.
create table Dept(
    ID integer primary key autoincrement,
    Name nvarchar(50) not null
);

create table Employ(
    ID integer primary key autoincrement,
    Name nvarchar(50) not null,
    Worked int not null default 1
);

create table WH_WareHouse(
    ID integer primary key autoincrement,
    Name nvarchar(50) not null
);

create table WH_Supplier(
    ID integer primary key autoincrement,
    Name nvarchar(100) not null collate nocase,
    CompanyCode nvarchar(50),
    Fax nvarchar(50),
    Tel nvarchar(50),
    Email nvarchar(100),
    BankName nvarchar(100),
    BankAccount nvarchar(50),
    Area nvarchar(100),
    [Address] nvarchar(200),
    Remark nvarchar(500)
);

create table WH_SupplierContact(
    ID integer primary key autoincrement,
    SupplierId int not null references WH_Supplier(ID),
    Name nvarchar(50),
    MobilePhoneNumber nvarchar(50),
    Email nvarchar(100)
);

create table WH_SupplierCertificate(
    ID integer primary key autoincrement,
    SupplierId int not null references WH_Supplier(ID),
    Type int not null,
    ExpiryDate datetime not null,
    Image image
);

create table WH_GoodsClass(
    ID integer primary key autoincrement,
    ParentId int references WH_GoodsClass(ID),
    Name nvarchar(50) not null collate nocase
);

create table WH_Goods(
    ID integer primary key autoincrement,
    GoodsClassId int not null references WH_GoodsClass(ID),
    Name nvarchar(100) not null collate nocase,
    Specification nvarchar(100) collate nocase,
    Code nvarchar(50) collate nocase,
    UnitPrice decimal(18,2) not null default 0,
    MeasureUnit nvarchar(20),
    IsInUse bit not null default 1,
    ShortName nvarchar(50),
    SafetyStockMin decimal(18,2),
    SafetyStockMax decimal(18,2),
    LicenseNumber nvarchar(50),
    InputDate datetime not null,
    CurrencySymbol nvarchar(10),
    PurchaseCycleDays int,
    Producer nvarchar(100),
    Remark nvarchar(500),
    ProductionPlace nvarchar(100),
    WharHouseClass nvarchar(50)
);

create table WH_GoodsInWareHouse(
    ID integer primary key autoincrement,
    WareHouseId int not null references WH_WareHouse(ID),
    GoodsId int not null references WH_Goods(ID),
    Number decimal(18,2) not null,
    ExpiryDate datetime
);

create table WH_StockIn(
    ID integer primary key autoincrement,
    StockInNo nvarchar(50),
    InvoiceNo nvarchar(50),
    SupplierId int references WH_Supplier(ID),
    SupplierName nvarchar(100),
    ContactPerson nvarchar(50),
    ContactPhoneNo nvarchar(50),
    MobilePhoneNo nvarchar(50),
    [Address] nvarchar(200),
    Remark nvarchar(500),
    TotalPrice decimal(18,2),
    StockInTime datetime not null,
    OperatorId int not null
);

create table WH_StockInGoods(
    ID integer primary key autoincrement,
    StockInId int not null references WH_StockIn(ID),
    GoodsId int not null references WH_Goods(ID),
    Number decimal(18,2) not null,
    TotalPrice decimal(18,2) not null,
    ExpiryDate datetime
);

create table WH_StockOut(
    ID integer primary key autoincrement,
    StockOutNo nvarchar(50),
    StockOutType int not null,
    DeliveryNo nvarchar(50),
    Department nvarchar(50),
    ContactPerson nvarchar(50),
    ContactPersonType int not null,
    ContactPhoneNo nvarchar(50),
    [Address] nvarchar(200),
    Remark nvarchar(500),
    TotalPrice decimal(18,2),
    StockOutTime datetime not null,
    OperatorId int not null,
    MobilePhoneNo nvarchar(50),
    JobNo nvarchar(50)
);

create table WH_StockOutGoods(
    ID integer primary key autoincrement,
    StockOutId int not null references WH_StockOut(ID),
    GoodsId int not null references WH_Goods(ID),
    Number decimal(18,2) not null,
    TotalPrice decimal(18,2) not null,
    ExpiryDate datetime
);
