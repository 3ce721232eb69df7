using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 比色记录，对应NQ_Color
    /// </summary>
    public class Color
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 对应的收费明细(NQ_ChargeItem)编码
        /// </summary>
        [StringLength(50)]
        public string Code { get; set; }
        /// <summary>
        /// 颜色信息
        /// </summary>
        [StringLength(50)]
        public string Color1 { get; set; }
        /// <summary>
        /// 颜色:为管理系统传递的比色标准头进行保存
        /// </summary>
        [StringLength(50)]
        public string CValue { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(250)]
        public string Remark { get; set; }
    }
}
