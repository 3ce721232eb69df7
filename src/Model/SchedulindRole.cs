/*
 * Plain record with a one-character Remark, an optional WorkTime and an Operater name of at most
 * 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class SchedulindRole
    {
        public int ID { get; set; }
        [StringLength(1)]
        public string Remark { get; set; }
        public DateTime? WorkTime { get; set; }
        [StringLength(50)]
        public string Operater { get; set; }
    }
}
