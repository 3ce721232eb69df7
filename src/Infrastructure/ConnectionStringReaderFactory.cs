/*
 * Picks the connection-string reader from DataProvider.DefaultType: EmbeddedSQLA gets the embedded
 * reader, while SQLServer and any other value get the XML reader.
 */
using DentistRepository;

namespace DentistRepository.Infrastructure
{
    public class ConnectionStringReaderFactory
    {
        public IConnectionStringReader CreateReader()
        {
            switch (DataProvider.DefaultType)
            {
                case DataProviderType.EmbeddedSQLA:
                    return new EmbeddedConnectionStringReader();
                case DataProviderType.SQLServer:
                default:
                    return new XmlConnectionStringReader();
            }
        }
    }
}
