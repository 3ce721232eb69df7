/*
 * Describes one disease entry under a DKID, with a name of up to 500 characters and required Kind
 * and Remark strings of up to 50.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;

    public partial class DiseaseDictionary
    {
        public int ID { get; set; }
        public int DKID { get; set; }
        [Required]
        [StringLength(500)]
        public string Name { get; set; }
        [StringLength(50)]
        [Required]
        public string Kind { get; set; }
        [StringLength(50)]
        [Required]
        public string Remark { get; set; }
    }
}
