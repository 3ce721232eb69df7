/*
 * Four int-backed position values, implicitly numbered from Pos1 as 0 to Pos4 as 3.
 */
namespace DentistRepository.Model
{
    public enum PosType:int
    {
        Pos1,
        Pos2,
        Pos3,
        Pos4
    }
}
