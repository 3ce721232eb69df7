/*
 * A schedule entry spanning StartDate to EndDate for a DID, whose Remark must be present and at
 * most 50 characters under data-annotation validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class WorkSchedule
    {
        public int ID { get;  set; }
        public int DID { get;  set; }
        public DateTime StartDate { get;  set; }
        public DateTime EndDate { get;  set; }
        [Required]
        [StringLength(50)]
        public string Remark { get;  set; }
    }
}
