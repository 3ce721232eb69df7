/*
 * Plain record pairing an RID with a CureDetailID and a decimal Price.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{ 
    public class RefundDetail
    {
        public int ID { get; set; }
        public int RID { get; set; }
        public int CureDetailID { get; set; }
        public decimal Price { get; set; }
    }
}
