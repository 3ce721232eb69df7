using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 收费明细，对应ZW_ChargeDetail
    /// </summary>
    public class ChargeDetail
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// ZW_Charge的ID
        /// </summary>
        public int CID { get; set; }
        /// <summary>
        /// 减免金额
        /// </summary>
        public decimal Pay { get; set; }
        /// <summary>
        /// 操作者
        /// </summary>
        public int OperID { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperDate { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Required, StringLength(500)]
        public string Remark { get; set; }
        /// <summary>
        /// 收费方式(1:划价；2：现金；3：银行卡；4：储值卡)
        /// </summary>
        public int PayKind { get; set; }
        /// <summary>
        /// 病历号
        /// </summary>
        [StringLength(50), Required]
        public string Code { get; set; }
    }
}
