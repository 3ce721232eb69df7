/*
 * A supplier certificate with a type code, a non-nullable expiry date and image bytes, tied to its
 * supplier through SupplierId and WH_Supplier.
 */
using System;

namespace DentistRepository.Model.WareHouse
{
    public class WH_SupplierCertificate
    {
        public int ID { get; set; }
        public int SupplierId { get; set; }
        public int Type { get; set; }
        public DateTime ExpiryDate { get; set; }
        public byte[] Image { get; set; }
        
        public virtual WH_Supplier WH_Supplier { get; set; }
    }
}
