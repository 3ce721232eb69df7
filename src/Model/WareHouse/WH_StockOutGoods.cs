/*
 * Holds one goods line of a stock-out and keeps its total at Number times the linked goods'
 * UnitPrice, rounded to two places. Changing Number or TotalPrice makes the parent WH_StockOut
 * rebuild its total. The line needs WH_Goods set for a Number change to alter the total, and
 * WH_StockOut set for the parent to follow.
 */
using System;

namespace DentistRepository.Model.WareHouse
{
    public class WH_StockOutGoods : Notifier
    {
        private int _goodsId;

        public int SerialNumber { get; set; }
        public int ID { get; set; }
        public int StockOutId { get; set; }
        public int GoodsId
        {
            get { return _goodsId; }
            set
            {
                _goodsId = value;
                this.OnPropertyChanged("GoodsId");
            }
        }

        private decimal _number;
        public decimal Number
        {
            get { return _number; }
            set
            {
                _number = value;
                // The total is recomputed before the Number change is announced, so listeners for
                // Number already see the new TotalPrice.
                ChangeTotalPrice();
                this.OnPropertyChanged("Number");
            }
        }

        public void ChangeTotalPrice()
        {
            if (this.WH_Goods != null)
            {
                // With Number 3 and UnitPrice 1.255 the product 3.765 is stored as 3.77; without
                // WH_Goods nothing changes.
                TotalPrice = this.Number * this.WH_Goods.UnitPrice;
                if (this.WH_StockOut != null)
                {
                    this.WH_StockOut.ChangeTotalPrice();
                }
            }
        }

        private decimal _totalPrice;
        public decimal TotalPrice
        {
            get
            {
                return _totalPrice;
            }
            set
            {
                _totalPrice = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                if (this.WH_StockOut != null)
                {
                    this.WH_StockOut.ChangeTotalPrice();
                }
                this.OnPropertyChanged("TotalPrice");
            }
        }

        private DateTime? _expiryDate;

        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                _expiryDate = value;
                this.OnPropertyChanged("ExpiryDate");
            }
        }



        public virtual WH_Goods WH_Goods { get; set; }
        public virtual WH_StockOut WH_StockOut { get; set; }


    }
}
