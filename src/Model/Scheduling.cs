/*
 * Plain record holding year, month and week as strings of up to 50 characters each, a
 * one-character Remark, an optional WorkTime and an Operater name; none of its text fields is
 * marked Required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class Scheduling
    {
        public int ID { get; set; }
        [StringLength(50)]
        public string SYear { get; set; }
        [StringLength(50)]
        public string SMonth { get; set; }
        [StringLength(50)]
        public string SWeek { get; set; }
        [StringLength(1)]
        public string Remark { get; set; }
        public DateTime? WorkTime { get; set; }
        [StringLength(50)]
        public string Operater { get; set; }
    }
}
