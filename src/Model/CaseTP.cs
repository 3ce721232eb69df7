using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 治疗计划(原诊疗记录)，对应NQ_CaseTP
    /// </summary>
    public class CaseTP
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 就诊记录ID
        /// </summary>
        public int CDID { get; set; }
        /// <summary>
        /// 牙位
        /// </summary>
        [StringLength(50), Required]
        public string ToothPosition { get; set; }
        /// <summary>
        /// 疾病类型
        /// </summary>
        [StringLength(50), Required]
        public string Kind { get; set; }
    }
}
