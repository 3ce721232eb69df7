/*
 * Holds one Content line of up to 100 characters for an MID, with an MDID alongside.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class MDesign
    {
        public int ID { get; set; }
        public Nullable<int> MDID { get; set; }
        
        [StringLength(100)]
        public string Content { get; set; }
        public Nullable<int> MID { get; set; }
    }
}
