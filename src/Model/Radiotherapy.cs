/*
 * Plain record keyed by ID and CID with a tooth position and TPCount, an int IsCure flag, and
 * required ToothPosition, Description and Remark capped at 200, 3000 and 1000 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class Radiotherapy
    {
        public int ID { get; set; }
        public int CID { get; set; }
        [Required, StringLength(200)]
        public string ToothPosition { get; set; }
        public int TPCount { get; set; }
        [Required, StringLength(3000)]
        public string Description { get; set; }
        [Required, StringLength(1000)]
        public string Remark { get; set; }
        public int IsCure { get; set; }
    }
}
