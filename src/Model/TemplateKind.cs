/*
 * Plain record of a required Name of up to 100 characters and an int PID.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class TemplateKind
    {
        public int ID { get; set; }
        [Required,StringLength(100)]
        public string Name { get; set; }
        public int PID { get; set; }
    }
}
