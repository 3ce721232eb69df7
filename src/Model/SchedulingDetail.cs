/*
 * Plain record with nullable SID, EID, Content and RYear ints and an SDay text of at most 50
 * characters.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class SchedulingDetail
    {
        public int ID { get; set; }
        public int? SID { get; set; }
        [StringLength(50)]
        public string SDay { get; set; }
        public int? EID { get; set; }
        public int? Content { get; set; }
        public int? RYear { get; set; }
    }
}
