using System;

namespace DentistRepository.Model.WareHouse
{
    /// <summary>
    /// Quantity of one item in one warehouse, with an optional expiry date.
    /// </summary>
    public class WH_GoodsInWareHouse
    {
        public int ID { get; set; }
        public int WareHouseId { get; set; }
        public int GoodsId { get; set; }
        public decimal Number { get; set; }
        public Nullable<DateTime> ExpiryDate { get; set; }
        public virtual WH_Goods WH_Goods { get; set; }
        public virtual WH_WareHouse WH_WareHouse { get; set; }
    }
}
