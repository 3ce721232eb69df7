/*
 * Plain record with an int KindID and nine required text sections, from MainSuit through Advise,
 * each capped at 3000 characters. Because every section is Required, standard DataAnnotations
 * validation rejects a null or empty section, so all nine must be filled before validating.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class TemplateRecord
    {
        public int ID { get; set; }
        public int KindID { get; set; }
        [Required,StringLength(3000)]
        public string MainSuit { get; set; }
        [Required,StringLength(3000)]
        public string PresentHistory { get; set; }
        [Required,StringLength(3000)]
        public string PreviousHistory { get; set; }
        [Required,StringLength(3000)]
        public string Examine { get; set; }
        [Required,StringLength(3000)]
        public string Radiotherapy { get; set; }
        [Required,StringLength(3000)]
        public string Diagnosis { get; set; }
        [Required,StringLength(3000)]
        public string TreatPlan { get; set; }
        [Required,StringLength(3000)]
        public string Treat { get; set; }
        [Required,StringLength(3000)]
        public string Advise { get; set; }
    }
}
