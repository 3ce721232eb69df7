using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 收费项目分类非处方表，对应NQ_ChargeItemsKind
    /// </summary>
    public class ChargeItemsKind
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 类别,
        /// </summary>
        [StringLength(50)]
        public string Name { get; set; }
        /// <summary>
        /// 是否药品
        /// </summary>
        public int? IsProduct { get; set; }
    }
}
