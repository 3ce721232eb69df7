/*
 * Holds a supplier with its stock-ins, certificates and contacts, and copies its ID and Name into
 * every stock-in in WH_StockIn whenever either is set. Only stock-ins already in the collection at
 * that moment are updated. One added later keeps its own SupplierId and SupplierName until ID or
 * Name is set again.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model.WareHouse
{
   public class WH_Supplier : Notifier
    {
        private int _id;
        private string _name;
        public WH_Supplier()
        {
            // The three collections start empty; if WH_StockIn is later set to null, the ID and
            // Name setters skip copying and only raise their change notice.
            this.WH_StockIn = new HashSet<WH_StockIn>();
            this.WH_SupplierCertificate = new HashSet<WH_SupplierCertificate>();
            this.WH_SupplierContact = new HashSet<WH_SupplierContact>();
        }

        public int ID {
            get { return _id; }
            set {
                _id = value;
                if(this.WH_StockIn!=null)
                {
                    foreach(var r in this.WH_StockIn)
                    {
                        // Keeps each stock-in's SupplierId equal to this ID, so setting ID to 7
                        // writes 7 into every listed stock-in.
                        r.SupplierId = _id;
                    }
                }
                this.OnPropertyChanged("ID");
            }
        }
        public string Name {
            get { return _name; }
            set
            {
                _name = value;
                if (this.WH_StockIn != null)
                {
                    foreach (var r in this.WH_StockIn)
                    {
                        r.SupplierName = _name;
                    }
                }
                this.OnPropertyChanged("Name");
            }
        }
        public string CompanyCode { get; set; }
        public string Fax { get; set; }
        public string Tel { get; set; }
        public string Email { get; set; }
        public string BankName { get; set; }
        public string BankAccount { get; set; }
        public string Area { get; set; }
        public string Address { get; set; }
        public string Remark { get; set; }

        public virtual ICollection<WH_StockIn> WH_StockIn { get; set; }
        public virtual ICollection<WH_SupplierCertificate> WH_SupplierCertificate { get; set; }
        public virtual ICollection<WH_SupplierContact> WH_SupplierContact { get; set; }
    }
}
