using DentistRepository.Model.WareHouse;
using System;
using Xunit;

namespace DentistRepository.Tests
{
    public class WarehouseModelTests
    {
        [Fact]
        public void FirstExpiryDateIsTheEarliestOfTheStockRows()
        {
            var goods = new WH_Goods();
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 1, ExpiryDate = new DateTime(2027, 5, 1) });
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 2 });
            goods.WH_GoodsInWareHouse.Add(new WH_GoodsInWareHouse { Number = 3, ExpiryDate = new DateTime(2026, 9, 1) });
            Assert.Equal(new DateTime(2026, 9, 1), goods.FirstExpiryDate);
        }
    }
}
