/*
 * Plain record of a decimal Sub against a CID, with the operator's ID and time, a required Remark
 * of up to 500 characters, and optional Whereabouts and Reason texts.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{    
    public class Refund
    {
        public int ID { get; set; }
        public int CID { get; set; }
        public decimal Sub { get; set; }
        public int OperID { get; set; }
        public DateTime OperDate { get; set; }
        [Required, StringLength(500)]
        public string Remark { get; set; }
        [StringLength(50)]
        public string Whereabouts { get; set; }
        [StringLength(500)]
        public string Reason { get; set; }
    }
}
