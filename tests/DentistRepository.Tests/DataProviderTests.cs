/*
 * Checks the connection strings that DataProvider builds for each DataProviderType, using the
 * Template path from the DatabaseTest base. It also checks the name the embedded reader gives for
 * Entity Framework, and how CorrectFormat rewrites named parameters into positional ones.
 */
using DentistRepository.Infrastructure;
using iAnywhere.Data.SQLAnywhere;
using System.Data.Common;
using System.IO;
using System.Linq;
using Xunit;

namespace DentistRepository.Tests
{
    public class DataProviderTests : DatabaseTest
    {
        [Fact]
        public void EmbeddedModeOpensACopyOfTheDatabase()
        {
            var provider = new DataProvider();
            var copy = new SAConnectionStringBuilder(provider.ConnectionString).DatabaseFile;
            Assert.Equal(DataProviderType.EmbeddedSQLA, provider.DataProviderType);
            // Embedded mode points DatabaseFile at a copy, not at the template. A Dentist2015.log
            // file must sit beside that copy, and a row inserted through the default SQLHelper
            // must leave the template's Dept table at zero rows.
            Assert.NotEqual(Template, copy);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(copy), "Dentist2015.log")));
            new SQLHelper().ExecuteNonQuery("insert into Dept(Name) values('Copy')");
            Assert.Equal(0, new SQLHelper(new DataProvider(DataProviderType.iAnywhereTemplateDB).ConnectionString).ExecuteScalar("select count(*) from Dept"));
        }

        [Fact]
        public void TemplateModeOpensTheFileBesideTheAssembly()
        {
            var connStr = new DataProvider(DataProviderType.iAnywhereTemplateDB).ConnectionString;
            Assert.Equal(Template, new SAConnectionStringBuilder(connStr).DatabaseFile);
        }

        [Fact]
        public void TheEmbeddedReaderNamesTheEntityFrameworkConnectionString()
        {
            Assert.Equal("name=EmbeddedSQLAForEF", new ConnectionStringReaderFactory().CreateReader().Read());
        }

        [Fact]
        public void CorrectFormatTurnsNamedParametersIntoQuestionMarks()
        {
            var provider = new DataProvider();
            var cmd = provider.CreateCommand();
            cmd.CommandText = "select ID from WH_Goods where Name=@Name and ShortName=@NameShort";
            cmd.Parameters.Add(provider.CreateParameter("@Name", "a"));
            cmd.Parameters.Add(provider.CreateParameter("@NameShort", "b"));
            // After CorrectFormat each @name in the text is a ? and every parameter name is empty.
            // The SQL Anywhere stub binds such nameless parameters by position, so their order in
            // the collection must match the order of the ? marks.
            provider.CorrectFormat(cmd);
            Assert.Equal("select ID from WH_Goods where Name=? and ShortName=?", cmd.CommandText);
            Assert.All(cmd.Parameters.Cast<DbParameter>(), x => Assert.Equal("", x.ParameterName));
        }
    }
}
