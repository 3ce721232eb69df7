using DentistRepository.Infrastructure;
using iAnywhere.Data.SQLAnywhere;
using System;
using System.IO;

namespace DentistRepository.Tests
{
    /// <summary>
    /// Every test of this class starts from the empty database that the build made: CopyDbFiles
    /// keeps its copy between runs, so the copy is overwritten with DataBase/Dentist2015.db.
    /// </summary>
    public abstract class DatabaseTest
    {
        public static readonly string Template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataBase", "Dentist2015.db");

        protected DatabaseTest()
        {
            var copy = new SAConnectionStringBuilder(new DataProvider(DataProviderType.EmbeddedSQLA).ConnectionString).DatabaseFile;
            File.Copy(Template, copy, true);
        }
    }
}
