/*
 * A host's part, and no more: records a stock receipt of one goods, puts it in stock, and prints
 * the goods-class tree with stock on hand, the active staff, the departments and the server name.
 * App.config names the provider; regedit.xml beside the program names the SQL Server.
 */
using DentistRepository;
using DentistRepository.Model.WareHouse;
using System;
using System.Globalization;
using System.Linq;

namespace DentistExample
{
    public static class Program
    {
        private const string SUPPLIER_NAME = "示例供应商";

        public static int Main(string[] args)
        {
            decimal quantity, unitPrice;
            // Both numbers are parsed with the invariant culture, so "2.5" is read the same on any
            // locale; a wrong argument count or an unparsable number exits with code 2 before the
            // repository is touched.
            if (args.Length != 3
                || !decimal.TryParse(args[1], NumberStyles.Number, CultureInfo.InvariantCulture, out quantity)
                || !decimal.TryParse(args[2], NumberStyles.Number, CultureInfo.InvariantCulture, out unitPrice))
            {
                Console.Error.WriteLine("Usage: DentistExample <goods name> <quantity> <unit price>");
                return 2;
            }

            var repository = new WarehouseRepository();
            // The first goods whose name exactly equals the first argument is reused; when none
            // matches, a new unsaved goods is built in the default goods class, whose id comes
            // from GetOrCreateGoodsClassIdByName.
            var goods = repository.SelectGoods("").FirstOrDefault(x => x.Name == args[0])
                ?? new WH_Goods { Name = args[0], IsInUse = true, GoodsClassId = repository.GetOrCreateGoodsClassIdByName(WarehouseRepository.DEFAULT_GOODSCLASS_NAME) };
            goods.UnitPrice = unitPrice;
            // An ID of 0 means the goods came from the fallback above, so no update is issued for
            // it and only an existing goods gets its new unit price written here.
            if (goods.ID != 0)
            {
                repository.UpdateGoods(goods);
            }
            // The receipt number is the local time to the second, so two runs within the same
            // second, say at 10:15:30, both get 20xx…101530 and share a number.
            var stockIn = new WH_StockIn
            {
                StockInNo = DateTime.Now.ToString("yyyyMMddHHmmss"),
                StockInTime = DateTime.Now,
                WH_Supplier = repository.SelectSupplier().FirstOrDefault(x => x.Name == SUPPLIER_NAME) ?? new WH_Supplier { Name = SUPPLIER_NAME }
            };
            var line = new WH_StockInGoods { WH_StockIn = stockIn, WH_Goods = goods };
            stockIn.StockInGoods.Add(line);
            stockIn.WH_StockInGoods.Add(line);
            line.Number = quantity;
            repository.InsertStockIn(stockIn);
            // Stock on hand is recorded as a separate record with the same quantity, apart from
            // the receipt line inserted just before.
            repository.InsertGoodsInWarehouse(new WH_GoodsInWareHouse { WH_Goods = goods, Number = quantity });
            Console.WriteLine("入库 {0}: {1} x {2} = {3}", stockIn.StockInNo, goods.Name, quantity, stockIn.TotalPrice);

            foreach (var goodsClass in repository.SelectGoodsClassWhereInWareHouseIncludeGoods())
            {
                Print(goodsClass, 0);
            }
            var employees = new EmployRepository();
            Console.WriteLine("员工: " + string.Join(", ", employees.AllEmployeeNames()));
            Console.WriteLine("科室: " + string.Join(", ", employees.AllDepartmentNames()));
            Console.WriteLine("服务器: " + new SQLHelper().GetServerName());
            return 0;
        }

        /// <summary>
        /// Walks the class tree depth first, indenting two spaces a level and listing each class's
        /// goods two spaces deeper; for example a class at depth 1 prints after 2 spaces and its
        /// goods after 4 spaces and a dash.
        /// </summary>
        private static void Print(WH_GoodsClass goodsClass, int depth)
        {
            Console.WriteLine(new string(' ', depth * 2) + goodsClass.Name);
            foreach (var goods in goodsClass.WH_Goods)
            {
                Console.WriteLine("{0}- {1}: {2}", new string(' ', depth * 2 + 2), goods.Name, goods.StockNum);
            }
            foreach (var child in goodsClass.Children)
            {
                Print(child, depth + 1);
            }
        }
    }
}
