using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    /// <summary>
    /// 缺失牙和桥体，对应ID_BridgeAndLost
    /// </summary>
    public class BridgeAndLost
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 治疗计划
        /// </summary>
        public int? MID { get; set; }
        /// <summary>
        /// 1：缺失牙，2：桥体
        /// </summary>
        public int? Kind { get; set; }
        /// <summary>
        /// 起始的牙位
        /// </summary>
        public int? Start { get; set; }
        /// <summary>
        /// 终止的牙位
        /// </summary>
        public int? PosEnd { get; set; }
        /// <summary>
        /// 缺失牙或桥体，牙齿的数量
        /// </summary>
        public int? Num { get; set; }
        /// <summary>
        /// 桥体材质
        /// </summary>
        [StringLength(50)]
        public string ProName { get; set; }
    }
}
