/*
 * Stores one line of a cure, keyed by CID: tooth positions with their count, CIID, quantity,
 * price, subtotal, discount, remark and the operator and doctor ids.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;
    
    public partial class CureDetail
    {
        public int ID { get; set; }
        public int CID { get; set; }
        
        [Required]
        [StringLength(500)]
        public string ToothPosition { get; set; }
        public int TPCount { get; set; }
        public int CIID { get; set; }
        public int Num { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Sub is stored as given; nothing in this class computes it from Num and Price.
        /// </summary>
        public decimal Sub { get; set; }
        public decimal Discount { get; set; }

        [Required]
        [StringLength(500)]
        public string Remark { get; set; }
        public int OperID { get; set; }
        public int DoctorID { get; set; }
    }
}
