using System;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 收费明细修改记录表，对应NQ_ChargeItemsChange
    /// </summary>
    public class ChargeItemsChange
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 对应的收费明细ID
        /// </summary>
        public int CIID { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        [Required, StringLength(50)]
        public string Code { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [Required, StringLength(50)]
        public string Name { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        [Required, StringLength(50)]
        public string Unit { get; set; }
        /// <summary>
        /// 收费价格
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal VIPPrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal CostPrice { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        [Required, StringLength(50)]
        public string Kind { get; set; }
        /// <summary>
        /// 拼音简码
        /// </summary>
        [Required, StringLength(50)]
        public string Speel { get; set; }
        /// <summary>
        /// 操作者ID
        /// </summary>
        public int OperID { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperDate { get; set; }
    }
}
