using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 确认交付单记录表，对应NQ_ChargeConfirmLog
    /// </summary>
    public class ChargeConfirmLog
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 收费消减人姓名
        /// </summary>
        [StringLength(32)]
        public string ChargePersonName { get; set; }
        /// <summary>
        /// 收费消减时间
        /// </summary>
        public DateTime? ChargeTime { get; set; }
        /// <summary>
        /// 技师出具的制作单号
        /// </summary>
        [StringLength(128)]
        public string MechanicFactureNo { get; set; }
    }
}
