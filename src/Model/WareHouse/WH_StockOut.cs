/*
 * Holds one stock-out record with its contact details and goods lines, and keeps a two-decimal
 * total price that the lines push updates into. The setters of the contact fields, JobNo,
 * TotalPrice and StockOutGoods call OnPropertyChanged with their property name, while the plain
 * auto-properties raise nothing. The total is rebuilt only from StockOutGoods, the observable
 * list, and not from the WH_StockOutGoods collection. A line's changes reach the total only if it
 * is in StockOutGoods and points back here through its WH_StockOut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace DentistRepository.Model.WareHouse
{
    public class WH_StockOut : Notifier
    {

        private string _contactPerson;
        private string _contactPhoneNo;
        private string _mobilePhoneNo;
        private string _address;
        private string _remark;
        private string _jobNo;
        /// <summary>
        /// Observable list of lines that ChangeTotalPrice sums; the constructor starts it empty.
        /// </summary>
        private ObservableCollection<WH_StockOutGoods> _stockOutGoods;
        private decimal? _totalPrice;
        public WH_StockOut()
        {
            // Both line collections start empty, so a new record sums to a total of 0 once
            // ChangeTotalPrice runs.
            this.WH_StockOutGoods = new HashSet<WH_StockOutGoods>();
            _stockOutGoods = new ObservableCollection<WH_StockOutGoods>();
            this.ContactPersonType = 1;
            this.StockOutType = 1;
            this.WHClass = 0;
        }

        public int ID { get; set; }
        public string StockOutNo { get; set; }
        public int StockOutType { get; set; }
        public int WHClass { get; set; }
        public string DeliveryNo { get; set; }
        public int DeptartmentId { get; set; }
        public string Department { get; set; }
        public string ContactPerson
        {
            get { return _contactPerson; }
            set
            {
                _contactPerson = value;
                this.OnPropertyChanged("ContactPerson");
            }
        }
        public int ContactPersonType { get; set; }
        public string ContactPhoneNo
        {
            get { return _contactPhoneNo; }
            set
            {
                _contactPhoneNo = value;
                this.OnPropertyChanged("ContactPhoneNo");
            }
        }
        public string MobilePhoneNo
        {
            get { return _mobilePhoneNo; }
            set
            {
                _mobilePhoneNo = value;
                this.OnPropertyChanged("MobilePhoneNo");
            }
        }
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                this.OnPropertyChanged("Address");
            }
        }
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                this.OnPropertyChanged("Remark");
            }
        }

        public decimal? TotalPrice
        {
            get
            {
                return _totalPrice;
            }
            set
            {
                // Rounds half away from zero to two places, so 12.345 becomes 12.35 and -12.345
                // becomes -12.35; null stays null.
                _totalPrice = value.HasValue ? Math.Round(value.Value, 2, MidpointRounding.AwayFromZero) : (decimal?)null;
                this.OnPropertyChanged("TotalPrice");
            }
        }

        public void ChangeTotalPrice()
        {
            // If StockOutGoods is null the total is left as it was; an empty list gives 0, not
            // null.
            if (this.StockOutGoods != null)
            {
                // Each line's TotalPrice is already rounded, so lines of 1.25 and 2.50 set 3.75;
                // the setter then rounds once more, which leaves a two-place value unchanged.
                TotalPrice =Math.Round(  this.StockOutGoods.Sum(x => x.TotalPrice),2,MidpointRounding.AwayFromZero);
            }
        }
        public DateTime StockOutTime { get; set; }
        public int OperatorId { get; set; }


        public string JobNo
        {
            get { return _jobNo; }
            set
            {
                _jobNo = value;
                this.OnPropertyChanged("JobNo");
            }
        }

        public virtual ICollection<WH_StockOutGoods> WH_StockOutGoods { get; set; }

        public ObservableCollection<WH_StockOutGoods> StockOutGoods
        {
            get { return _stockOutGoods; }
            set {
                _stockOutGoods = value;
                this.OnPropertyChanged("StockOutGoods");
            }
        }

    }
}
