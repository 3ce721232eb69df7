/*
 * Names one disease kind with a PID, which reads 0 when never set.
 */
namespace DentistRepository.Model
{
    using System.ComponentModel.DataAnnotations;

    public partial class DiseaseKind
    {
        public int ID { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public int PID { get; set; }
    }
}
