using DentistRepository.Infrastructure;
using iAnywhere.Data.SQLAnywhere;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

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

    /// <summary>
    /// Sets the process-wide provider type, as SetAsServer and SetAsClient do, and moves every
    /// listening DataProvider to it with a fresh read of regedit.xml.
    /// </summary>
    public static class DataProviderMode
    {
        public static void Use(DataProviderType type)
        {
            typeof(DataProvider).GetField("_defaultType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, type);
            new DataProvider(type).NotifyConnectionStringChanged();
            DataProvider.NotifyAllConnectionStringChanged();
        }
    }

    /// <summary>
    /// Runs the SQL Server stand-in on a copy of DataBase/Dentist2015.db, on a free port, and
    /// points regedit.xml in the working folder at it.
    /// </summary>
    public sealed class SqlServerStandIn : IDisposable
    {
        private readonly Process _server;

        public SqlServerStandIn()
        {
            var database = Path.Combine(Path.GetTempPath(), "Dentist2015.SqlServer.db");
            File.Copy(DatabaseTest.Template, database, true);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServer.exe");
            _server = Process.Start(new ProcessStartInfo(exe, Port + " \"" + database + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            _server.StandardOutput.ReadLine();
            File.WriteAllText("regedit.xml", "<item><SName>127.0.0.1," + Port + "</SName><DBName>Dentist2015</DBName><DBUser>sa</DBUser><DBPass>any</DBPass></item>");
        }

        public int Port { get; private set; }

        public void Dispose()
        {
            _server.Kill();
            File.Delete("regedit.xml");
        }
    }
}
