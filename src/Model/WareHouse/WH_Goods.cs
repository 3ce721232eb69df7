/*
 * Bindable goods item tying a goods class to its warehouse stock rows and its stock-in and
 * stock-out lines. Setting the unit price rounds it to two places and pushes a recalculation to
 * every linked line. In stock-in lines that recalculation flows on to the receipt total. StockNum
 * and FirstExpiryDate are read-only figures computed on each read from the WH_GoodsInWareHouse
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DentistRepository.Model.WareHouse
{
    public class WH_Goods:Notifier
    {
        public WH_Goods()
        {
            // StockNum and FirstExpiryDate read WH_GoodsInWareHouse without a null check, so it
            // starts as an empty set here.
            this.WH_GoodsInWareHouse = new HashSet<WH_GoodsInWareHouse>();
            this.WH_StockInGoods = new HashSet<WH_StockInGoods>();
            this.WH_StockOutGoods = new HashSet<WH_StockOutGoods>();
        }
        
        public int ID { get; set; }
        public int GoodsClassId { get; set; }
        public string Name { get; set; }
        private string _specification;
        public string Specification
        {
            get { return _specification; }
            set { _specification = value ; OnPropertyChanged("Specification"); }
        } 
        private string _code;

        public string Code
        {
            get { return _code; }
            set { _code = value; OnPropertyChanged("Code"); }
        }
        private decimal _unitPrice;
        public decimal UnitPrice
        {
            get { return _unitPrice; }
            // Rounds half away from zero before storing, so 2.345 becomes 2.35 and -2.345 becomes
            // -2.35. Lines are recalculated only afterwards, so they use the rounded price.
            set { _unitPrice = Math.Round(value,2, MidpointRounding.AwayFromZero); ChangeTotalPrice(); OnPropertyChanged("UnitPrice"); }
        }
        /// <summary>
        /// Asks each stock-in and stock-out line to recompute; a null collection is skipped. For a
        /// stock-in line this gives Number times this UnitPrice, which then refreshes its receipt's
        /// TotalPrice.
        /// </summary>
        private void ChangeTotalPrice() {
            if (WH_StockInGoods != null)
            {
                foreach (var i in WH_StockInGoods)
                {
                    i.ChangeTotalPrice();
                }
            }
            if (WH_StockOutGoods != null)
            {
                foreach (var i in WH_StockOutGoods)
                {
                    i.ChangeTotalPrice();
                }
            }
        }
        private string _measureUnit;
        public string MeasureUnit
        {
            get { return _measureUnit; }
            set { _measureUnit = value; OnPropertyChanged("MeasureUnit"); }
        }
        public bool IsInUse { get; set; }
        public string ShortName { get; set; }
        public decimal? SafetyStockMin { get; set; }
        public decimal? SafetyStockMax { get; set; }
        public string LicenseNumber { get; set; }
        public DateTime InputDate { get; set; }
        public string CurrencySymbol { get; set; }
        public int? PurchaseCycleDays { get; set; }
        public string Producer { get; set; }
        public string WharHouseClass { get; set; }
        public string Remark { get; set; }
        public string ProductionPlace { get; set; }
        /// <summary>
        /// 库存量
        /// </summary>
        public decimal StockNum {
            get {
                // Adds Number across every row in every warehouse, so rows of 3 and 4.5 give 7.5;
                // no rows give 0.
                if (this.WH_GoodsInWareHouse.Count != 0)
                {
                    return this.WH_GoodsInWareHouse.Sum(x => x.Number);
                }
                return 0m;
            }
        }
        public DateTime? FirstExpiryDate {
            get {
                if (this.WH_GoodsInWareHouse.Count != 0)
                {
                    // The earliest expiry date among the rows; rows without one are skipped.
                    return this.WH_GoodsInWareHouse.Min(x => x.ExpiryDate);
                }
                return null;
            }
        }
        
        public virtual ICollection<WH_GoodsInWareHouse> WH_GoodsInWareHouse { get; set; }
        private WH_GoodsClass _wH_GoodsClass;
        public virtual WH_GoodsClass WH_GoodsClass
        {
            get { return _wH_GoodsClass; }
            set { _wH_GoodsClass = value; OnPropertyChanged("WH_GoodsClass"); }
        }
        public virtual ICollection<WH_StockInGoods> WH_StockInGoods { get; set; }
        public virtual ICollection<WH_StockOutGoods> WH_StockOutGoods { get; set; }
    }
}
