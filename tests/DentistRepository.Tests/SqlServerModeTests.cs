/*
 * Runs SQLHelper checks and a supplier round trip with the process switched to
 * DataProviderType.SQLServer. The connection goes to the SqlServerStandIn process that the class
 * fixture starts once, found through regedit.xml. Unlike the DatabaseTest classes, the database
 * here is not recopied per test, so the checks avoid fixed IDs and row positions. The constructor
 * and Dispose run around every test and flip the process-wide mode there and back, so other
 * classes keep seeing EmbeddedSQLA.
 */
using DentistRepository.Infrastructure;
using DentistRepository.Model.WareHouse;
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace DentistRepository.Tests
{
    /// <summary>
    /// The default provider, SQL Server from regedit.xml, against the SQL Server stand-in.
    /// </summary>
    public class SqlServerModeTests : IClassFixture<SqlServerStandIn>, IDisposable
    {
        /// <summary>
        /// Held only to read the port the fixture picked for its server.
        /// </summary>
        private readonly SqlServerStandIn _server;

        /// <summary>
        /// xUnit injects the one fixture instance shared by this class's tests. Setting the mode
        /// here moves every listening DataProvider to the SQL Server string.
        /// </summary>
        public SqlServerModeTests(SqlServerStandIn server)
        {
            _server = server;
            DataProviderMode.Use(DataProviderType.SQLServer);
        }

        public void Dispose()
        {
            DataProviderMode.Use(DataProviderType.EmbeddedSQLA);
        }

        [Fact]
        public void RunsSqlWithParametersInEveryForm()
        {
            var db = new SQLHelper();
            var provider = new DataProvider();
            Assert.Equal(1, db.ExecuteNonQuery("insert into Dept(Name) values(@Name)", provider.CreateParameter("@Name", "正畸科")));
            Assert.Equal(1, db.ExecuteScalar("select count(*) from Dept where Name=@Name", provider.CreateParameter("@Name", "正畸科")));
            using (var r = db.ExecuteReader("select ID,Name from Dept where Name=@Name", provider.CreateDbParameter("@Name", "正畸科")))
            {
                Assert.True(r.Read());
                // Only the type is checked, because the shared database means the ID value is not
                // fixed.
                Assert.IsType<int>(r["ID"]);
                // Another call while the reader is open gets its own connection and leaves the reader readable.
                Assert.Equal(1, db.ExecuteScalar("select count(*) from Dept where Name=@Name", provider.CreateParameter("@Name", "正畸科")));
                // Only one row carries this name, so a second Read finds nothing; the call made
                // while the reader was open did not disturb it.
                Assert.False(r.Read());
            }
            // Contains is used instead of Rows[0] because the table may hold rows from other tests
            // of this class.
            Assert.Contains("正畸科", db.ExecuteDataTable("select Name from Dept").Rows.Cast<System.Data.DataRow>().Select(x => x["Name"]));
            Assert.Contains("正畸科", db.ExecuteDataSet("select Name from Dept").Tables[0].Rows.Cast<System.Data.DataRow>().Select(x => x["Name"]));
        }

        [Fact]
        public void EngineErrorComesBackAsSqlException()
        {
            // Under this mode the engine error surfaces as SqlException instead of SAException.
            var e = Assert.Throws<SqlException>(() => new SQLHelper().ExecuteScalar("select Name from NoSuchTable"));
            Assert.Contains("NoSuchTable", e.Message);
        }

        [Fact]
        public void ServerNameIsTheMachineName()
        {
            Assert.Equal(Environment.MachineName, new SQLHelper().GetServerName());
        }

        [Fact]
        public void TheXmlReaderGivesTheSqlServerStringFromRegedit()
        {
            // The reader parses the regedit.xml that the fixture wrote into the working folder,
            // and the builder splits out its fields.
            var builder = new SqlConnectionStringBuilder(new ConnectionStringReaderFactory().CreateReader().Read());
            // The data source is the loopback address plus the fixture's port, in the "host,port"
            // form that the fixture wrote.
            Assert.Equal(new object[] { "127.0.0.1," + _server.Port, "Dentist2015", "sa", "any" }, new object[] { builder.DataSource, builder.InitialCatalog, builder.UserID, builder.Password });
        }

        [Fact]
        public void SupplierWithContactsAndCertificatesIsSavedAndRead()
        {
            var repository = new WarehouseRepository();
            var supplier = new WH_Supplier { Name = "京华牙科材料", Address = "北京" };
            supplier.WH_SupplierContact.Add(new WH_SupplierContact { Name = "张三", MobilePhoneNumber = "139" });
            supplier.WH_SupplierCertificate.Add(new WH_SupplierCertificate { Type = 3, ExpiryDate = new DateTime(2030, 1, 2, 3, 4, 5), Image = new byte[] { 1, 2, 3 } });
            repository.InsertSupplier(supplier);

            // The filter is raw SQL text built from the ID that InsertSupplier wrote back onto the
            // object.
            var where = "where SupplierId=" + supplier.ID;
            Assert.Equal("北京", repository.FindSupplier(supplier.ID).Address);
            Assert.Equal("139", repository.SelectSupplierContact(where).Single().MobilePhoneNumber);
            var certificate = repository.SelectSupplierCertificate(where).Single();
            // Both the seconds of the expiry date and the image bytes survive the SQL Server round
            // trip.
            Assert.Equal(new object[] { 3, new DateTime(2030, 1, 2, 3, 4, 5), new byte[] { 1, 2, 3 } }, new object[] { certificate.Type, certificate.ExpiryDate, certificate.Image });
        }
    }
}
