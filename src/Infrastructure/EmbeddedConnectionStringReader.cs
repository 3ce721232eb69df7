/*
 * Returns a constant named connection string instead of reading any configuration.
 */
namespace DentistRepository.Infrastructure
{
    public class EmbeddedConnectionStringReader : IConnectionStringReader
    {
        public string Read()
        {
            return "name=EmbeddedSQLAForEF";
        }
    }
}
