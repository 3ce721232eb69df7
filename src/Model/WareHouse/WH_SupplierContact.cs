/*
 * A named contact person of a supplier, with mobile number and email, linked back through
 * SupplierId and WH_Supplier.
 */
namespace DentistRepository.Model.WareHouse
{
    public class  WH_SupplierContact
    {
        public int ID { get; set; }
        public int SupplierId { get; set; }
        public string Name { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string Email { get; set; }
        
        public virtual WH_Supplier WH_Supplier { get; set; }
    }
}
