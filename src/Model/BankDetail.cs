using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 退费明细，对应ZW_BankDetail
    /// </summary>
    public class BankDetail
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// ZW_Bank表的ID
        /// </summary>
        public int PID { get; set; }
        /// <summary>
        /// 退费金额
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 操作者
        /// </summary>
        public int OperID { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperDate { get; set; }
        /// <summary>
        /// 类别（1：充值，2：退费，3：消费
        /// </summary>
        public int Kind { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(500), Required]
        public string Remark { get; set; }
        /// <summary>
        /// 病历号
        /// </summary>
        [StringLength(50), Required]
        public string ChargeCode { get; set; }
        /// <summary>
        /// 付款类型
        /// </summary>
        [StringLength(50), Required]
        public string PayKind { get; set; }
    }
}
