/*
 * Records one order's move from OldStatus to NewStatus, with the operator id and the time;
 * OperateType and OperateMan are marked NotMapped and hold display text.
 */
using System;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    public class OrderStatusChangeLog
    {
        [NotMapped]
        public int SerialNumber { get; set; }

        public int ID { get; set; }

        public int OrderId { get; set; }

        public int NewStatus { get; set; }

        [NotMapped]
        public string OperateType { get; set; }

        public int OldStatus { get; set; }

        public DateTime InputDate { get; set; }

        public int OperateId { get; set; }

        [NotMapped]
        public string OperateMan { get; set; }
    }
}
