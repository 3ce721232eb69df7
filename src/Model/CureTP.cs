/*
 * Holds a single ToothPosition for the row identified by CDID; the string is not required, so it
 * may be null.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;
    
    public partial class CureTP
    {
        public int ID { get; set; }
        public int CDID { get; set; }
        
        [StringLength(50)]
        public string ToothPosition { get; set; }
    }
}
