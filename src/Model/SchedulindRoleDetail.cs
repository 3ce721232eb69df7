/*
 * Plain record whose SRID, EID and Content are all nullable ints, plus a StrWeek text of at most
 * 50 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class SchedulindRoleDetail
    {
        public int ID { get; set; }
        public int? SRID { get; set; }
        [StringLength(50)]
        public string StrWeek { get; set; }
        public int? EID { get; set; }
        public int? Content { get; set; }
    }
}
