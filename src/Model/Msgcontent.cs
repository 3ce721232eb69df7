/*
 * Holds one message: text of up to 300 characters, a Cell of up to 50, PID, send state, save time,
 * price and type, all nullable except ID.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public partial class Msgcontent
    {
        public int ID { get; set; }
        [StringLength(300)]
        public string Content { get; set; }
        public Nullable<byte> SendState { get; set; }
        public Nullable<int> PID { get; set; }
        [StringLength(50)]
        public string Cell { get; set; }
        public Nullable<System.DateTime> SaveTime { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<byte> Type { get; set; }
    }
}
