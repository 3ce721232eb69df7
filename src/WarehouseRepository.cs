/*
 * Reads and writes the warehouse tables: suppliers with their contacts and certificates, goods
 * classes, goods, stock-in and stock-out documents with their lines, and per-warehouse stock rows.
 * Inserts run an INSERT followed by select @@IDENTITY and write the new key back to the entity.
 * Nested objects with ID 0 are inserted before the rows that reference them, and child rows are
 * inserted once the parent key exists. Updates load the stored row, compare it field by field and
 * write only the changed columns. Selects append a caller-supplied clause after the table name,
 * and class lists start with a synthetic '全部' root that GroupGoodsClass turns into a tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using DentistRepository.Model.WareHouse;
using DentistRepository.Infrastructure;

namespace DentistRepository
{
    /// <summary>
    /// 仓库仓储类
    /// <para>
    ///  1.仓库管理
    /// </para>
    /// </summary>
    public class WarehouseRepository
    {
        /// <summary>
        /// Runs every query and command in this class; each reader it returns is disposed by the
        /// calling method's using block.
        /// </summary>
        private SQLHelper _db = new SQLHelper();
        /// <summary>
        /// Builds the DbParameter objects; it is reached only through CreateDbParameter, which
        /// swaps null for DBNull first.
        /// </summary>
        private DataProvider _provider = new DataProvider();

        /// <summary>
        /// Warehouse name used by the parameterless constructor; the matching WH_WareHouse row is
        /// looked up, or created, the first time its id is needed.
        /// </summary>
        public const string DEFAULT_WAREHOUSE_NAME = "默认仓库";
        public const string DEFAULT_GOODSCLASS_NAME = "默认类别";
        /// <summary>
        /// Warehouse id resolved by name when .Value is first read, creating the WH_WareHouse row
        /// if none matches. Constructing the repository therefore runs no query;
        /// InsertGoodsInWarehouse forces the value only when an entity arrives with WareHouseId 0.
        /// </summary>
        private Lazy<int> _wareHouseId;

        /// <summary>
        /// Binds the repository to the warehouse named DEFAULT_WAREHOUSE_NAME.
        /// </summary>
        public WarehouseRepository() :
            this(WarehouseRepository.DEFAULT_WAREHOUSE_NAME)
        {
        }

        /// <summary>
        /// The name is captured by the closure below, so an unknown name produces a new warehouse
        /// row at first use rather than at construction.
        /// </summary>
        public WarehouseRepository(string warehouseName) 
        {
            // Lazy<int> built from a factory alone runs that factory at most once, even when
            // threads race, and caches the id for the life of this instance. If the lookup throws,
            // the exception is cached and rethrown on every later read.
            _wareHouseId = new Lazy<int>(() =>
            {
                return GetWareHouseIdByName(warehouseName);
            });
        }

        /// <summary>
        /// Maps a reader cell to a string. DBNull.Value and null both become null, and anything
        /// else goes through ToString, so a numeric column read this way comes back as its text.
        /// </summary>
        private string ReadString(object obj)
        { 
            if(obj!=DBNull.Value&&obj!=null)
            {
                return obj.ToString();
            }
            else
            {
               return null;
            }
        }

        private DbParameter CreateDbParameter(string name, object value)
        {
            if (value != null)
            {
                return _provider.CreateDbParameter(name, value);
            }
            else
            {
                return _provider.CreateDbParameter(name, DBNull.Value);
            }
        }

        private int GetWareHouseIdByName(string name)
        {
            var sql = "select ID from WH_WareHouse where Name=@Name";
            var wareHouseId = _db.ExecuteScalar(sql, CreateDbParameter("@Name", name));
            if (wareHouseId == null)
            {
                // The INSERT and the identity select run as one batch, so the value read is the
                // identity produced by this insert.
                sql = "Insert into WH_WareHouse(Name) values(@Name) select @@IDENTITY";
                wareHouseId = _db.ExecuteScalar(sql, CreateDbParameter("@Name", name));
                return Convert.ToInt32(wareHouseId);
            }
            else
            {
                return Convert.ToInt32(wareHouseId);
            }
        }

        #region (表)WH_Supplier 供应商

        /// <summary>
        /// The supplier row is inserted first because its new ID must exist before contacts and
        /// certificates can reference it; the ID is written back onto entity. Both child
        /// collections are enumerated directly, so they must be non-null, and an empty collection
        /// simply inserts nothing.
        /// </summary>
        public void InsertSupplier(WH_Supplier entity)
        {
            var sql =
@"
Insert into WH_Supplier(Name,CompanyCode,Fax,Tel,Email,BankName,BankAccount,Area,[Address],Remark) 
values (@Name,@CompanyCode,@Fax,@Tel,@Email,@BankName,@BankAccount,@Area,@Address,@Remark) select @@IDENTITY";
            // Every column is passed as a parameter, so properties left null are stored as SQL
            // NULL.
            var p = new List<DbParameter>() {
                    CreateDbParameter("@Name", entity.Name),
                    CreateDbParameter("@CompanyCode", entity.CompanyCode),
                    CreateDbParameter("@Fax", entity.Fax),
                    CreateDbParameter("@Tel", entity.Tel),
                    CreateDbParameter("@Email", entity.Email),
                    CreateDbParameter("@BankName", entity.BankName),
                    CreateDbParameter("@BankAccount", entity.BankAccount),
                    CreateDbParameter("@Area", entity.Area),
                    CreateDbParameter("@Address", entity.Address),
                    CreateDbParameter("@Remark", entity.Remark)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
            //联系人与证件
            foreach (var contact in entity.WH_SupplierContact)
            {
                // Any SupplierId the caller set is overwritten, so every child points at the row
                // just inserted.
                contact.SupplierId = entity.ID;
                InsertSupplierContact(contact);
            }
            foreach (var certificate in entity.WH_SupplierCertificate)
            {
                certificate.SupplierId = entity.ID;
                InsertSupplierCertificate(certificate);
            }
        }

        /// <summary>
        /// SupplierId is placed into the SQL text while the other columns use parameters, so the
        /// caller must set SupplierId first, as InsertSupplier and UpdateSupplier do. The new
        /// identity is written back to entity.ID.
        /// </summary>
        private void InsertSupplierContact(WH_SupplierContact entity)
        {
            var sql = String.Format(
@"
Insert into WH_SupplierContact(SupplierId,Name,MobilePhoneNumber,Email) 
values ('{0}',@Name,@MobilePhoneNumber,@Email) select @@IDENTITY"
                , entity.SupplierId);
            var p = new List<DbParameter>() {
                    CreateDbParameter("@Name", entity.Name),
                    CreateDbParameter("@MobilePhoneNumber", entity.MobilePhoneNumber),
                    CreateDbParameter("@Email", entity.Email)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// All four columns are parameters; a null Image or ExpiryDate is stored as NULL through
        /// CreateDbParameter.
        /// </summary>
        private void InsertSupplierCertificate(WH_SupplierCertificate entity)
        {
            var sql = 
@"
Insert into WH_SupplierCertificate(SupplierId,Type,ExpiryDate,Image) 
values (@SupplierId,@Type,@ExpiryDate,@Image) select @@IDENTITY";
            var p = new List<DbParameter>() {
                    CreateDbParameter("@SupplierId", entity.SupplierId),
                    CreateDbParameter("@Type", entity.Type),
                    CreateDbParameter("@ExpiryDate", entity.ExpiryDate),
                    CreateDbParameter("@Image", entity.Image)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// Runs in three phases: diff and update the supplier's own columns, then reconcile
        /// contacts, then certificates. Reconciling deletes stored rows whose IDs are missing from
        /// the entity's collection, inserts items with ID 0 under this supplier, and updates items
        /// with a non-zero ID. The collections therefore stand for the complete desired set, and an
        /// empty list deletes all of the supplier's contacts or certificates.
        /// </summary>
        public void UpdateSupplier(WH_Supplier entity)
        {
            var sql = String.Format("select ID,Name,Remark,Tel,Fax,Email,CompanyCode,BankName,BankAccount,Area,[Address] from WH_Supplier where ID={0}", entity.ID);
            WH_Supplier currentValue = new WH_Supplier();
            // Loads the stored row into currentValue. If no row matches, currentValue keeps null
            // fields, so every non-null entity field counts as changed, but the UPDATE's WHERE
            // then matches nothing.
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    currentValue.ID = (int)r["ID"];
                    currentValue.Name = ReadString(r["Name"]);
                    currentValue.Remark = ReadString(r["Remark"]);
                    currentValue.Tel = ReadString(r["Tel"]);
                    currentValue.Fax = ReadString(r["Fax"]);
                    currentValue.Email = ReadString(r["Email"]);
                    currentValue.CompanyCode = ReadString(r["CompanyCode"]);
                    currentValue.BankName = ReadString(r["BankName"]);
                    currentValue.BankAccount = ReadString(r["BankAccount"]);
                    currentValue.Area = ReadString(r["Area"]);
                    currentValue.Address = ReadString(r["Address"]);
                }
            }
            // lstSqlSet and lstParam grow in step: each changed column adds one 'Col=@Col'
            // fragment and its matching parameter, and only those columns are written.
            var lstSqlSet = new List<string>();
            var lstParam = new List<DbParameter>();
            // String != compares by value and treats two nulls as equal, so an unchanged null
            // stays out of the update. Stored Name 'A' with entity Name 'A' adds nothing; entity
            // Name 'B' adds Name=@Name.
            if (entity.Name != currentValue.Name)//不相等
            {
                lstSqlSet.Add("Name=@Name");
                lstParam.Add(CreateDbParameter("@Name", entity.Name));
            }
            if (entity.Remark != currentValue.Remark)
            {
                lstSqlSet.Add("Remark=@Remark");
                lstParam.Add(CreateDbParameter("@Remark", entity.Remark));
            }
            if (entity.Tel != currentValue.Tel)
            {
                lstSqlSet.Add("Tel=@Tel");
                lstParam.Add(CreateDbParameter("@Tel", entity.Tel));
            }
            if (entity.Fax != currentValue.Fax)
            {
                lstSqlSet.Add("Fax=@Fax");
                lstParam.Add(CreateDbParameter("@Fax", entity.Fax));
            }
            if (entity.Email != currentValue.Email)
            {
                lstSqlSet.Add("Email=@Email");
                lstParam.Add(CreateDbParameter("@Email", entity.Email));
            }
            if (entity.CompanyCode != currentValue.CompanyCode)
            {
                lstSqlSet.Add("CompanyCode=@CompanyCode");
                lstParam.Add(CreateDbParameter("@CompanyCode", entity.CompanyCode));
            }
            if (entity.BankName != currentValue.BankName)
            {
                lstSqlSet.Add("BankName=@BankName");
                lstParam.Add(CreateDbParameter("@BankName", entity.BankName));
            }
            if (entity.BankAccount != currentValue.BankAccount)
            {
                lstSqlSet.Add("BankAccount=@BankAccount");
                lstParam.Add(CreateDbParameter("@BankAccount", entity.BankAccount));
            }
            if (entity.Area != currentValue.Area)
            {
                lstSqlSet.Add("Area=@Area");
                lstParam.Add(CreateDbParameter("@Area", entity.Area));
            }
            if (entity.Address != currentValue.Address)
            {
                lstSqlSet.Add("Address=@Address");
                lstParam.Add(CreateDbParameter("@Address", entity.Address));
            }
            // When no column changed, no UPDATE is sent at all, which also keeps the SET clause
            // from ever being empty.
            if (lstSqlSet.Count > 0)
            {
                // The fragments are joined with commas; for example, ['Tel=@Tel','Email=@Email']
                // with ID 12 gives 'Update WH_Supplier set Tel=@Tel,Email=@Email where ID=12'.
                sql = String.Format("Update WH_Supplier set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                _db.ExecuteNonQuery(sql, lstParam.ToArray());
            }

            //联系人相关   entity.WH_SupplierContact[主表entity的属性]
            //将之前的联系人读出来 remove出表[数据库中不再存在的那些id]
            var lstIDs = new List<int>();
            // Reads the contact IDs currently stored for this supplier so they can be compared
            // with the entity's list.
            sql = "select ID from WH_SupplierContact where SupplierId=@SupplierId";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@SupplierId", entity.ID)))
            {
                while (r.Read())
                {
                    lstIDs.Add((int)r["ID"]);
                }
            }
            // Set difference of stored IDs minus entity IDs. Stored {4,5,6} and entity contacts
            // with IDs {5,0} give {4,6} to delete; the 0 of a new contact never matches a stored
            // ID.
            var lstIDs2Delete = lstIDs.Except(entity.WH_SupplierContact.Select(x => x.ID)).ToList();
            foreach (var id in lstIDs2Delete)
            {
                DeleteSupplierContact(id);
            }

            //将剩下的联系人insert或update
            foreach (var contact in entity.WH_SupplierContact)
            {
                // ID 0 marks a contact not yet in the database. It is attached to this supplier
                // and inserted, which writes its new ID back.
                if (contact.ID == 0)
                {
                    contact.SupplierId = entity.ID;
                    InsertSupplierContact(contact);//添加
                }
                else
                {
                    // UpdateSupplierContact also compares SupplierId, so the contact's SupplierId
                    // as held by the entity is what gets stored.
                    UpdateSupplierContact(contact);//更新
                }
            }

            //证件的操作
            var lstIDs4Cert = new List<int>();
            sql = "select ID from WH_SupplierCertificate where SupplierId=@SupplierId";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@SupplierId", entity.ID)))
            {
                while (r.Read())
                {
                    lstIDs4Cert.Add((int)r["ID"]);
                }
            }
            // The same set difference applies to certificates: stored IDs absent from
            // entity.WH_SupplierCertificate are deleted before the remaining items are inserted or
            // updated.
            var lstIDs4Cert2Delete = lstIDs4Cert.Except(entity.WH_SupplierCertificate.Select(x => x.ID)).ToList();
            foreach (var id in lstIDs4Cert2Delete)
            {
                DeleteSupplierCerificate(id);
            }

            //将剩下的证件insert或update
            foreach (var cert in entity.WH_SupplierCertificate)
            {
                // New certificates take this supplier's ID before insertion; existing ones are
                // diffed by UpdateSupplierCertificate.
                if (cert.ID == 0)
                {
                    cert.SupplierId = entity.ID;
                    InsertSupplierCertificate(cert);
                }
                else
                {
                    UpdateSupplierCertificate(cert);
                }
            }         
        }

        /// <summary>
        /// Applies the diff-then-update pattern of UpdateSupplier to a single contact row,
        /// SupplierId included. Only changed columns are written, and nothing is sent when all four
        /// compared fields match.
        /// </summary>
        public void UpdateSupplierContact(WH_SupplierContact entity)
        {
            var sql = String.Format("select ID,SupplierId,Name,MobilePhoneNumber,Email from WH_SupplierContact where ID={0}", entity.ID);
            WH_SupplierContact currentValue = new WH_SupplierContact();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    currentValue.ID = (int)r["ID"];
                    // The (int) unboxing cast needs a non-null int column, because a DBNull value
                    // cannot be unboxed to int.
                    currentValue.SupplierId = (int)r["SupplierId"];
                    currentValue.Name = ReadString(r["Name"]);
                    currentValue.MobilePhoneNumber = ReadString(r["MobilePhoneNumber"]);
                    currentValue.Email = ReadString(r["Email"]);
                }
            }
            var lstSqlSet = new List<string>();
            var lstParam = new List<DbParameter>();

            if (entity.SupplierId != currentValue.SupplierId)
            {
                lstSqlSet.Add("SupplierId=@SupplierId");
                lstParam.Add(CreateDbParameter("@SupplierId", entity.SupplierId));
            }
            if (entity.Name != currentValue.Name)//不相等
            {
                lstSqlSet.Add("Name=@Name");
                lstParam.Add(CreateDbParameter("@Name", entity.Name));
            }
            if (entity.MobilePhoneNumber != currentValue.MobilePhoneNumber)
            {
                lstSqlSet.Add("MobilePhoneNumber=@MobilePhoneNumber");
                lstParam.Add(CreateDbParameter("@MobilePhoneNumber", entity.MobilePhoneNumber));
            }
            if (entity.Email != currentValue.Email)
            {
                lstSqlSet.Add("Email=@Email");
                lstParam.Add(CreateDbParameter("@Email", entity.Email));
            }
            if (lstSqlSet.Count > 0)
            {
                sql = String.Format("Update WH_SupplierContact set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                _db.ExecuteNonQuery(sql, lstParam.ToArray());
            }
        }

        /// <summary>
        /// Diffs SupplierId, ExpiryDate, Image and Type against the stored certificate and updates
        /// only the columns that differ.
        /// </summary>
        public void UpdateSupplierCertificate(WH_SupplierCertificate entity)
        {
            var sql = String.Format("select ID,SupplierId,ExpiryDate,Image,Type from WH_SupplierCertificate where ID={0}", entity.ID);
            WH_SupplierCertificate currentValue = new WH_SupplierCertificate();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    currentValue.ID = (int)r["ID"];
                    currentValue.SupplierId = (int)r["SupplierId"];
                    // ExpiryDate and Type are cast directly, so the stored row must hold values
                    // for them; only Image is read with a DBNull check.
                    currentValue.ExpiryDate = (DateTime)r["ExpiryDate"];
                    currentValue.Image = r["Image"] == DBNull.Value ? null : (byte[])r["Image"];
                    currentValue.Type = (int)r["Type"];
                }
            }
            var lstSqlSet = new List<string>();
            var lstParam = new List<DbParameter>();

            if (entity.SupplierId != currentValue.SupplierId)
            {
                lstSqlSet.Add("SupplierId=@SupplierId");
                lstParam.Add(CreateDbParameter("@SupplierId", entity.SupplierId));
            }
            if (entity.ExpiryDate != currentValue.ExpiryDate)//不相等
            {
                lstSqlSet.Add("ExpiryDate=@ExpiryDate");
                lstParam.Add(CreateDbParameter("@ExpiryDate", entity.ExpiryDate));
            }
            if (entity.Image != currentValue.Image)
            {
                lstSqlSet.Add("Image=@Image");
                lstParam.Add(CreateDbParameter("@Image", entity.Image));
            }
            if (entity.Type != currentValue.Type)
            {
                lstSqlSet.Add("Type=@Type");
                lstParam.Add(CreateDbParameter("@Type", entity.Type));
            }
            if (lstSqlSet.Count > 0)
            {
                sql = String.Format("Update WH_SupplierCertificate set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                _db.ExecuteNonQuery(sql, lstParam.ToArray());
            }
        }

        /// <summary>
        /// Deletes one contact by key; UpdateSupplier calls it for each contact that is no longer
        /// in the entity's list.
        /// </summary>
        public void DeleteSupplierContact(int id)
        {
            var sql = "delete from WH_SupplierContact where ID=@ID";
            _db.ExecuteNonQuery(sql, CreateDbParameter("@ID", id));
        }

        /// <summary>
        /// Deletes one certificate by key; UpdateSupplier calls it for each certificate that is no
        /// longer in the entity's list.
        /// </summary>
        public void DeleteSupplierCerificate(int id)
        {
            var sql = "delete from WH_SupplierCertificate where ID=@ID";
            _db.ExecuteNonQuery(sql, CreateDbParameter("@ID", id));
        }

        /// <summary>
        /// Returns true when a supplier other than supplierId already has this name after trimming.
        /// Passing the supplier's own ID lets an edit keep its current name, and a new supplier
        /// with ID 0 is compared against rows whose ID is not 0. Only the existence of a first row
        /// matters, and name must be non-null because Trim is called on it.
        /// </summary>
        public bool JudageSupplierNameIsRepeated(int supplierId,string name)
        {
            string sql = "select * from WH_Supplier where ID!=@ID and Name=@Name";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@ID", supplierId), CreateDbParameter("@Name", name.Trim())))
            {
                if (r.Read())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// sqlAfterFrom is appended verbatim after 'from WH_Supplier', so the caller passes the
        /// whole tail, keyword included, such as 'where Area=...' or 'order by Name'. The default
        /// empty string returns every supplier. Contacts and certificates are not loaded.
        /// </summary>
        public List<WH_Supplier> SelectSupplier(string sqlAfterFrom = "")
        {
            var sql = String.Format("select ID,Name,Remark,Tel,Fax,Email,CompanyCode,BankName,BankAccount,Area,[Address] from WH_Supplier {0}", sqlAfterFrom);
            var lst = new List<WH_Supplier>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_Supplier entity = new WH_Supplier();
                    entity.ID = (int)r["ID"];
                    entity.Name = ReadString(r["Name"]);
                    entity.Remark = ReadString(r["Remark"]);
                    entity.Tel = ReadString(r["Tel"]);
                    entity.Fax = ReadString(r["Fax"]);
                    entity.Email = ReadString(r["Email"]);
                    entity.CompanyCode = ReadString(r["CompanyCode"]);
                    entity.BankName = ReadString(r["BankName"]);
                    entity.BankAccount = ReadString(r["BankAccount"]);
                    entity.Area = ReadString(r["Area"]);
                    entity.Address = ReadString(r["Address"]);

                    lst.Add(entity);
                }
            }
            return lst;
        }

        /// <summary>
        /// Builds 'where ID=&lt;id&gt;' and returns the first mapped supplier, or null when no row
        /// matches.
        /// </summary>
        public WH_Supplier FindSupplier(int id)
        {
            return SelectSupplier(String.Concat("where ID=", id)).FirstOrDefault();
        }

        //联系人查询
        public List<WH_SupplierContact> SelectSupplierContact(string sqlAfterFrom)
        {
            // Follows the same tail-after-table convention as SelectSupplier, for example 'where
            // SupplierId=3'. There is no default, so an empty string must be passed explicitly to
            // read all contacts.
            var sql = String.Format("select ID,SupplierId,Name,MobilePhoneNumber,Email from WH_SupplierContact {0}", sqlAfterFrom);
            var lst = new List<WH_SupplierContact>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_SupplierContact entity = new WH_SupplierContact();
                    entity.ID = (int)r["ID"];
                    entity.SupplierId = (int)r["SupplierId"];
                    entity.Name = ReadString(r["Name"]);
                    entity.MobilePhoneNumber = ReadString(r["MobilePhoneNumber"]);
                    entity.Email = ReadString(r["Email"]);

                    lst.Add(entity);
                }
            }
            return lst;
        }

        //证件查询
        public List<WH_SupplierCertificate> SelectSupplierCertificate(string sqlAfterFrom)
        {
            // Maps certificates with the caller's tail clause; Image alone may be NULL and then
            // stays null, while Type and ExpiryDate must hold values.
            var sql = String.Format("select ID,SupplierId,Type,ExpiryDate,Image from WH_SupplierCertificate {0}", sqlAfterFrom);
            var lst = new List<WH_SupplierCertificate>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_SupplierCertificate entity = new WH_SupplierCertificate();
                    entity.ID = (int)r["ID"];
                    entity.SupplierId = (int)r["SupplierId"];
                    entity.Type = (int)r["Type"];
                    entity.Image = r["Image"] == DBNull.Value ? null : (byte[])r["Image"];
                    entity.ExpiryDate = (DateTime)r["ExpiryDate"];
                    lst.Add(entity);
                }
            }
            return lst;
        }
        #endregion

        #region (表)WH_GoodsClass 物品种类

        /// <summary>
        /// Returns the ID of a class with exactly this name. If none exists, it inserts a class
        /// with its ParentId left unset and returns the new identity, so later calls with the same
        /// name reuse that row.
        /// </summary>
        public int GetOrCreateGoodsClassIdByName(string name)
        {
            var id = _db.ExecuteScalar("select ID from WH_GoodsClass where Name=@Name", CreateDbParameter("@Name", name));
            if (id != null)
            {
                return Convert.ToInt32(id);
            }
            else
            {
                var goodsClass = new WH_GoodsClass() { Name = name };
                InsertGoodsClass(goodsClass);
                return goodsClass.ID;
            }
        }

        /// <summary>
        /// Works as a save: a non-zero ID is routed to UpdateGoodsClass, otherwise the row is
        /// inserted and its identity written back. UpdateGoodsClass sends ID 0 back here, and
        /// because the two tests are opposite, the calls cannot bounce back and forth.
        /// </summary>
        public void InsertGoodsClass(WH_GoodsClass entity)
        {
            if (entity.ID != 0)
            {
                UpdateGoodsClass(entity);
            }
            else
            {
                var sql =
@"
Insert into WH_GoodsClass(ParentId,Name) 
values (@ParentId,@Name) select @@IDENTITY";
                // A null ParentId is stored as NULL, which SelectGoodsClass later reads back as 0,
                // placing the class directly under the synthetic '全部' root.
                var p = new List<DbParameter>() {
                    CreateDbParameter("@ParentId", entity.ParentId),
                    CreateDbParameter("@Name", entity.Name)
                };
                entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
            }
        }

        /// <summary>
        /// Returns true when any class other than classId has the same name. Unlike the supplier
        /// check, the name is compared without trimming.
        /// </summary>
        public bool JudageGoddsClassNameIsRepeated(int classId,string name)
        {
            string sql = "select * from WH_GoodsClass where name=@Name and ID!=@ID";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@Name", name), CreateDbParameter("@ID", classId)))
            {
                if (r.Read())
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region (表)WH_Goods 物品表

        /// <summary>
        /// Works as a save again: an existing ID is passed to UpdateGoods. For new goods the class
        /// is resolved in this order: an explicit GoodsClassId wins; otherwise a new nested
        /// WH_GoodsClass is inserted first and its ID used; with neither, ArgumentException is
        /// thrown before the goods row is written.
        /// </summary>
        public void InsertGoods(WH_Goods entity)
        {
            if (entity.ID != 0)
            {
                UpdateGoods(entity);
                return;
            }
            // Inserting the nested class here gives it the non-zero ID the check below needs. For
            // example, GoodsClassId 0 with WH_GoodsClass{ID 0, Name 'X'} inserts 'X', and
            // GoodsClassId then takes its new ID.
            if (entity.GoodsClassId == 0 && entity.WH_GoodsClass != null && entity.WH_GoodsClass.ID == 0)
            {
                InsertGoodsClass(entity.WH_GoodsClass);
            }
            if (entity.GoodsClassId == 0)
            {
                if (entity.WH_GoodsClass == null || entity.WH_GoodsClass.ID == 0)
                {
                    throw new ArgumentException("必须指定物品类别");
                }
                entity.GoodsClassId = entity.WH_GoodsClass.ID;
            }
            // InputDate is always stamped with the local current time, replacing whatever the
            // caller set.
            entity.InputDate = DateTime.Now;

            var sql =
@"
Insert into WH_Goods(GoodsClassId,Name,Specification,Code,UnitPrice,MeasureUnit,IsInUse,ShortName,SafetyStockMin,SafetyStockMax,LicenseNumber,InputDate,CurrencySymbol,PurchaseCycleDays,Producer,Remark,ProductionPlace,WharHouseClass) 
values (@GoodsClassId,@Name,@Specification,@Code,@UnitPrice,@MeasureUnit,@IsInUse,@ShortName,@SafetyStockMin,@SafetyStockMax,@LicenseNumber,@InputDate,@CurrencySymbol,@PurchaseCycleDays,@Producer,@Remark,@ProductionPlace,@WharHouseClass) select @@IDENTITY";
            // InputDate is sent as a 'yyyy-MM-dd HH:mm:ss' string, so fractional seconds are
            // dropped before the database stores it as a date.
            var p = new List<DbParameter>() {
                    CreateDbParameter("@GoodsClassId", entity.GoodsClassId),
                    CreateDbParameter("@Name", entity.Name),
                    CreateDbParameter("@Specification", entity.Specification),
                    CreateDbParameter("@Code", entity.Code),
                    CreateDbParameter("@UnitPrice", entity.UnitPrice),
                    CreateDbParameter("@MeasureUnit", entity.MeasureUnit),
                    CreateDbParameter("@IsInUse", entity.IsInUse),
                    CreateDbParameter("@ShortName", entity.ShortName),
                    CreateDbParameter("@SafetyStockMin", entity.SafetyStockMin),
                    CreateDbParameter("@SafetyStockMax", entity.SafetyStockMax),
                    CreateDbParameter("@LicenseNumber",entity.LicenseNumber),
                    CreateDbParameter("@InputDate", entity.InputDate.ToString("yyyy-MM-dd HH:mm:ss")),
                    CreateDbParameter("@CurrencySymbol", entity.CurrencySymbol),
                    CreateDbParameter("@PurchaseCycleDays", entity.PurchaseCycleDays),
                    CreateDbParameter("@Producer", entity.Producer),
                    CreateDbParameter("@Remark", entity.Remark),
                    CreateDbParameter("@ProductionPlace", entity.ProductionPlace),
                    CreateDbParameter("@WharHouseClass",entity.WharHouseClass)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// A duplicate is another goods still in use (IsInUse=1) with the same trimmed name and
        /// specification; goods taken out of use never count. Both strings must be non-null because
        /// Trim is called on them.
        /// </summary>
        public bool JudageGoodsNameAndSpecificationIsRepeated(int goodsId, string name, string specification)
        {
            string sql = "select * from WH_Goods where ID!=@ID and Name=@Name and Specification=@Specification and IsInUse=1";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@ID", goodsId), CreateDbParameter("@Name", name.Trim()), CreateDbParameter("@Specification", specification.Trim())))
            {
                if (r.Read())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null Code is sent as an empty string, so it matches only in-use goods whose stored
        /// Code is the empty string. A stored NULL never equals a value in SQL comparison.
        /// </summary>
        public bool JudageGoodsCodeIsRepeated(int goodsId,string Code)
        {
            string sql = "select * from WH_Goods where ID!=@ID and Code=@Code and IsInUse=1";
            using (var r = _db.ExecuteReader(sql, CreateDbParameter("@ID", goodsId), CreateDbParameter("@Code", Code ?? "")))
            {
                if (r.Read())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Diffs Name and ParentId against the stored class. Nullable&lt;int&gt; != compares values
        /// and treats two nulls as equal, so an unchanged null ParentId adds nothing to the update.
        /// </summary>
        public void UpdateGoodsClass(WH_GoodsClass entity)
        {
            if (entity.ID == 0)
            {
                InsertGoodsClass(entity);
            }
            else
            {
                var sql = String.Format("select ID,ParentId,Name from WH_GoodsClass where ID={0}", entity.ID);
                WH_GoodsClass currentValue = new WH_GoodsClass();
                using (var r = _db.ExecuteReader(sql))
                {
                    while (r.Read())
                    {
                        currentValue.ID = (int)r["ID"];
                        // A NULL ParentId is read here as null, so the comparison below sees such
                        // a class as having no parent.
                        currentValue.ParentId = r["ParentId"] == DBNull.Value ? default(Nullable<int>) : (Nullable<int>)r["ParentId"];
                        currentValue.Name = ReadString(r["Name"]);
                    }
                }
                var lstSqlSet = new List<string>();
                var lstParam = new List<DbParameter>();

                if (entity.Name != currentValue.Name)
                {
                    lstSqlSet.Add("Name=@Name");
                    lstParam.Add(CreateDbParameter("@Name", entity.Name));
                }
                if (entity.ParentId != currentValue.ParentId)
                {
                    lstSqlSet.Add("ParentId=@ParentId");
                    lstParam.Add(CreateDbParameter("@ParentId", entity.ParentId));
                }

                if (lstSqlSet.Count > 0)
                {
                    sql = String.Format("Update WH_GoodsClass set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                    _db.ExecuteNonQuery(sql, lstParam.ToArray());
                }
            }
        }

        /// <summary>
        /// Loads the stored goods, compares each editable column and updates only the ones that
        /// differ. InputDate is read but never compared, so an update keeps the original stamp.
        /// </summary>
        public void UpdateGoods(WH_Goods entity)
        {
            var sql =
String.Format("select ID,GoodsClassId,Name,Specification,Code,UnitPrice,MeasureUnit,IsInUse,ShortName,SafetyStockMin,SafetyStockMax,LicenseNumber,InputDate,CurrencySymbol,PurchaseCycleDays,Producer,Remark,ProductionPlace,WharHouseClass from WH_Goods where ID={0}", entity.ID);
            WH_Goods currentValue = new WH_Goods();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    currentValue.ID = (int)r["ID"];
                    currentValue.GoodsClassId = (int)r["GoodsClassId"];
                    currentValue.Name = ReadString(r["Name"]);
                    currentValue.Specification = ReadString(r["Specification"]);
                    currentValue.Code = ReadString(r["Code"]);
                    // UnitPrice, GoodsClassId, IsInUse and InputDate are read without DBNull
                    // checks, so the stored row must have values for them; SafetyStockMin,
                    // SafetyStockMax and PurchaseCycleDays may be NULL.
                    currentValue.UnitPrice = (decimal)r["UnitPrice"];
                    currentValue.MeasureUnit = ReadString(r["MeasureUnit"]);
                    // Convert.ToBoolean accepts a bool from a bit column and also a numeric value,
                    // where any non-zero value means true.
                    currentValue.IsInUse = Convert.ToBoolean(r["IsInUse"]);
                    currentValue.ShortName = ReadString(r["ShortName"]); 
                    currentValue.SafetyStockMin = r["SafetyStockMin"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMin"];
                    currentValue.SafetyStockMax = r["SafetyStockMax"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMax"]; 
                    currentValue.LicenseNumber = ReadString(r["LicenseNumber"]);
                    currentValue.InputDate = (DateTime)r["InputDate"];
                    currentValue.CurrencySymbol = ReadString(r["CurrencySymbol"]);
                    currentValue.PurchaseCycleDays = r["PurchaseCycleDays"] == DBNull.Value ? default(Nullable<int>) : (Nullable<int>)r["PurchaseCycleDays"];
                    currentValue.Producer = ReadString(r["Producer"]);
                    currentValue.Remark = ReadString(r["Remark"]);
                    currentValue.ProductionPlace = ReadString(r["ProductionPlace"]);
                    currentValue.WharHouseClass = ReadString(r["WharHouseClass"]);
                }
            }
            var lstSqlSet = new List<string>();
            var lstParam = new List<DbParameter>();

            if (entity.Name != currentValue.Name)
            {
                lstSqlSet.Add("Name=@Name");
                lstParam.Add(CreateDbParameter("@Name", entity.Name));
            }
            if (entity.GoodsClassId != currentValue.GoodsClassId)
            {
                lstSqlSet.Add("GoodsClassId=@GoodsClassId");
                lstParam.Add(CreateDbParameter("@GoodsClassId", entity.GoodsClassId));
            }
            if (entity.Specification != currentValue.Specification)
            {
                lstSqlSet.Add("Specification=@Specification");
                lstParam.Add(CreateDbParameter("@Specification", entity.Specification));
            }
            if (entity.Code != currentValue.Code)
            {
                lstSqlSet.Add("Code=@Code");
                lstParam.Add(CreateDbParameter("@Code", entity.Code));
            }
            // Decimal equality ignores scale, so 1.0 and 1.00 count as equal and do not trigger an
            // update.
            if (entity.UnitPrice != currentValue.UnitPrice)
            {
                lstSqlSet.Add("UnitPrice=@UnitPrice");
                lstParam.Add(CreateDbParameter("@UnitPrice", entity.UnitPrice));
            }
            if (entity.MeasureUnit != currentValue.MeasureUnit)
            {
                lstSqlSet.Add("MeasureUnit=@MeasureUnit");
                lstParam.Add(CreateDbParameter("@MeasureUnit", entity.MeasureUnit));
            }
            if (entity.IsInUse != currentValue.IsInUse)
            {
                lstSqlSet.Add("IsInUse=@IsInUse");
                lstParam.Add(CreateDbParameter("@IsInUse", entity.IsInUse));
            }
            if (entity.ShortName != currentValue.ShortName)
            {
                lstSqlSet.Add("ShortName=@ShortName");
                lstParam.Add(CreateDbParameter("@ShortName", entity.ShortName));
            }
            // Lifted comparison on decimal?: null against 5 is a change, null against null is not.
            // A cleared value is written as NULL through CreateDbParameter.
            if (entity.SafetyStockMin != currentValue.SafetyStockMin)
            {
                lstSqlSet.Add("SafetyStockMin=@SafetyStockMin");
                lstParam.Add(CreateDbParameter("@SafetyStockMin", entity.SafetyStockMin));
            }
            if (entity.SafetyStockMax != currentValue.SafetyStockMax)
            {
                lstSqlSet.Add("SafetyStockMax=@SafetyStockMax");
                lstParam.Add(CreateDbParameter("@SafetyStockMax", entity.SafetyStockMax));
            }
            if (entity.LicenseNumber != currentValue.LicenseNumber)
            {
                lstSqlSet.Add("LicenseNumber=@LicenseNumber");
                lstParam.Add(CreateDbParameter("@LicenseNumber", entity.LicenseNumber));
            }
            if (entity.CurrencySymbol != currentValue.CurrencySymbol)
            {
                lstSqlSet.Add("CurrencySymbol=@CurrencySymbol");
                lstParam.Add(CreateDbParameter("@CurrencySymbol", entity.CurrencySymbol));
            }
            if (entity.PurchaseCycleDays != currentValue.PurchaseCycleDays)
            {
                lstSqlSet.Add("PurchaseCycleDays=@PurchaseCycleDays");
                lstParam.Add(CreateDbParameter("@PurchaseCycleDays", entity.PurchaseCycleDays));
            }
            if (entity.Producer != currentValue.Producer)
            {
                lstSqlSet.Add("Producer=@Producer");
                lstParam.Add(CreateDbParameter("@Producer", entity.Producer));
            }
            if (entity.Remark != currentValue.Remark)
            {
                lstSqlSet.Add("Remark=@Remark");
                lstParam.Add(CreateDbParameter("@Remark", entity.Remark));
            }
            if (entity.ProductionPlace != currentValue.ProductionPlace)
            {
                lstSqlSet.Add("ProductionPlace=@ProductionPlace");
                lstParam.Add(CreateDbParameter("@ProductionPlace", entity.ProductionPlace));
            }
            if (entity.WharHouseClass != currentValue.WharHouseClass)
            {
                lstSqlSet.Add("WharHouseClass=@WharHouseClass");
                lstParam.Add(CreateDbParameter("@WharHouseClass", entity.WharHouseClass));
            }
            if (lstSqlSet.Count > 0)
            {
                sql = String.Format("Update WH_Goods set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                _db.ExecuteNonQuery(sql, lstParam.ToArray());
            }
        }

        /// <summary>
        /// Returns null when no row has this id. With includingGoodsClass, the full class list is
        /// loaded and the goods' class is linked along with its whole parent chain.
        /// </summary>
        public WH_Goods FindGoods(int id,bool includingGoodsClass=false)
        {
            var sql =
String.Format("select ID,GoodsClassId,Name,Specification,Code,UnitPrice,MeasureUnit,IsInUse,ShortName,SafetyStockMin,SafetyStockMax,LicenseNumber,InputDate,CurrencySymbol,PurchaseCycleDays,Producer,Remark,ProductionPlace,WharHouseClass from WH_Goods where ID={0}", id);
            WH_Goods entity = null;
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    entity = new WH_Goods();
                    entity.ID = (int)r["ID"];
                    entity.GoodsClassId = (int)r["GoodsClassId"];
                    entity.Name = ReadString(r["Name"]);
                    entity.Specification = ReadString(r["Specification"]);
                    entity.Code = ReadString(r["Code"]);
                    entity.UnitPrice = (decimal)r["UnitPrice"];
                    entity.MeasureUnit = ReadString(r["MeasureUnit"]);
                    entity.IsInUse = Convert.ToBoolean(r["IsInUse"]); 
                    entity.ShortName = ReadString(r["ShortName"]); 
                    entity.SafetyStockMin = r["SafetyStockMin"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMin"];
                    entity.SafetyStockMax = r["SafetyStockMax"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMax"]; 
                    entity.LicenseNumber = ReadString(r["LicenseNumber"]);
                    entity.InputDate = (DateTime)r["InputDate"];
                    entity.CurrencySymbol = ReadString(r["CurrencySymbol"]);
                    entity.PurchaseCycleDays = r["PurchaseCycleDays"] == DBNull.Value ? default(Nullable<int>) : (Nullable<int>)r["PurchaseCycleDays"];
                    entity.Producer = ReadString(r["Producer"]);
                    entity.Remark = ReadString(r["Remark"]);
                    entity.ProductionPlace = ReadString(r["ProductionPlace"]);
                    entity.WharHouseClass = ReadString(r["WharHouseClass"]);
                }
            }
            // Class loading is skipped when no goods was found, so a missing id yields plain null.
            if (includingGoodsClass && entity != null)
            {
                // Every call reloads all classes. SelectStockInGoods and SelectStockOutGoods call
                // FindGoods once per line, so n lines cost 2n further queries.
                var goodsClasses = SelectGoodsClass("");
                entity.WH_GoodsClass = this.SelectGoodsClassByClassId(entity.GoodsClassId, goodsClasses);
            }
            return entity;
        }

        /// <summary>
        /// The first element is always a synthetic class with ID 0, a null ParentId and the name
        /// '全部', added before any row is read, so even an empty table yields one element. Stored
        /// classes with a NULL ParentId get ParentId 0, which makes the synthetic entry their
        /// parent in GroupGoodsClass and SelectGoodsClassByClassId.
        /// </summary>
        public List<WH_GoodsClass> SelectGoodsClass(string sqlAfterFrom = "")
        {
            var sql = String.Format("select ID,ParentId,Name from WH_GoodsClass {0}", sqlAfterFrom);
            var lst = new List<WH_GoodsClass>();    
            using (var r = _db.ExecuteReader(sql))
            {
                WH_GoodsClass entityAll = new WH_GoodsClass();
                entityAll.ID = 0;
                entityAll.ParentId = new Nullable<int>();
                entityAll.Name = "全部";
                lst.Add(entityAll);
                
                while (r.Read())
                {
                    WH_GoodsClass entity = new WH_GoodsClass();
                    entity.ID = (int)r["ID"];
                    // Rows (3, NULL, 'A') and (7, 3, 'B') become A{ParentId 0} and B{ParentId 3},
                    // so the resulting tree is 全部 > A > B.
                    entity.ParentId = r["ParentId"] == DBNull.Value ? new Nullable<int>(0) : (Nullable<int>)r["ParentId"];
                    entity.Name = ReadString(r["Name"]);
                    lst.Add(entity); 
                }
            }
            return lst;
        }

        /// <summary>
        /// Uses the same appended-tail convention, here without a default. With
        /// includingGoodsClass, the classes are loaded once for the whole list, and each goods is
        /// linked to its class and that class's ancestors.
        /// </summary>
        public List<WH_Goods> SelectGoods(string sqlAfterFrom,  bool includingGoodsClass=false)
        {
            var sql = String.Format("select ID,GoodsClassId,Name,Specification,Code,UnitPrice,MeasureUnit,IsInUse,ShortName,SafetyStockMin,SafetyStockMax,LicenseNumber,InputDate,CurrencySymbol,PurchaseCycleDays,Producer,Remark,ProductionPlace,WharHouseClass from WH_Goods {0}", sqlAfterFrom);
            var lst = new List<WH_Goods>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_Goods entity = new WH_Goods();
                    entity.ID = (int)r["ID"];
                    entity.GoodsClassId = (int)r["GoodsClassId"];
                    entity.Name = ReadString(r["Name"]);
                    entity.Specification = ReadString(r["Specification"]);
                    entity.Code = ReadString(r["Code"]);
                    entity.UnitPrice = (decimal)r["UnitPrice"];
                    entity.MeasureUnit = ReadString(r["MeasureUnit"]);
                    entity.IsInUse = Convert.ToBoolean(r["IsInUse"]);
                    entity.ShortName = ReadString(r["ShortName"]);
                    entity.SafetyStockMin = r["SafetyStockMin"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMin"];
                    entity.SafetyStockMax = r["SafetyStockMax"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["SafetyStockMax"]; 
                    entity.LicenseNumber = ReadString(r["LicenseNumber"]);
                    entity.InputDate = (DateTime)r["InputDate"];
                    entity.CurrencySymbol = ReadString(r["CurrencySymbol"]);
                    entity.PurchaseCycleDays = r["PurchaseCycleDays"] == DBNull.Value ? default(Nullable<int>) : (Nullable<int>)r["PurchaseCycleDays"];
                    entity.Producer = ReadString(r["Producer"]);
                    entity.Remark = ReadString(r["Remark"]);
                    entity.ProductionPlace = ReadString(r["ProductionPlace"]);
                    entity.WharHouseClass = ReadString(r["WharHouseClass"]);

                    lst.Add(entity);
                }
            }

            if (includingGoodsClass)//用goodsclassid为物品找到goodsclass名字
            {
                var goodsClasses = SelectGoodsClass("");
                foreach (var good in lst)
                {
                    // Objects from the shared goodsClasses list are reused, so goods in the same
                    // class point at the same WH_GoodsClass instance, and each lookup sets that
                    // instance's Parent again.
                    good.WH_GoodsClass = this.SelectGoodsClassByClassId(good.GoodsClassId, goodsClasses);
                }
            }
            return lst;
        }

        /// <summary>
        /// Walks up the parent chain by ID within the preloaded list, setting Parent at each step
        /// and stopping when ParentId is null. Trace: class 7 (ParentId 3) leads to class 3
        /// (ParentId 0), then to the synthetic '全部' (ID 0, ParentId null), then stops, so
        /// 7.Parent.Parent is '全部'. The id must be present in goodsClasses.
        /// </summary>
        private WH_GoodsClass SelectGoodsClassByClassId(int? classId, List<WH_GoodsClass> goodsClasses)
        {
            if (classId == null)
            {
                return null;
            }
            var value = goodsClasses.Where(x => x.ID == classId).FirstOrDefault();
            value.Parent = this.SelectGoodsClassByClassId(value.ParentId, goodsClasses);
            return value;
        }

        /// <summary>
        /// Order matters here. A new supplier (ID 0) is inserted first with its contacts and
        /// certificates, and its name and ID are copied onto the document. The header is inserted
        /// next, and finally each line receives the header's new ID as StockInId before its own
        /// insert. Without a WH_Supplier object, the caller's SupplierId and SupplierName are used
        /// as given.
        /// </summary>
        public void InsertStockIn(WH_StockIn entity)
        {
            if (entity.WH_Supplier != null && entity.WH_Supplier.ID == 0)
            {
                this.InsertSupplier(entity.WH_Supplier);
            }
            if (entity.WH_Supplier != null)
            {
                // SupplierName is stored on the document row itself, as a copy of the supplier's
                // name at this moment.
                entity.SupplierName = entity.WH_Supplier.Name;
                entity.SupplierId = entity.WH_Supplier.ID;
            }
            var sql =
@"
Insert into WH_StockIn(StockInNo,InvoiceNo,SupplierId,SupplierName,ContactPerson,ContactPhoneNo,MobilePhoneNo,[Address],Remark,TotalPrice,StockInTime,OperatorId) 
values (@StockInNo,@InvoiceNo,@SupplierId,@SupplierName,@ContactPerson,@ContactPhoneNo,@MobilePhoneNo,@Address,@Remark,@TotalPrice,@StockInTime,@OperatorId) select @@IDENTITY";
            // StockInTime is sent as text with seconds precision, like InputDate in InsertGoods.
            var p = new List<DbParameter>() {
                    CreateDbParameter("@StockInNo", entity.StockInNo),
                    CreateDbParameter("@InvoiceNo", entity.InvoiceNo),
                    CreateDbParameter("@SupplierId", entity.SupplierId),
                    CreateDbParameter("@SupplierName", entity.SupplierName),
                    CreateDbParameter("@ContactPerson", entity.ContactPerson),
                    CreateDbParameter("@ContactPhoneNo", entity.ContactPhoneNo),
                    CreateDbParameter("@MobilePhoneNo", entity.MobilePhoneNo),
                    CreateDbParameter("@Address", entity.Address),
                    CreateDbParameter("@Remark", entity.Remark),
                    CreateDbParameter("@TotalPrice", entity.TotalPrice),
                    CreateDbParameter("@StockInTime", entity.StockInTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    CreateDbParameter("@OperatorId", entity.OperatorId)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
            // WH_StockInGoods is enumerated directly and must be non-null; an empty collection
            // leaves a header with no lines.
            foreach (var goods in entity.WH_StockInGoods)
            {
                goods.StockInId = entity.ID;
                InsertStockInGoods(goods);
            }
        }

        /// <summary>
        /// When a goods object is attached, a new one (ID 0) is created first, and the line's
        /// GoodsId is taken from it in either case; otherwise the caller's GoodsId is used.
        /// InsertGoods throws if the new goods has no class, and the line row is then not written.
        /// </summary>
        public void InsertStockInGoods(WH_StockInGoods entity)
        {
            if (entity.WH_Goods != null)
            {
                if (entity.WH_Goods.ID == 0)
                {
                    entity.WH_Goods.InputDate = DateTime.Now;
                    this.InsertGoods(entity.WH_Goods);
                }
                entity.GoodsId = entity.WH_Goods.ID;
            }
            var sql =
@"
Insert into WH_StockInGoods(StockInId,GoodsId,Number,TotalPrice,ExpiryDate) 
values (@StockInId,@GoodsId,@Number,@TotalPrice,@ExpiryDate) select @@IDENTITY";
            var p = new List<DbParameter>() {
                    CreateDbParameter("@StockInId", entity.StockInId),
                    CreateDbParameter("@GoodsId", entity.GoodsId),
                    CreateDbParameter("@Number", entity.Number),
                    CreateDbParameter("@TotalPrice", entity.TotalPrice),
                    CreateDbParameter("@ExpiryDate", entity.ExpiryDate)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// Inserts the header, writes its identity back, then inserts each line of WH_StockOutGoods
        /// with StockOutId set. Unlike InsertStockIn, there is no nested object to create first, so
        /// the caller supplies every header value.
        /// </summary>
        public void InsertStockOut(WH_StockOut entity)
        {
            var sql =
@"
Insert into WH_StockOut(StockOutNo,StockOutType,DeliveryNo,Department,ContactPerson,ContactPersonType,ContactPhoneNo,[Address],Remark,TotalPrice,StockOutTime,OperatorId,MobilePhoneNo,JobNo) 
values (@StockOutNo,@StockOutType,@DeliveryNo,@Department,@ContactPerson,@ContactPersonType,@ContactPhoneNo,@Address,@Remark,@TotalPrice,@StockOutTime,@OperatorId,@MobilePhoneNo,@JobNo) select @@IDENTITY";
            var p = new List<DbParameter>() {
                    CreateDbParameter("@StockOutNo", entity.StockOutNo),
                    CreateDbParameter("@StockOutType", entity.StockOutType),
                    CreateDbParameter("@DeliveryNo", entity.DeliveryNo),
                    CreateDbParameter("@Department", entity.Department),
                    CreateDbParameter("@ContactPerson", entity.ContactPerson),
                    CreateDbParameter("@ContactPersonType", entity.ContactPersonType),
                    CreateDbParameter("@ContactPhoneNo", entity.ContactPhoneNo),
                    CreateDbParameter("@Address", entity.Address),
                    CreateDbParameter("@Remark", entity.Remark),
                    CreateDbParameter("@TotalPrice", entity.TotalPrice),
                    CreateDbParameter("@StockOutTime", entity.StockOutTime.ToString("yyyy-MM-dd HH:mm:ss")),//添加库存时间
                    CreateDbParameter("@OperatorId", entity.OperatorId),
                    CreateDbParameter("@MobilePhoneNo", entity.MobilePhoneNo),
                    CreateDbParameter("@JobNo", entity.JobNo),
                    CreateDbParameter("@WHClass",entity.WHClass)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
            // Lines are inserted only after the header, because each one needs the header's new
            // ID.
            foreach (var goods in entity.WH_StockOutGoods)
            {
                goods.StockOutId = entity.ID;
                this.InsertStockOutGoods(goods);
            }
        }

        /// <summary>
        /// Mirrors InsertStockInGoods: an attached goods with ID 0 is inserted through InsertGoods,
        /// and its ID is copied into GoodsId before the line row is written.
        /// </summary>
        public void InsertStockOutGoods(WH_StockOutGoods entity)
        {
            if (entity.WH_Goods != null)
            {
                if (entity.WH_Goods.ID == 0)
                {
                    this.InsertGoods(entity.WH_Goods);
                }
                entity.GoodsId = entity.WH_Goods.ID;
            }
            var sql =
@"
Insert into WH_StockOutGoods(StockOutId,GoodsId,Number,TotalPrice,ExpiryDate) 
values (@StockOutId,@GoodsId,@Number,@TotalPrice,@ExpiryDate) select @@IDENTITY";
            var p = new List<DbParameter>() {
                    CreateDbParameter("@StockOutId", entity.StockOutId),
                    CreateDbParameter("@GoodsId", entity.GoodsId),
                    CreateDbParameter("@Number", entity.Number),
                    CreateDbParameter("@TotalPrice", entity.TotalPrice),
                    CreateDbParameter("@ExpiryDate", entity.ExpiryDate)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// Maps header rows; a NULL SupplierId comes back as null, while StockInTime and OperatorId
        /// must be present. With includingStockInGoods, each header runs its own SelectStockInGoods
        /// query, which in turn loads each line's goods and class chain.
        /// </summary>
        public List<WH_StockIn> SelectStockIn(string sqlAfterFrom,  bool includingStockInGoods=false)
        {
            var sql = String.Format("select ID,StockInNo,InvoiceNo,SupplierId,SupplierName,ContactPerson,ContactPhoneNo,MobilePhoneNo,[Address],Remark,TotalPrice,StockInTime,OperatorId from WH_StockIn {0}", sqlAfterFrom);
            var lst = new List<WH_StockIn>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_StockIn entity = new WH_StockIn();
                    entity.ID = (int)r["ID"];
                    entity.StockInNo = ReadString(r["StockInNo"]);
                    entity.InvoiceNo = ReadString(r["InvoiceNo"]);
                    entity.SupplierId = r["SupplierId"] == DBNull.Value ? default(Nullable<int>) : (Nullable<int>)r["SupplierId"];
                    entity.SupplierName = ReadString(r["SupplierName"]); 
                    entity.ContactPerson = ReadString(r["ContactPerson"]);
                    entity.ContactPhoneNo = ReadString(r["ContactPhoneNo"]); 
                    entity.MobilePhoneNo = ReadString(r["MobilePhoneNo"]); 
                    entity.Address = ReadString(r["Address"]); 
                    entity.Remark = ReadString(r["Remark"]); 
                    entity.StockInTime = (DateTime)r["StockInTime"];
                    entity.OperatorId = (int)r["OperatorId"];
                    // Convert.ToDecimal accepts any numeric column type for TotalPrice, but it
                    // throws on DBNull, so the column must hold a value.
                    entity.TotalPrice = Convert.ToDecimal(r["TotalPrice"]);
                    lst.Add(entity);
                }
            }
            if (includingStockInGoods)
            {
                foreach (var stockin in lst)
                {
                    // The filter is built from the header's int ID, for example 'where
                    // StockInId=15'.
                    stockin.WH_StockInGoods = SelectStockInGoods("where StockInId=" + stockin.ID, stockin);
                }
            }
            return lst;
        }

        /// <summary>
        /// The parent header, when given, is attached to every line so each line can reach its
        /// document without another query; callers reading lines directly may leave it null. Each
        /// line also gets its goods through FindGoods with the class chain included.
        /// </summary>
        public List<WH_StockInGoods> SelectStockInGoods(string sqlAfterFrom, WH_StockIn parent = null)
        {
            var sql = String.Format("select ID,StockInId,GoodsId,Number,TotalPrice,ExpiryDate from WH_StockInGoods {0}", sqlAfterFrom);
            var lst = new List<WH_StockInGoods>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_StockInGoods entity = new WH_StockInGoods();
                    entity.ID = (int)r["ID"];
                    entity.StockInId = (int)r["StockInId"];
                    entity.GoodsId = (int)r["GoodsId"];
                    entity.Number = (decimal)r["Number"];
                    entity.TotalPrice = (decimal)r["TotalPrice"];
                    entity.ExpiryDate = r["ExpiryDate"] == DBNull.Value ? default(Nullable<DateTime>) : (Nullable<DateTime>)r["ExpiryDate"];
                    entity.WH_StockIn = parent;
                    lst.Add(entity);
                }
            }
            foreach (var stockInGoods in lst)
            {
                // Each line makes its own FindGoods call, so lines sharing a goods receive
                // separate WH_Goods objects.
                stockInGoods.WH_Goods = this.FindGoods(stockInGoods.GoodsId, true);
                stockInGoods.WH_StockIn = parent;
            }
            return lst;
        }

        /// <summary>
        /// Returns a partial purchase history of one goods from one supplier. Each item holds only
        /// Number, TotalPrice, GoodsId, the goods itself, and a stub WH_StockIn carrying
        /// StockInTime; ID and StockInId stay 0. The WHERE on WH_StockIn.SupplierId drops left-join
        /// rows with no matching header, because their SupplierId is NULL.
        /// </summary>
        public List<WH_StockInGoods> SelectStockInGoddsBySupplierIdAndGoodsId(int supplierId, int goodsId)
        {
            var lst = new List<WH_StockInGoods>();
            var sql = String.Format(@"select GoodsId,Number,WH_StockIn.StockInTime,WH_StockInGoods.TotalPrice from WH_StockInGoods 
 left join WH_StockIn on WH_StockInGoods.StockInId=WH_StockIn.ID 
 where WH_StockIn.SupplierId={0} and WH_StockInGoods.GoodsId={1}", supplierId, goodsId);
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    WH_StockInGoods entity = new WH_StockInGoods();
                    // Only WH_StockInGoods.TotalPrice is in the select list, so the reader's
                    // 'TotalPrice' is the line total, not the document total.
                    entity.Number = Convert.ToDecimal(r["Number"]);
                    entity.TotalPrice = Convert.ToDecimal(r["TotalPrice"]);
                    entity.WH_StockIn = new WH_StockIn() { StockInTime = Convert.ToDateTime(r["StockInTime"]) };
                    entity.GoodsId= Convert.ToInt32(r["GoodsId"]);
                    lst.Add(entity);
                }
            }
            foreach(var goodsStockIn in lst)
            {
                // Goods are loaded without their class, one query per item.
                goodsStockIn.WH_Goods = FindGoods(goodsStockIn.GoodsId, false);
            }
            return lst;
        }

        /// <summary>
        /// Follows the same pattern as SelectStockIn. TotalPrice may be NULL on a stock-out header
        /// and comes back as null, while StockOutType, ContactPersonType, StockOutTime and
        /// OperatorId are cast directly and must hold values.
        /// </summary>
        public List<WH_StockOut> SelectStockOut(string sqlAfterFrom,  bool includingStockOutGoods=false)
        {
            var sql = String.Format("select ID,StockOutNo,StockOutType,DeliveryNo,Department,ContactPerson,ContactPersonType,ContactPhoneNo,[Address],Remark,TotalPrice,MobilePhoneNo,StockOutTime,OperatorId,JobNo from WH_StockOut {0}", sqlAfterFrom);
            var lst = new List<WH_StockOut>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    lst.Add(new WH_StockOut()
                    {
                        ID = (int)r["ID"],
                        StockOutNo = ReadString(r["StockOutNo"]),
                        StockOutType = (int)r["StockOutType"],
                        DeliveryNo = ReadString(r["DeliveryNo"]),
                        Department = ReadString(r["Department"]),
                        ContactPerson = ReadString(r["ContactPerson"]),
                        ContactPersonType = (int)r["ContactPersonType"],
                        ContactPhoneNo = ReadString(r["ContactPhoneNo"]),
                        Address = ReadString(r["Address"]),
                        Remark = ReadString(r["Remark"]),
                        TotalPrice = r["TotalPrice"] == DBNull.Value ? default(Nullable<decimal>) : (Nullable<decimal>)r["TotalPrice"],
                        MobilePhoneNo = ReadString(r["MobilePhoneNo"]),
                        StockOutTime = (DateTime)r["StockOutTime"],
                        OperatorId = (int)r["OperatorId"],
                        JobNo = ReadString(r["JobNo"])
                    });
                }
            }
            if (includingStockOutGoods)
            {
                foreach (var stockout in lst)
                {
                    stockout.WH_StockOutGoods = SelectStockOutGoods("where StockOutId=" + stockout.ID, stockout);
                }
            }
            return lst;
        }

        /// <summary>
        /// Each line gets the parent header, when one is supplied, through the initializer, and
        /// then loads its goods with the class chain through FindGoods.
        /// </summary>
        public List<WH_StockOutGoods> SelectStockOutGoods(string sqlAfterFrom, WH_StockOut parent = null)
        {
            var sql = String.Format("select ID,StockOutId,GoodsId,Number,TotalPrice,ExpiryDate from WH_StockOutGoods {0}", sqlAfterFrom);
            var lst = new List<WH_StockOutGoods>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    lst.Add(new WH_StockOutGoods()
                    {
                        ID = (int)r["ID"],
                        StockOutId = (int)r["StockOutId"],
                        GoodsId = (int)r["GoodsId"],
                        Number = (decimal)r["Number"],
                        ExpiryDate = r["ExpiryDate"] == DBNull.Value ? default(Nullable<DateTime>) : (Nullable<DateTime>)r["ExpiryDate"],
                        TotalPrice = (decimal)r["TotalPrice"],
                        WH_StockOut = parent
                    });
                }
            }
            foreach (var stockOutGoods in lst)
            {
                stockOutGoods.WH_Goods = this.FindGoods(stockOutGoods.GoodsId, true);
            }
            return lst;
        }
        #endregion

        #region (表)WH_GoodsInWarehouse 仓库物品信息
        /// <summary>
        /// A negative ID makes the call return without writing anything, while any other ID,
        /// positive included, leads to a new row whose identity overwrites ID. A new attached goods
        /// is inserted first and its ID copied into GoodsId.
        /// </summary>
        public void InsertGoodsInWarehouse(WH_GoodsInWareHouse entity)
        {
            if (entity.ID < 0)
            {
                return;
            }
            if (entity.WH_Goods != null)
            {
                if (entity.WH_Goods.ID == 0)
                {
                    InsertGoods(entity.WH_Goods);
                }
                entity.GoodsId = entity.WH_Goods.ID;
            }
            if (entity.WareHouseId == 0)
            {
                // WareHouseId 0 stands for this repository's warehouse. This is the only read of
                // _wareHouseId.Value, so the first such insert runs the name lookup and may create
                // the warehouse row.
                entity.WareHouseId = _wareHouseId.Value;
            }

            var sql =
@"Insert into WH_GoodsInWareHouse(WareHouseId,GoodsId,Number,ExpiryDate) 
values (@WareHouseId,@GoodsId,@Number,@ExpiryDate) select @@IDENTITY";
            var p = new List<DbParameter>() {
                    CreateDbParameter("@WareHouseId", entity.WareHouseId),
                    CreateDbParameter("@GoodsId", entity.GoodsId),
                    CreateDbParameter("@Number", entity.Number),
                    CreateDbParameter("@ExpiryDate", entity.ExpiryDate)
            };
            entity.ID = Convert.ToInt32(_db.ExecuteScalar(sql, p.ToArray()));
        }

        /// <summary>
        /// Creates a nested new goods if needed, then diffs WareHouseId, GoodsId, Number and
        /// ExpiryDate against the stored row and updates only what changed. WareHouseId is compared
        /// as given, so a 0 here is not replaced by the default warehouse as it is on insert.
        /// </summary>
        public void UpdateGoodsInwarehouse(WH_GoodsInWareHouse entity)
        {
            if (entity.WH_Goods != null)
            {
                if (entity.WH_Goods.ID == 0)
                {
                    InsertGoods(entity.WH_Goods);
                }
                entity.GoodsId = entity.WH_Goods.ID;
            }
            var sql = String.Format("select ID,WareHouseId,GoodsId,Number,ExpiryDate from WH_GoodsInWareHouse where ID={0}", entity.ID);
            WH_GoodsInWareHouse currentValue = new WH_GoodsInWareHouse();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    currentValue.ID = (int)r["ID"];
                    currentValue.WareHouseId = (int)r["WareHouseId"];
                    currentValue.GoodsId = (int)r["GoodsId"];
                    currentValue.Number = (decimal)r["Number"];
                    // Number must hold a value; a NULL ExpiryDate is read back as null.
                    currentValue.ExpiryDate = r["ExpiryDate"] == DBNull.Value ? default(Nullable<DateTime>) : (Nullable<DateTime>)r["ExpiryDate"];
                }
            }
            var lstSqlSet = new List<string>();
            var lstParam = new List<DbParameter>();

            if (entity.WareHouseId != currentValue.WareHouseId)
            {
                lstSqlSet.Add("WareHouseId=@WareHouseId");
                lstParam.Add(CreateDbParameter("@WareHouseId", entity.WareHouseId));
            }
            if (entity.GoodsId != currentValue.GoodsId)
            {
                lstSqlSet.Add("GoodsId=@GoodsId");
                lstParam.Add(CreateDbParameter("@GoodsId", entity.GoodsId));
            }
            if (entity.Number != currentValue.Number)
            {
                lstSqlSet.Add("Number=@Number");
                lstParam.Add(CreateDbParameter("@Number", entity.Number));
            }
            // Nullable<DateTime> comparison: null against a date is a change, and so is any change
            // in the time of day.
            if (entity.ExpiryDate != currentValue.ExpiryDate)
            {
                lstSqlSet.Add("ExpiryDate=@ExpiryDate");
                // The new date is sent as a seconds-precision string, or as NULL when it was
                // cleared.
                lstParam.Add(CreateDbParameter("@ExpiryDate", entity.ExpiryDate.HasValue ? entity.ExpiryDate.Value.ToString("yyyy-MM-dd HH:mm:ss") : null));
            }
            if (lstSqlSet.Count > 0)
            {
                sql = String.Format("Update WH_GoodsInWareHouse set {0} where ID={1}", String.Join(",", lstSqlSet), entity.ID);
                _db.ExecuteNonQuery(sql, lstParam.ToArray());
            }
        }

        /// <summary>
        /// Removes a single stock row by key; the int id is formatted straight into the statement
        /// text.
        /// </summary>
        public void DeleteGoodsInwarehouse(int id)
        {
            var sql = String.Format("delete from WH_GoodsInWareHouse where ID={0}", id);
            _db.ExecuteNonQuery(sql);
        }


        /// <summary>
        /// Plain row mapping with the caller's tail clause; no goods or warehouse objects are
        /// attached.
        /// </summary>
        public List<WH_GoodsInWareHouse> SelectGoodsInWarehouse(string sqlAfterFrom)
        {
            var sql = String.Format(@"
select ID,WareHouseId,GoodsId,Number,ExpiryDate from WH_GoodsInWareHouse {0}", sqlAfterFrom);
            var lst = new List<WH_GoodsInWareHouse>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    lst.Add(new WH_GoodsInWareHouse()
                    {
                        ID = (int)r["ID"],
                        WareHouseId = (int)r["WareHouseId"],
                        GoodsId = (int)r["GoodsId"],
                        Number = (decimal)r["Number"],
                        ExpiryDate = r["ExpiryDate"] == DBNull.Value ? default(Nullable<DateTime>) : (Nullable<DateTime>)r["ExpiryDate"]
                    });
                }
            }
            return lst;
        }

        /// <summary>
        /// Reads WH_Goods rather than stock, turning each goods into a placeholder stock record
        /// with ID 0, WareHouseId 0, GoodsId set to the goods' ID, Number 0 and no expiry. For
        /// example, 'where ID=9' yields one record {ID 0, GoodsId 9, Number 0} if goods 9 exists.
        /// </summary>
        public List<WH_GoodsInWareHouse> SelectGoodsInByID(string sqlAfterFrom)
        {
            var sql = String.Format(@"
select 0 ID,0 WareHouseId,ID GoodsId,0 Number,null ExpiryDate from WH_Goods {0}", sqlAfterFrom);
            var lst = new List<WH_GoodsInWareHouse>();
            using (var r = _db.ExecuteReader(sql))
            {
                while (r.Read())
                {
                    // The literal 0 columns come back as int, so Number goes through
                    // Convert.ToDecimal instead of an unboxing cast to decimal.
                    lst.Add(new WH_GoodsInWareHouse()
                    {
                        ID = (int)r["ID"],
                        WareHouseId = (int)r["WareHouseId"],
                        GoodsId = (int)r["GoodsId"],
                        Number = Convert.ToDecimal(r["Number"]),
                        ExpiryDate = r["ExpiryDate"] == DBNull.Value ? default(Nullable<DateTime>) : (Nullable<DateTime>)r["ExpiryDate"]
                    });
                }
            }
            return lst;
        }

        /// <summary>
        /// Builds a class tree holding only goods that have at least one stock row. Each goods gets
        /// its own stock rows (one query per goods) and is added to the class whose ID equals its
        /// GoodsClassId; goods whose class is not found stay unattached. GroupGoodsClass then nests
        /// the classes under the '全部' root, and classes without goods still appear.
        /// </summary>
        public List<WH_GoodsClass> SelectGoodsClassWhereInWareHouseIncludeGoods()
        {
            var lst = SelectGoodsClass("");
            var goodsList = SelectGoods("where ID in (select GoodsId from WH_GoodsInWareHouse)");
            foreach (var goodsClass in lst)
            {
                // Giving every class a fresh empty list means classes without goods show an empty
                // list rather than null.
                goodsClass.WH_Goods = new List<WH_Goods>();
            }
            foreach (var goods in goodsList)
            {
                goods.WH_GoodsInWareHouse = SelectGoodsInWarehouse("where GoodsId=" + goods.ID);
                // Linear search over all classes for each goods; since the list comes from
                // SelectGoodsClass, a GoodsClassId of 0 would match the synthetic '全部' entry.
                var parent = lst.Where(x => x.ID == goods.GoodsClassId).FirstOrDefault();
                if (parent != null)
                {
                    parent.WH_Goods.Add(goods);
                    goods.WH_GoodsClass = parent;
                }
            }
            return GroupGoodsClass(null, lst);
        }

        /// <summary>
        /// Performs the same steps as SelectGoodsClassWhereInWareHouseIncludeGoods: stocked goods
        /// only, per-goods stock rows, each goods attached to its class, then grouped into the
        /// tree.
        /// </summary>
        public List<WH_GoodsClass> SelectGoodsClassWhereInPersonOrPublic()
        {
            var lst = SelectGoodsClass("");
            var goodsList = SelectGoods("where ID in (select GoodsId from WH_GoodsInWareHouse)");
            foreach (var goodsClass in lst)
            {
                goodsClass.WH_Goods = new List<WH_Goods>();
            }
            foreach (var goods in goodsList)
            {
                goods.WH_GoodsInWareHouse = SelectGoodsInWarehouse("where GoodsId=" + goods.ID);
                var parent = lst.Where(x => x.ID == goods.GoodsClassId).FirstOrDefault();
                if (parent != null)
                {
                    parent.WH_Goods.Add(goods);
                    goods.WH_GoodsClass = parent;
                }
            }
            return GroupGoodsClass(null, lst);
        }

        //给药房的使用，查出所有物品信息，还有个ID为0的无数据的goodwarehouse
        public List<WH_GoodsClass> SelectGoodsClassAll()
        {
            // Includes every goods, stocked or not, because the tail is only a space. Each goods
            // gets a placeholder list from SelectGoodsInByID instead of real stock rows, so
            // callers see ID 0 and Number 0 for all of them.
            var lst = SelectGoodsClass("");
            var goodsList = SelectGoods(" ");
            foreach (var goodsClass in lst)
            {
                goodsClass.WH_Goods = new List<WH_Goods>();
            }
            foreach (var goods in goodsList)
            {
                // The filter applies to WH_Goods.ID, so each list holds exactly one placeholder
                // for an existing goods.
                goods.WH_GoodsInWareHouse = SelectGoodsInByID("where ID=" + goods.ID);
                var parent = lst.Where(x => x.ID == goods.GoodsClassId).FirstOrDefault();
                if (parent != null)
                {
                    parent.WH_Goods.Add(goods);
                    goods.WH_GoodsClass = parent;
                }
            }
            return GroupGoodsClass(null, lst);
        }

        /// <summary>
        /// Builds the tree recursively. With parent null it picks items whose ParentId is null,
        /// otherwise items whose ParentId equals parent.ID, then recurses for each pick and feeds
        /// the result to AddChildren and AddParent. Trace with [全部(0,null), A(3,0), B(7,3)]: the
        /// roots are [全部], under 全部 comes [A], under A comes [B], and under B nothing. Each level
        /// rescans the whole source list.
        /// </summary>
        public List<WH_GoodsClass> GroupGoodsClass(WH_GoodsClass parent, List<WH_GoodsClass> source)
        {
            return (from q in source
                    where
                    (parent != null) ? (q.ParentId == parent.ID) : (q.ParentId == null)
                    select q.AddChildren(GroupGoodsClass(q, source)).AddParent(parent)).ToList();
        }

        #endregion

        #region 统计查询

        /// <summary>
        /// Takes Number from the first stock row matched by the caller's clause and checks that it
        /// covers num. Number 5 gives true for num 3 or 5 and false for num 6, and no matching row
        /// gives false. Only one row is checked, so the clause must select the intended row (with
        /// an order by if several can match), and the column must come back as decimal for the
        /// cast.
        /// </summary>
        public bool JudageGoodsInWarehouseIsEnough(string sqlAfterFrom, decimal num)
        {
            var sql = String.Format("select top 1 Number from WH_GoodsInWareHouse {0}", sqlAfterFrom);
            var result = _db.ExecuteScalar(sql);
            if (result == null)
            {
                return false;
            }
            if ((decimal)result >= num)
            {
                return true;
            }
            return false;
        }
        #endregion

    }
}
