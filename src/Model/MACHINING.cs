/*
 * Describes one MACHINING row for a FACID: patient, repair type, up to four tooth positions,
 * price, the order, over, back and finish dates, state and the people involved.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public partial class MACHINING
    {
        public int ID { get; set; }
        public int FACID { get; set; }
        [StringLength(50)]
        public string PATIENTID { get; set; }
        [StringLength(100)]
        public string REPAIRTYPE { get; set; }
        /// <summary>
        /// Each of the four tooth position fields holds at most 10 characters.
        /// </summary>
        [StringLength(10)]
        public string TEETHPOS1 { get; set; }
        [StringLength(10)]
        public string TEETHPOS2 { get; set; }
        [StringLength(10)]
        public string TEETHPOS3 { get; set; }
        [StringLength(10)]
        public string TEETHPOS4 { get; set; }
        public Nullable<decimal> PRICE { get; set; }
        /// <summary>
        /// ORDERDATE and OVERDATE are not nullable, so when unset they read DateTime.MinValue.
        /// </summary>
        public DateTime ORDERDATE { get; set; }
        public DateTime OVERDATE { get; set; }
        [StringLength(100)]
        public string REMARK { get; set; }
        public int? OperatorID { get; set; }
        [StringLength(50)]
        public string FactureNo { get; set; }
        public Nullable<decimal> Sub { get; set; }
        [StringLength(50)]
        public string Doctor { get; set; }
        public byte? State { get; set; }
        public DateTime? BackDate { get; set; }
        public DateTime? FinishDate { get; set; }
        [StringLength(50)]
        public string FBPerson { get; set; }
    }
}
