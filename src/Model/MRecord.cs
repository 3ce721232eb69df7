/*
 * Holds one MRecord header with a required Code and Kind, PID, DID, input date, and IsFirst with
 * FirstID.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class MRecord
    {
        public int ID { get; set; }
        
        [Required]
        [StringLength(50)]
        public string Code { get; set; }
        public int PID { get; set; }
        public int DID { get; set; }
        public System.DateTime InputDate { get; set; }
        
        [StringLength(50)]
        [Required]
        public string Kind { get; set; }
        /// <summary>
        /// IsFirst and FirstID are non-nullable ints, so when unset they both read 0.
        /// </summary>
        public int IsFirst { get; set; }
        public int FirstID { get; set; }
    }
}
