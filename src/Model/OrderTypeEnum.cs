using System.ComponentModel;

namespace DentistRepository.Model
{
    /// <summary>
    /// Values are fixed explicitly; the Description text matches each member name for display
    /// lookup.
    /// </summary>
    public enum OrderTypeEnum
    {
        /// <summary>
        /// 普通单
        /// </summary>
        [Description("普通单")]
        普通单=0,
        /// <summary>
        /// 试戴单
        /// </summary>
        [Description("试戴单")]
        试戴单=1
    }
}
