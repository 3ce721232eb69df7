using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 收费记录，对应ZW_Charge
    /// </summary>
    public class Charge
    { 
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// ZW_Persons的ID
        /// </summary>
        public int PID { get; set; }
        /// <summary>
        /// NQ_Register的ID
        /// </summary>
        public int RID { get; set; }
        /// <summary>
        /// NQ_Case的ID
        /// </summary>
        public int CID { get; set; }
        /// <summary>
        /// 小计
        /// </summary>
        public decimal Sub { get; set; }
        /// <summary>
        /// 实收
        /// </summary>
        public decimal RealPrice { get; set; }
        /// <summary>
        /// 付
        /// </summary>
        public decimal Priced { get; set; }
        /// <summary>
        /// 退费
        /// </summary>
        public decimal Refund { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Required, StringLength(500)]
        public string Remark { get; set; }
        /// <summary>
        /// 划价医师ID：NQ_Staff的ID
        /// </summary>
        public int DID { get; set; }
        /// <summary>
        /// 是否已打印（0：未打印；1：已打印）
        /// </summary>
        public byte[] Printf { get; set; }
    }
}
