/*
 * Exercises WarehouseRepository against the embedded database, which DatabaseTest recopies from
 * the empty template before each test. It covers suppliers with contacts and certificates, the
 * goods class tree, goods, stock-in and stock-out receipts, stock on hand, and DataTable.ToList.
 * The tests rely on inserts writing new IDs back onto the objects. The Judage checks compare names
 * ignoring case and surrounding spaces, and leave out the record whose ID is passed in.
 */
using DentistRepository.Model.WareHouse;
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace DentistRepository.Tests
{
    public class WarehouseRepositoryTests : DatabaseTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own repository and its
        /// own database copy.
        /// </summary>
        private readonly WarehouseRepository _repository = new WarehouseRepository();

        /// <summary>
        /// Builds goods that are not yet saved, with Code equal to the name, under a class that
        /// GetOrCreateGoodsClassIdByName creates on first use. Each test saves the goods itself or
        /// through the stock row or receipt that holds it.
        /// </summary>
        private WH_Goods NewGoods(string name, decimal unitPrice = 2.5m)
        {
            return new WH_Goods { Name = name, Specification = "M", Code = name, UnitPrice = unitPrice, IsInUse = true, GoodsClassId = _repository.GetOrCreateGoodsClassIdByName("耗材") };
        }

        [Fact]
        public void SupplierWithContactsAndCertificatesIsSavedUpdatedAndRead()
        {
            var supplier = new WH_Supplier { Name = "华美齿科 Dental", Tel = "010-1" };
            supplier.WH_SupplierContact.Add(new WH_SupplierContact { Name = "张三", MobilePhoneNumber = "139" });
            supplier.WH_SupplierContact.Add(new WH_SupplierContact { Name = "李四" });
            supplier.WH_SupplierCertificate.Add(new WH_SupplierCertificate { Type = 1, ExpiryDate = new DateTime(2030, 1, 1), Image = new byte[] { 1, 2, 3 } });
            // One call saves the supplier together with both child lists; their SupplierId is the
            // ID written back onto supplier.
            _repository.InsertSupplier(supplier);

            var saved = _repository.FindSupplier(supplier.ID);
            var where = "where SupplierId=" + supplier.ID;
            var contacts = _repository.SelectSupplierContact(where);
            var certificates = _repository.SelectSupplierCertificate(where);
            Assert.Equal("010-1", saved.Tel);
            // Contacts come back in the order they were added.
            Assert.Equal(new[] { "张三", "李四" }, contacts.Select(x => x.Name));
            Assert.Equal(new byte[] { 1, 2, 3 }, certificates.Single().Image);

            saved.Tel = "010-2";
            // Dropping 李四 from the list, editing 张三 and adding 王五 shows that UpdateSupplier brings
            // the stored contacts in line with the list.
            saved.WH_SupplierContact = contacts.Where(x => x.Name == "张三").ToList();
            saved.WH_SupplierContact.Single().MobilePhoneNumber = "138";
            saved.WH_SupplierContact.Add(new WH_SupplierContact { Name = "王五" });
            certificates.Single().Type = 2;
            saved.WH_SupplierCertificate = certificates.Concat(new[] { new WH_SupplierCertificate { Type = 3, ExpiryDate = new DateTime(2031, 1, 1) } }).ToList();
            _repository.UpdateSupplier(saved);

            Assert.Equal("010-2", _repository.SelectSupplier().Single().Tel);
            // 王五 has no phone number, so the joined text ends in a space.
            Assert.Equal(new[] { "张三 138", "王五 " }, _repository.SelectSupplierContact(where).Select(x => x.Name + " " + x.MobilePhoneNumber));
            Assert.Equal(new[] { 2, 3 }, _repository.SelectSupplierCertificate(where).Select(x => x.Type));
            // ID 0 stands for a record not yet saved, so any supplier with this name counts as a
            // repeat once case and surrounding spaces are ignored.
            Assert.True(_repository.JudageSupplierNameIsRepeated(0, " 华美齿科 DENTAL "));
            // Passing the supplier's own ID leaves it out, so its own name is not a repeat.
            Assert.False(_repository.JudageSupplierNameIsRepeated(supplier.ID, "华美齿科 Dental"));

            // IDs read before the update still name the same rows, so the kept contact and
            // certificate were edited in place rather than re-inserted.
            _repository.DeleteSupplierContact(contacts[0].ID);
            _repository.DeleteSupplierCerificate(certificates[0].ID);
            Assert.Equal(new[] { "王五" }, _repository.SelectSupplierContact(where).Select(x => x.Name));
            Assert.Equal(new[] { 3 }, _repository.SelectSupplierCertificate(where).Select(x => x.Type));
        }

        [Fact]
        public void GoodsClassesFormATreeUnderTheAllEntry()
        {
            var rootId = _repository.GetOrCreateGoodsClassIdByName("耗材 Kit");
            // Lookup by name ignores case, so the second call returns the existing ID instead of
            // creating a class.
            Assert.Equal(rootId, _repository.GetOrCreateGoodsClassIdByName("耗材 KIT"));
            var child = new WH_GoodsClass { Name = "车针", ParentId = rootId };
            _repository.InsertGoodsClass(child);
            child.Name = "钻针 FG";
            _repository.UpdateGoodsClass(child);
            // The renamed class is found case-insensitively, and excluded again when its own ID is
            // given.
            Assert.True(_repository.JudageGoddsClassNameIsRepeated(0, "钻针 fg"));
            Assert.False(_repository.JudageGoddsClassNameIsRepeated(child.ID, "钻针 FG"));

            var classes = _repository.SelectGoodsClass();
            // SelectGoodsClass puts the all entry first, ahead of the classes that were created.
            Assert.Equal("全部", classes[0].Name);
            // GroupGoodsClass with a null parent yields the all entry as the single top node, and
            // the created root class hangs under it.
            var root = _repository.GroupGoodsClass(null, classes).Single().Children.Single();
            Assert.Equal("耗材 Kit", root.Name);
            Assert.Equal("钻针 FG", root.Children.Single().Name);
            // The child's Parent is the same object as the node above it, not a copy.
            Assert.Same(root, root.Children.Single().Parent);
        }

        [Fact]
        public void GoodsIsSavedWithItsNewClassAndFoundWithTheClassChain()
        {
            var parentId = _repository.GetOrCreateGoodsClassIdByName("药品");
            // The class is new and unsaved; InsertGoods saves it first and links the goods to it.
            var goods = new WH_Goods { Name = "利多卡因 Lidocaine", Specification = "5ml", Code = "LD01", UnitPrice = 12.5m, IsInUse = true, SafetyStockMin = 10, WH_GoodsClass = new WH_GoodsClass { Name = "麻醉药", ParentId = parentId } };
            _repository.InsertGoods(goods);
            goods.UnitPrice = 13;
            _repository.UpdateGoods(goods);

            var found = _repository.FindGoods(goods.ID, true);
            Assert.Equal(13.00m, found.UnitPrice);
            Assert.Equal(10m, found.SafetyStockMin);
            // SafetyStockMax was never set and reads back as null.
            Assert.Null(found.SafetyStockMax);
            // With true, FindGoods loads the whole class chain, and the chain ends at the all
            // entry above the root created by GetOrCreateGoodsClassIdByName.
            Assert.Equal(new[] { "麻醉药", "药品", "全部" }, new[] { found.WH_GoodsClass, found.WH_GoodsClass.Parent, found.WH_GoodsClass.Parent.Parent }.Select(x => x.Name));
            Assert.Equal("麻醉药", _repository.SelectGoods("where Code='LD01'", true).Single().WH_GoodsClass.Name);
            // The name and specification pair is matched ignoring case and trailing spaces, and
            // the goods' own ID excludes itself.
            Assert.True(_repository.JudageGoodsNameAndSpecificationIsRepeated(0, "利多卡因 LIDOCAINE ", "5ML"));
            Assert.False(_repository.JudageGoodsNameAndSpecificationIsRepeated(goods.ID, "利多卡因 Lidocaine", "5ml"));
            // Codes are compared ignoring case in the same way.
            Assert.True(_repository.JudageGoodsCodeIsRepeated(0, "ld01"));
            Assert.False(_repository.JudageGoodsCodeIsRepeated(goods.ID, "LD01"));
        }

        [Fact]
        public void GoodsWithoutClassIsRefused()
        {
            // Goods with neither a GoodsClassId nor a WH_GoodsClass is rejected with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => _repository.InsertGoods(new WH_Goods { Name = "无类别" }));
        }

        [Fact]
        public void StockInIsSavedWithItsNewSupplierAndNewGoods()
        {
            // Both the supplier and the goods are new; InsertStockIn saves them and writes their
            // IDs back. The TotalPrice of 10 equals 4 times 2.5.
            var stockIn = new WH_StockIn { StockInNo = "RK001", StockInTime = new DateTime(2026, 3, 1, 9, 30, 0), OperatorId = 1, TotalPrice = 10, WH_Supplier = new WH_Supplier { Name = "华美齿科" } };
            var goods = NewGoods("手套");
            stockIn.WH_StockInGoods.Add(new WH_StockInGoods { WH_Goods = goods, Number = 4, ExpiryDate = new DateTime(2027, 1, 1) });
            _repository.InsertStockIn(stockIn);

            var saved = _repository.SelectStockIn("where StockInNo='RK001'", true).Single();
            Assert.Equal(new object[] { "华美齿科", stockIn.WH_Supplier.ID, 10.00m }, new object[] { saved.SupplierName, saved.SupplierId, saved.TotalPrice });
            var line = saved.WH_StockInGoods.Single();
            // The line total is computed as 4*2.5=10.00 from the goods unit price.
            Assert.Equal(new object[] { "手套", 4.00m, 10.00m, new DateTime(2027, 1, 1) }, new object[] { line.WH_Goods.Name, line.Number, line.TotalPrice, line.ExpiryDate });
            // Lines are found by supplier and goods, with the receipt and the goods loaded onto
            // each line.
            var bought = _repository.SelectStockInGoddsBySupplierIdAndGoodsId(stockIn.WH_Supplier.ID, goods.ID).Single();
            Assert.Equal(new DateTime(2026, 3, 1, 9, 30, 0), bought.WH_StockIn.StockInTime);
            Assert.Equal("手套", bought.WH_Goods.Name);
        }

        [Fact]
        public void StockOutIsSavedWithItsLines()
        {
            var goods = NewGoods("口罩");
            var stockOut = new WH_StockOut { StockOutNo = "CK001", Department = "外科", StockOutTime = new DateTime(2026, 3, 2), OperatorId = 2, TotalPrice = 5, WHClass = 1 };
            stockOut.WH_StockOutGoods.Add(new WH_StockOutGoods { WH_Goods = goods, Number = 2 });
            _repository.InsertStockOut(stockOut);

            var saved = _repository.SelectStockOut("where StockOutNo='CK001'", true).Single();
            // WHClass set to 1 reads back as ContactPersonType 1.
            Assert.Equal(new object[] { "外科", 1, 5.00m, new DateTime(2026, 3, 2) }, new object[] { saved.Department, saved.ContactPersonType, saved.TotalPrice, saved.StockOutTime });
            var line = saved.WH_StockOutGoods.Single();
            // The line total is 2*2.5=5.00.
            Assert.Equal(new object[] { "口罩", 2.00m, 5.00m }, new object[] { line.WH_Goods.Name, line.Number, line.TotalPrice });
        }

        [Fact]
        public void StockOnHandIsKeptInTheDefaultWarehouse()
        {
            var goods = NewGoods("手套");
            var stock = new WH_GoodsInWareHouse { WH_Goods = goods, Number = 5, ExpiryDate = new DateTime(2027, 1, 1) };
            _repository.InsertGoodsInWarehouse(stock);
            // InsertGoodsInWarehouse places the row in the warehouse named DEFAULT_WAREHOUSE_NAME
            // and writes its ID back onto the stock row.
            Assert.Equal(WarehouseRepository.DEFAULT_WAREHOUSE_NAME, new SQLHelper().ExecuteScalar("select Name from WH_WareHouse where ID=" + stock.WareHouseId));
            stock.Number = 3;
            _repository.UpdateGoodsInwarehouse(stock);

            var where = "where GoodsId=" + goods.ID;
            Assert.Equal(3m, _repository.SelectGoodsInWarehouse(where).Single().Number);
            // Stock counts as enough when it is at least the amount asked for: 3 covers 3 but not
            // 4.
            Assert.True(_repository.JudageGoodsInWarehouseIsEnough(where, 3));
            Assert.False(_repository.JudageGoodsInWarehouseIsEnough(where, 4));
            // With no matching rows the answer is false, even when the amount asked for is 0.
            Assert.False(_repository.JudageGoodsInWarehouseIsEnough("where GoodsId=0", 0));
            // Both class-tree queries give one top entry, the single class and its goods, whose
            // StockNum is the updated 3.
            Assert.Equal(3m, _repository.SelectGoodsClassWhereInWareHouseIncludeGoods().Single().Children.Single().WH_Goods.Single().StockNum);
            Assert.Equal(3m, _repository.SelectGoodsClassWhereInPersonOrPublic().Single().Children.Single().WH_Goods.Single().StockNum);

            _repository.DeleteGoodsInwarehouse(stock.ID);
            Assert.Empty(_repository.SelectGoodsInWarehouse(where));
        }

        [Fact]
        public void EveryGoodsIsListedForThePharmacy()
        {
            var goods = NewGoods("手套");
            _repository.InsertGoods(goods);
            var listed = _repository.SelectGoodsClassAll().Single().Children.Single().WH_Goods.Single();
            // Goods that were never stocked still come with one stock row pointing at them, and
            // their StockNum is 0.
            Assert.Equal(goods.ID, listed.WH_GoodsInWareHouse.Single().GoodsId);
            Assert.Equal(0m, listed.StockNum);
        }

        [Fact]
        public void InsertingAnExistingGoodsOnlyUpdatesIt()
        {
            var goods = NewGoods("手套");
            _repository.InsertGoods(goods);
            var id = goods.ID;
            goods.Name = "乳胶手套";
            // The goods already has an ID, so this call updates the row instead of adding a second
            // one.
            _repository.InsertGoods(goods);
            Assert.Equal(id, goods.ID);
            Assert.Equal(new[] { "乳胶手套" }, _repository.SelectGoods("").Select(x => x.Name));
        }

        [Fact]
        public void ToListFillsTypedObjectsFromTheRows()
        {
            var goods = NewGoods("手套", 3m);
            goods.PurchaseCycleDays = 7;
            _repository.InsertGoods(goods);
            // Only the selected columns are mapped; the columns are matched to WH_Goods properties
            // by name.
            var table = new SQLHelper().ExecuteDataTable("select ID,Name,UnitPrice,IsInUse,SafetyStockMin,PurchaseCycleDays,InputDate from WH_Goods");

            var row = table.ToList<WH_Goods>().Single();
            // A null column leaves the nullable SafetyStockMin null, and PurchaseCycleDays reads
            // back 7.
            Assert.Equal(new object[] { goods.ID, "手套", 3m, true, null, 7 }, new object[] { row.ID, row.Name, row.UnitPrice, row.IsInUse, row.SafetyStockMin, row.PurchaseCycleDays });
            // InputDate was filled in by InsertGoods, and the two values are compared to the
            // second through the "s" format.
            Assert.Equal(goods.InputDate.ToString("s"), row.InputDate.ToString("s"));
            // A value that does not fit its property is reported, not left at the default.
            Assert.Throws<InvalidCastException>(() => new SQLHelper().ExecuteDataTable("select Name UnitPrice from WH_Goods").ToList<WH_Goods>());
        }
    }
}
