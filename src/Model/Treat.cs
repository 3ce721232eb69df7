/*
 * Plain record keyed by ID and CID whose Description is Required with no length cap, while Remark
 * and ToothPosition are capped at 500 and 200 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{ 
    public class Treat
    {
        public int ID { get; set; }
        public int CID { get; set; }
        [Required]
        public string Description { get; set; }
        [Required,StringLength(500)]
        public string Remark { get; set; }
        [Required, StringLength(200)]
        public string ToothPosition { get; set; }
        public int TPCount { get; set; }
        public int IsCure { get; set; }
    }
}
