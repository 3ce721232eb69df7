/*
 * Holds a department's name, code and IsCure value, plus a Doctors list that stays null until
 * something assigns it.
 */
namespace DentistRepository.Model
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using DentistRepository.Model.DataAnotation;

    public partial class Dept
    {
        public int ID { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        [StringLength(50)]
        [Required]
        public string Code { get; set; }
        public int IsCure { get; set; }

        [NotMapped]
        public List<Employ> Doctors { get; set; }
    }
}
