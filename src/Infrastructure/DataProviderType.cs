/*
 * Enumerates the data provider kinds with implicit int values, from SQLServer as 0 through
 * iAnywhereTemplateDB as 5.
 */
namespace DentistRepository.Infrastructure
{
    public enum DataProviderType
    {
        SQLServer,
        EmbeddedSQLA,
        iAnywhereClient,
        iAnywhereServer,
        iAnywhereNotSet,
        /// <summary>
        /// 模板数据库版本
        /// </summary>
        iAnywhereTemplateDB
    }
}
