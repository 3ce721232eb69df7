/*
 * Logs one action on a message by MSGID with operator, time, IsWho and Kind; every field but ID is
 * nullable.
 */
namespace DentistRepository.Model
{
    using System;
    
    public partial class Msglog
    {
        public int ID { get; set; }
        public Nullable<int> MSGID { get; set; }
        public Nullable<byte> IsWho { get; set; }
        public Nullable<int> OperatorID { get; set; }
        public Nullable<System.DateTime> OTime { get; set; }
        public Nullable<byte> Kind { get; set; }
    }
}
