/*
 * Bindable stock-in receipt holding supplier and contact details, a rounded TotalPrice and its
 * goods lines. Lines live in two collections, WH_StockInGoods and the observable StockInGoods, and
 * only StockInGoods is summed when ChangeTotalPrice runs. Each line calls ChangeTotalPrice on its
 * receipt whenever its own total changes, so the receipt total follows edits to quantities and
 * unit prices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DentistRepository.Model.WareHouse
{
    public class WH_StockIn:Notifier
    {
        public WH_StockIn()
        {
            this.WH_StockInGoods = new HashSet<WH_StockInGoods>();
            _stockInGoods = new ObservableCollection<WH_StockInGoods>();
        }
        public int ID { get; set; }
        public string StockInNo { get; set; }
        public string InvoiceNo { get; set; }
        public Nullable<int> SupplierId { get; set; }
        public string SupplierName { get; set; }
        private string _contactPerson;
        public string ContactPerson
        {
            get { return _contactPerson; }
            set { _contactPerson = value; OnPropertyChanged("ContactPerson"); }
        }
        private string _contactPhoneNo;
        public string ContactPhoneNo
        {
            get { return _contactPhoneNo; }
            set { _contactPhoneNo = value; OnPropertyChanged("ContactPhoneNo"); }
        }
        private string _mobilePhoneNo;
        public string MobilePhoneNo
        {
            get { return _mobilePhoneNo; }
            set { _mobilePhoneNo = value; OnPropertyChanged("MobilePhoneNo"); }
        }
        private string _address;
        public string Address
        {
            get { return _address; }
            set { _address = value; OnPropertyChanged("Address"); }
        }
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; OnPropertyChanged("Remark"); }
        }
        private decimal? _totalPrice;
        public decimal? TotalPrice
        {
            get { return _totalPrice; }
            // Null stays null; any other value is rounded half away from zero to two places, so
            // 10.125 becomes 10.13.
            set { _totalPrice = value == null ? new decimal?() : Math.Round(value.Value, 2, MidpointRounding.AwayFromZero); OnPropertyChanged("TotalPrice"); }
        }
        public DateTime StockInTime { get; set; }
        public int OperatorId { get; set; }
        public void ChangeTotalPrice() {
            // Sums the lines' already-rounded totals and rounds again. An empty StockInGoods gives
            // 0, not null, and lines of 7.50 and 1.25 give 8.75.
            TotalPrice = Math.Round(StockInGoods.Sum(x => x.TotalPrice), 2, MidpointRounding.AwayFromZero);
        }
        public virtual ICollection<WH_StockInGoods> WH_StockInGoods { get; set; }
        /// <summary>
        /// Starts as an empty collection from the constructor; assigning a new one raises
        /// StockInGoods but does not recompute TotalPrice.
        /// </summary>
        private ObservableCollection<WH_StockInGoods> _stockInGoods;
        public ObservableCollection<WH_StockInGoods> StockInGoods
        {
            get { return _stockInGoods; }
            set { _stockInGoods = value; OnPropertyChanged("StockInGoods"); }
        }
        public virtual WH_Supplier WH_Supplier { get; set; }
    }
}
