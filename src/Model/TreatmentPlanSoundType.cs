using System.ComponentModel;

namespace DentistRepository.Model
{
    /// <summary>
    /// Explicit values 0 and 1 keep persisted codes stable if members are reordered.
    /// </summary>
    public enum TreatmentPlanSoundType:int
    {
        [Description("治疗确认")]
        治疗确认=0,
        [Description("回访")]
        回访=1
    }
}
