/*
 * Stores one Examine entry keyed by CID: a description of up to 3000 characters, a remark, tooth
 * positions of up to 200 with a separate TPCount, and an IsCure value.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;
    
    public partial class Examine
    {
        public int ID { get; set; }
        public int CID { get; set; }
        
        [Required]
        [StringLength(3000)]
        public string Description { get; set; }
        
        [Required]
        [StringLength(500)]
        public string Remark { get; set; }
        
        [Required]
        [StringLength(200)]
        public string ToothPosition { get; set; }
        public int TPCount { get; set; }
        public int IsCure { get; set; }
    }
}
