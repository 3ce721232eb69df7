/*
 * Holds one Dic entry: a required caption, an optional code with no Required mark, and a required
 * value of up to 500 characters.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;
    
    public partial class Dic
    {
        public int ID { get; set; }
        
        [Required]
        [StringLength(50)]
        public string DicCaption { get; set; }
        
        [StringLength(50)]
        public string DicCode { get; set; }
        
        [StringLength(500)]
        [Required]
        public string DicValue { get; set; }
    }
}
