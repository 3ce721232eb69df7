/*
 * Abstracts obtaining a connection string: implementers return it from a parameterless Read.
 */
namespace DentistRepository.Infrastructure
{
    public interface IConnectionStringReader
    {
        string Read();
    }
}
