/*
 * Holds one Cure header: a required Code, the PID, RID, DID and EID numbers, an input date, the
 * Sub and RealSub amounts, a remark, and int IsCharge and IsDelete markers.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class Cure
    {
        public int ID { get; set; }
        
        [StringLength(50)]
        [Required]        
        public string Code { get; set; }
        public int PID { get; set; }
        public int RID { get; set; }
        public int DID { get; set; }

        public System.DateTime InputDate { get; set; }
        public decimal Sub { get; set; }
        public decimal RealSub { get; set; }
        public int EID { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Remark { get; set; }
        /// <summary>
        /// These are ints, not bools, so values other than 0 and 1 can be stored.
        /// </summary>
        public int IsCharge { get; set; }
        public int IsDelete { get; set; }
    }
}
