using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 医嘱表，对应ID_Advise表
    /// </summary>
    public class Advise
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 病历号　
        /// </summary>
        public int CID { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        [StringLength(3000), Required]
        public string Description { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Required, StringLength(500)]
        public string Remark { get; set; }
        /// <summary>
        /// 牙位
        /// </summary>
        [Required, StringLength(200)]
        public string ToothPosition { get; set; }
        /// <summary>
        /// NQ_CaseTP的记录条数
        /// </summary>
        public int TPCount { get; set; }
        /// <summary>
        /// '是否治疗完成(0:否,1:是)', 
        /// </summary>
        public int IsCure { get; set; }
    }
}
