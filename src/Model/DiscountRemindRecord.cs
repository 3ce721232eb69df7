/*
 * Tracks a discount against a CureId with an input date and a DiscountState value; every field but
 * ID is nullable.
 */
using System;

namespace DentistRepository.Model
{
    public class DiscountRemindRecord
    {
        public int ID { get; set; }
        public int? CureId { get; set; }
        public DateTime? InputDate { get; set; }
        public decimal? Discount { get; set; }
        /// <summary>
        /// 1为已经提醒
        /// </summary>
        public byte? DiscountState { get; set; }
    }
}
