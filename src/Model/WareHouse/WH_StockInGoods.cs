/*
 * Bindable goods line of a stock-in receipt whose total is Number times the goods' unit price,
 * rounded to two places, and kept in step with the receipt total.
 */
using System;

namespace DentistRepository.Model.WareHouse
{
    public class WH_StockInGoods:Notifier
    {
        /// <summary>
        /// 界面使用列
        /// </summary>
        public int SerialNumber { get; set; }
        public int ID { get; set; }
        public int StockInId { get; set; }
        private int _goodsId;
        public int GoodsId
        {
            get { return _goodsId; }
            set { _goodsId = value; OnPropertyChanged("GoodsId"); }
        }
        private decimal _number;
        public decimal Number
        {
            get { return _number; }
            // Stores the new Number before recomputing, so the total uses the new quantity.
            set { _number = value; ChangeTotalPrice(); OnPropertyChanged("Number"); }
        }
        private decimal _totalPrice;
        public decimal TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                // Rounds half away from zero, then refreshes the receipt's total when WH_StockIn
                // is set.
                _totalPrice = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                if (WH_StockIn != null)
                {
                    WH_StockIn.ChangeTotalPrice();
                }
                OnPropertyChanged("TotalPrice");
            }
        }
        /// <summary>
        /// Does nothing until WH_Goods is set; for example, Number 3 and UnitPrice 2.50 give 7.50.
        /// The TotalPrice setter already refreshes the receipt, so the receipt total is recomputed
        /// twice here.
        /// </summary>
        public void ChangeTotalPrice() {
            if (WH_Goods != null)
            {
                TotalPrice = Number * WH_Goods.UnitPrice;
                if (WH_StockIn != null)
                {
                    WH_StockIn.ChangeTotalPrice();
                }
            }
        }
        private Nullable<System.DateTime> _expiryDate;
        public Nullable<System.DateTime> ExpiryDate
        {
            get { return _expiryDate; }
            set { _expiryDate = value; OnPropertyChanged("ExpiryDate"); }
        }
        public virtual WH_Goods WH_Goods { get; set; }
        public virtual WH_StockIn WH_StockIn { get; set; }
    }
}
