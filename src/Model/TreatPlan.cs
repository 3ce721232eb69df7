/*
 * Plain record keyed by ID and CID with required Description, Remark and ToothPosition capped at
 * 3000, 500 and 200 characters, a TPCount and an int IsCure flag.
 */
using System.ComponentModel.DataAnnotations;


namespace DentistRepository.Model
{
    public class TreatPlan
    {
        public int ID { get; set; }
        public int CID { get; set; }
        [Required,StringLength(3000)]
        public string Description { get; set; }
        [Required,StringLength(500)]
        public string Remark { get; set; }
        [Required, StringLength(200)]
        public string ToothPosition { get; set; }
        public int TPCount { get; set; }
        public int IsCure { get; set; }
    }
}
