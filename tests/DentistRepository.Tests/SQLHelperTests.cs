/*
 * Runs SQLHelper against the embedded SQL Anywhere database, which DatabaseTest recopies before
 * each test. It also checks DataProvider's mapping of engine error codes and the reported server
 * name.
 */
using DentistRepository.Infrastructure;
using iAnywhere.Data.SQLAnywhere;
using System;
using Xunit;

namespace DentistRepository.Tests
{
    public class SQLHelperTests : DatabaseTest
    {
        [Fact]
        public void RunsSqlWithParametersInEveryForm()
        {
            var db = new SQLHelper();
            var provider = new DataProvider();
            // CreateParameter and CreateDbParameter are both accepted as parameter arguments. The
            // insert and the count each report 1 for the single new row.
            Assert.Equal(1, db.ExecuteNonQuery("insert into Dept(Name) values(@Name)", provider.CreateParameter("@Name", "口腔外科")));
            Assert.Equal(1, db.ExecuteScalar("select count(*) from Dept where Name=@Name", provider.CreateParameter("@Name", "口腔外科")));
            using (var r = db.ExecuteReader("select ID,Name from Dept where Name=@Name", provider.CreateDbParameter("@Name", "口腔外科")))
            {
                Assert.True(r.Read());
                // ID is 1 because each test starts from the empty template copy.
                Assert.Equal(1, r["ID"]);
            }
            Assert.Equal("口腔外科", db.ExecuteDataTable("select Name from Dept").Rows[0]["Name"]);
            Assert.Equal("口腔外科", db.ExecuteDataSet("select Name from Dept").Tables[0].Rows[0]["Name"]);
        }

        [Fact]
        public void EngineErrorPassesThroughUnchanged()
        {
            // An engine error reaches the caller as the provider's own SAException, carrying the
            // engine's text.
            var e = Assert.Throws<SAException>(() => new SQLHelper().ExecuteScalar("select Name from NoSuchTable"));
            Assert.Contains("NoSuchTable", e.Message);
        }

        [Theory]
        [InlineData(-816, "数据库文件正被其它程序使用")]
        [InlineData(-100, "未找到服务器")]
        [InlineData(-85, "已指定本机作为服务器")]
        public void HandleExceptionTurnsSqlAnywhereCodesIntoMessages(int code, string message)
        {
            // HandleException picks its message from the SAException code alone; an exception of
            // any other type yields null rather than a message.
            Assert.StartsWith(message, DataProvider.HandleException(new SAException("engine", code)).Message);
            Assert.Null(DataProvider.HandleException(new InvalidOperationException()));
        }

        [Fact]
        public void ServerNameIsTheMachineName()
        {
            Assert.Equal(Environment.MachineName, new SQLHelper().GetServerName());
        }
    }
}
