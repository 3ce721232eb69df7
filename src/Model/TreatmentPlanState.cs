/*
 * Int-backed two-value state with explicit values 0 and 1, each carrying a Description equal to
 * its name.
 */
using System.ComponentModel;

namespace DentistRepository.Model
{
    public enum TreatmentPlanState:int
    {
        [Description("未使用")]
        未使用=0,
        [Description("已使用")]
        已使用=1
    }
}
