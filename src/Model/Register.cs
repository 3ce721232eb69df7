/*
 * Plain record with a required Code and Remark of up to 50 characters each, PID, DID and CID keys,
 * an RDate, int-coded IsFirst and RKind fields, and three nullable IDs that may be left empty.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class Register
    {
        public int ID { get; set; }
        [Required,StringLength(50)]
        public string Code { get; set; }
        public int PID { get; set; }
        public DateTime RDate { get; set; }
        public int DID { get; set; }
        public int CID { get; set; }
        public int IsFirst { get; set; }
        public int RKind { get; set; }
        [Required,StringLength(50)]
        public string Remark { get; set; }
        public int? WaiterID { get; set; }
        public int? OperatorID { get; set; }
        public int? RegistrationFeeTypeId { get; set; }
    }
}
