/*
 * Ties a DailyCheckID to a cure, charge detail or refund id, with Kind marking which sort of entry
 * it is.
 */
namespace DentistRepository.Model
{
    using System;
    
    public partial class Dailycheckdetail
    {
        public int ID { get; set; }
        public Nullable<int> DailyCheckID { get; set; }
        public Nullable<int> CureID { get; set; }
        public Nullable<int> ChargeDetailID { get; set; }
        public Nullable<int> RefundID { get; set; }
        public Nullable<byte> Kind { get; set; }//1=冲收 2=退费
    }
}
