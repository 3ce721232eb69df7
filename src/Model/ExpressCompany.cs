/*
 * Holds an id and a name, with no length or Required limits on the name.
 */
namespace DentistRepository.Model
{
    public class ExpressCompany
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
