/*
 * Pairs a GroupID with a ChargeItemID as one link row, with no navigation references.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;
    
    public partial class ComResourceGroupChargeItem
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public int ChargeItemID { get; set; }
    }
}
