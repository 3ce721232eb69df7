/*
 * Checks that SetAsServer and SetAsClient change the process-wide provider type, the DataProvider
 * app setting and every DataProvider instance already created. It then checks what a repository
 * can reach in each role. Dispose puts both the file and the mode back to EmbeddedSQLA.
 */
using DentistRepository.Infrastructure;
using System;
using System.Configuration;
using Xunit;

namespace DentistRepository.Tests
{
    public class ServerRoleTests : DatabaseTest, IDisposable
    {
        [Fact]
        public void ServerAndClientRolesMoveEveryListeningProvider()
        {
            new SQLHelper().ExecuteNonQuery("insert into Dept(Name) values('Surgery')");
            // Created before the switch, so the asserts below show that existing instances follow
            // the role change.
            var listening = new DataProvider();

            DataProvider.SetAsServer();
            Assert.Equal(DataProviderType.iAnywhereServer, listening.DataProviderType);
            Assert.Equal("iAnywhereServer", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["DataProvider"].Value);
            var client = new SQLHelper(new DataProvider(DataProviderType.iAnywhereClient).ConnectionString);
            // The row inserted in embedded mode before the switch is visible through the client
            // connection string.
            Assert.Equal(1, client.ExecuteScalar("select count(*) from Dept"));
            Assert.Equal(new[] { "Surgery" }, new EmployRepository().AllDepartmentNames());

            DataProvider.SetAsClient();
            Assert.Equal(DataProviderType.iAnywhereClient, listening.DataProviderType);
            // In client role the repository call fails with a plain Exception whose text matches
            // what HandleException gives for code -100.
            var e = Assert.Throws<Exception>(() => new EmployRepository().AllDepartmentNames());
            Assert.StartsWith("未找到服务器", e.Message);
        }

        /// <summary>
        /// The role switch changes the process-wide mode and the config file; the other tests run
        /// in EmbeddedSQLA mode.
        /// </summary>
        public void Dispose()
        {
            // xUnit calls Dispose after each test of this class, so the reset happens even when an
            // assert above fails.
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["DataProvider"].Value = DataProviderType.EmbeddedSQLA.ToString();
            config.Save();
            DataProviderMode.Use(DataProviderType.EmbeddedSQLA);
        }
    }
}
