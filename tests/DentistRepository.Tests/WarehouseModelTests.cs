/*
 * Checks the in-memory warehouse model with no database. It covers line and receipt totals derived
 * from the goods unit price, two-decimal rounding of UnitPrice, stock sums, the earliest expiry
 * date, supplier fields reaching receipts, and class tree links.
 */
using DentistRepository.Model.WareHouse;
using System;
using System.Collections.Generic;
using Xunit;

namespace DentistRepository.Tests
{
    public class WarehouseModelTests
    {
        [Fact]
        public void TotalsFollowTheLinesAndTheUnitPrice()
        {
            var goods = new WH_Goods { UnitPrice = 0.333m };
            var stockIn = new WH_StockIn();
            // Each line is linked from both ends, to its receipt and to the goods, as the totals
            // below depend on both.
            var inLine = new WH_StockInGoods { WH_StockIn = stockIn, WH_Goods = goods };
            stockIn.StockInGoods.Add(inLine);
            goods.WH_StockInGoods.Add(inLine);
            var stockOut = new WH_StockOut();
            var outLine = new WH_StockOutGoods { WH_StockOut = stockOut, WH_Goods = goods };
            stockOut.StockOutGoods.Add(outLine);
            goods.WH_StockOutGoods.Add(outLine);
            inLine.Number = 3;
            outLine.Number = 2;
            // 0.99 and 0.66 are 3 and 2 times 0.33, matching the two-decimal rounding of UnitPrice
            // shown next. Each receipt total equals its single line.
            Assert.Equal(new decimal?[] { 0.99m, 0.99m, 0.66m, 0.66m }, new decimal?[] { inLine.TotalPrice, stockIn.TotalPrice, outLine.TotalPrice, stockOut.TotalPrice });

            goods.UnitPrice = 1.005m;
            // 1.005 becomes 1.01, so a midpoint rounds up rather than to the even 1.00.
            Assert.Equal(1.01m, goods.UnitPrice);
            // Totals follow the new price without touching the lines: 3*1.01=3.03 and 2*1.01=2.02.
            Assert.Equal(new decimal?[] { 3.03m, 3.03m, 2.02m, 2.02m }, new decimal?[] { inLine.TotalPrice, stockIn.TotalPrice, outLine.TotalPrice, stockOut.TotalPrice });

            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 4 });
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 1.5m });
            // StockNum sums the Number of all stock rows, 4+1.5=5.5, and is 0 when there are none.
            Assert.Equal(5.5m, goods.StockNum);
            Assert.Equal(0m, new WH_Goods().StockNum);
            Assert.Null(new WH_Goods().FirstExpiryDate);
        }

        [Fact]
        public void ASuppliersIdAndNameReachItsReceipts()
        {
            var supplier = new WH_Supplier();
            var receipt = new WH_StockIn();
            supplier.WH_StockIn.Add(receipt);
            // ID and Name are set after the receipt was added, yet the receipt reports them, so
            // they are read through the supplier.
            supplier.ID = 7;
            supplier.Name = "华美齿科";
            Assert.Equal(7, receipt.SupplierId);
            Assert.Equal("华美齿科", receipt.SupplierName);
        }

        [Fact]
        public void GoodsClassLinksParentAndChildren()
        {
            var parent = new WH_GoodsClass { ID = 1 };
            var child = new WH_GoodsClass { ID = 2 };
            // AddParent returns the child and AddChildren returns the parent, which lets them be
            // chained.
            Assert.Same(parent, parent.AddChildren(new List<WH_GoodsClass> { child.AddParent(parent) }));
            parent.AddChildren(new List<WH_GoodsClass> { new WH_GoodsClass() });
            // A second AddChildren call appends to the existing children instead of replacing
            // them.
            Assert.Equal(2, parent.Children.Count);
            Assert.Same(parent, child.Parent);
        }

        [Fact]
        public void FirstExpiryDateIsTheEarliestOfTheStockRows()
        {
            var goods = new WH_Goods();
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 1, ExpiryDate = new DateTime(2027, 5, 1) });
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 2 });
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 3, ExpiryDate = new DateTime(2026, 9, 1) });
            // The row without an ExpiryDate is skipped, and the earliest date wins even though it
            // was added last.
            Assert.Equal(new DateTime(2026, 9, 1), goods.FirstExpiryDate);
        }
    }
}
