using System;

namespace DentistRepository.Model
{
    /// <summary>
    /// 患者相关操作事件参数，用在 订单、病例等事件中
    /// </summary>
    public class OrderPatientEventArgs : EventArgs
    {
        /// <summary>
        /// 操作的患者ID
        /// </summary>
        public int PatientId { get; set; }

        /// <summary>
        /// 该订单录入时间
        /// </summary>
        public DateTime InputDate { get; set; }
    }
}
