/*
 * Chooses between SQL Server and three SQL Anywhere modes, builds matching ADO.NET objects and
 * connection strings, and switches this machine between database server and client roles. The
 * default mode is read once from appSettings into a static field. Each instance copies that mode
 * into DataProviderType when constructed, and the factory methods branch on the instance value.
 * Every instance registers itself in a static list. After SetAsServer or SetAsClient saves a new
 * mode, they push a fresh type and connection string to the instances that accept updates. Server
 * and embedded modes first copy the database file to a local drive and connect to that copy.
 */
using iAnywhere.Data.SQLAnywhere;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace DentistRepository.Infrastructure
{
    public class DataProvider : IDisposable
    {
        /// <summary>
        /// Holds every constructed instance until Dispose removes it. This strong reference keeps
        /// undisposed instances alive and within reach of NotifyAllConnectionStringChanged.
        /// </summary>
        private static List<DataProvider> _instances = new List<DataProvider>();
        /// <summary>
        /// Evaluated once during type initialization. Afterwards only SetAsServer and SetAsClient
        /// change it, so a config edit made any other way is not seen until the process restarts.
        /// </summary>
        private static DataProviderType _defaultType = GetDataProviderTypeSetting();

        private const string DATA_PROVIDER_CONFIG_KEY = "DataProvider";
        /// <summary>
        /// Built from regedit.xml on first Value access, then cached. NotifyConnectionStringChanged
        /// swaps in a new Lazy so the file is read again. In the default thread-safe mode an
        /// exception from the factory is cached too, so a failed read keeps rethrowing until the
        /// Lazy is replaced.
        /// </summary>
        private static Lazy<string> _sqlConnectionString = new Lazy<string>(GetConnectionStringFromXml);
        public static DataProviderType DefaultType
        {
            get
            {
                return _defaultType;
            }
            
        }
        /// <summary>
        /// A missing key, an unrecognized value or any exception while reading appSettings all
        /// yield SQLServer. iAnywhereTemplateDB has no case here, so a config value of that name
        /// also falls back to SQLServer. Example: DataProvider=iAnywhereNotSet returns
        /// iAnywhereNotSet, which makes the parameterless constructor prompt the user.
        /// </summary>
        private static DataProviderType GetDataProviderTypeSetting()
        {
            try
            {
                if (ConfigurationManager.AppSettings.AllKeys.Count(x => x == DATA_PROVIDER_CONFIG_KEY) > 0)
                {
                    switch (ConfigurationManager.AppSettings[DATA_PROVIDER_CONFIG_KEY])
                    {
                        case "SQLServer":
                            return DataProviderType.SQLServer;
                        case "EmbeddedSQLA":
                            return DataProviderType.EmbeddedSQLA;
                        case "iAnywhereClient":
                            return DataProviderType.iAnywhereClient;
                        case "iAnywhereServer":
                            return DataProviderType.iAnywhereServer;
                        case "iAnywhereNotSet":
                            return DataProviderType.iAnywhereNotSet;
                        default:
                            return DataProviderType.SQLServer;
                    }
                }
            }
            catch (Exception)
            {
            }
            return DataProviderType.SQLServer;
        }

        /// <summary>
        /// Every factory method below branches on this. Changing it after construction does not
        /// update ConnectionString, so both should be set together, as
        /// NotifyConnectionStringChanged does.
        /// </summary>
        public DataProviderType DataProviderType { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// 该标志为真时，表示该实例将响应DataBaseConnectionChanged事件
        /// </summary>
        public bool ResponseForUpdate { get; set; }

        /// <summary>
        /// Takes the global default and listens for updates. GetConnectionString runs before the
        /// instance joins the list. If it prompts and calls SetAsServer or SetAsClient, the
        /// resulting broadcast skips this instance, which assigns its own type inside
        /// GetConnectionString instead.
        /// </summary>
        public DataProvider()
        {
            DataProviderType = DefaultType;

            ConnectionString = GetConnectionString();
            _instances.Add(this);
            ResponseForUpdate = true;
        }

        /// <summary>
        /// Fixed-type instances ignore notifications, so their type and connection string stay as
        /// built here.
        /// </summary>
        public DataProvider(DataProviderType providerType)
        {
            DataProviderType = providerType;
            ConnectionString = GetConnectionString();
            _instances.Add(this);
            ResponseForUpdate = false;
        }

        /// <summary>
        /// Uses the supplied string as is; no file is copied and no configuration is read.
        /// </summary>
        public DataProvider(string connStr, DataProviderType providerType)
        {
            ConnectionString = connStr;
            DataProviderType = providerType;
            _instances.Add(this);
            ResponseForUpdate = false;
        }

        /// <summary>
        /// Removing the instance from the list stops notifications reaching it. SuppressFinalize
        /// prevents a second removal from the finalizer.
        /// </summary>
        public void Dispose()
        {
            _instances.Remove(this);
            GC.SuppressFinalize(this);
        }

        ~DataProvider()
        {
            Dispose();
        }

        /// <summary>
        /// Always replaces the cached SQL Server string, even when this instance ignores updates.
        /// With updateAll true, the call fans out with updateAll false to every listed instance,
        /// including this one. Each listener then re-reads _defaultType and rebuilds its connection
        /// string. In embedded or server mode that rebuild copies the database again if no copy
        /// exists.
        /// </summary>
        public void NotifyConnectionStringChanged(bool updateAll = true)
        {
            _sqlConnectionString = new Lazy<string>(GetConnectionStringFromXml);
            if(ResponseForUpdate)
            {
                if(updateAll)
                {
                    foreach(var item in _instances)
                    {
                        item.NotifyConnectionStringChanged(false);
                    }
                }
                else
                {
                    DataProviderType = _defaultType;
                    ConnectionString = GetConnectionString();
                }
            }
        }

        /// <summary>
        /// Does the same fan-out as the branch above but does not reset the Lazy. SetAsServer and
        /// SetAsClient call it after _defaultType has changed. Instances with ResponseForUpdate
        /// false are visited but keep their values.
        /// </summary>
        public static void NotifyAllConnectionStringChanged()
        {
            foreach (var item in _instances)
            {
                item.NotifyConnectionStringChanged(false);
            }
        }

        /// <summary>
        /// All four SQL Anywhere modes share one provider. Any other value, including
        /// iAnywhereNotSet, falls to SqlClient.
        /// </summary>
        public DbConnection CreateConnection(string connStr)
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SAConnection(connStr);
                case DataProviderType.SQLServer:
                default:
                    return new SqlConnection(connStr);
            }
        }

        public DbCommand CreateCommand()
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SACommand();
                case DataProviderType.SQLServer:
                default:
                    return new SqlCommand();
            }
        }

        public DbParameter CreateParameter(string name, object data)
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SAParameter(name, data);
                case DataProviderType.SQLServer:
                default:
                    return new SqlParameter(name, data);
            }
        }

        /// <summary>
        /// cmd must come from CreateCommand on an instance of the same provider family. Otherwise
        /// the as cast gives null and the adapter is built without a select command.
        /// </summary>
        public DataAdapter CreateDataAdapter(DbCommand cmd)
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SADataAdapter(cmd as SACommand);
                case DataProviderType.SQLServer:
                default:
                    return new SqlDataAdapter(cmd as SqlCommand);
            }
        }

        /// <summary>
        /// The adapter uses connStr for its own connection, independent of this instance's
        /// ConnectionString.
        /// </summary>
        public DataAdapter CreateDataAdapter(string connStr,string sql)
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SADataAdapter(sql, connStr);
                case DataProviderType.SQLServer:
                default:
                    return new SqlDataAdapter(sql, connStr);
            }
        }

        /// <summary>
        /// Returns the same provider-specific parameter as CreateParameter.
        /// </summary>
        public DbParameter CreateDbParameter(string name, object value)
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                case DataProviderType.iAnywhereClient:
                case DataProviderType.iAnywhereServer:
                case DataProviderType.iAnywhereTemplateDB:
                    return new SAParameter(name, value);
                case DataProviderType.SQLServer:
                default:
                    return new SqlParameter(name, value);
            }
        }

        public void CorrectFormat(DbCommand cmd)
        {
            if (DataProviderType == DataProviderType.EmbeddedSQLA
                ||DataProviderType==DataProviderType.iAnywhereClient
                ||DataProviderType==DataProviderType.iAnywhereServer
                ||DataProviderType==DataProviderType.iAnywhereTemplateDB
                )
            {
                //转换为Embedded SQL 格式,SQL参数化写法会不一样,主要是参数不再有名称，而是顺序号“？”
                List<DbParameter> lst = new List<DbParameter>();
                // Parameters are copied into a list before ordering, so the name changes below act
                // on a fixed snapshot.
                foreach (DbParameter item in cmd.Parameters)
                {
                    lst.Add(item);
                }
                foreach (DbParameter dp in lst.OrderByDescending(x=>x.ParameterName.Length))
                {
                    cmd.CommandText = cmd.CommandText.Replace(dp.ParameterName, "?");
                    dp.ParameterName = string.Empty;
                }
            }
        }

        /// <summary>
        /// Each mode builds a different string. Embedded and server modes also copy the database
        /// file as a side effect. If that fails, a message box is shown and null is returned, so
        /// callers may receive a null connection string.
        /// </summary>
        public string GetConnectionString()
        {
            switch (DataProviderType)
            {
                case DataProviderType.EmbeddedSQLA:
                    try
                    {
                        // Points the engine at the local copy found or made by CopyDbFiles, or at
                        // the file beside the assembly if no drive could take a copy.
                        var path = CopyDbFiles();
                        // Starts dbeng16 on demand and lets it stop when unused. The server branch
                        // below instead starts dbsrv16 with AutoStop off and also sets
                        // DatabaseName, which the client string names through DBN.
                        return new SAConnectionStringBuilder 
                        {
                            DatabaseFile = path,
                            DatabaseKey = "<DB_ENCRYPTION_KEY>",
                            UserID = "DBA",
                            Password = "<DB_PASSWORD>",
                            AutoStart = bool.TrueString,
                            AutoStop = bool.TrueString,
                            ServerName = "Dentist2015",
                            StartLine = "dbeng16 -qi -gd none"
                        }.ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return null;
                    }
                case DataProviderType.iAnywhereClient:
                    // Never starts a server; it connects over TCP/IP to the server and database
                    // named Dentist2015 that the server-mode branch starts.
                    return "UID=DBA;PWD=<DB_PASSWORD>;Server=Dentist2015;DBN=Dentist2015;ASTART=No;LINKS=TCPIP()";                   

                case DataProviderType.iAnywhereServer:
                    try
                    {
                        var path = CopyDbFiles();                        
                        return new SAConnectionStringBuilder
                        {
                            DatabaseFile = path,
                            DatabaseKey = "<DB_ENCRYPTION_KEY>",
                            UserID = "DBA",
                            Password = "<DB_PASSWORD>",
                            AutoStart = bool.TrueString,
                            AutoStop = false.ToString(),
                            ServerName = "Dentist2015",
                            DatabaseName = "Dentist2015",
                            StartLine = "dbsrv16 -qi -gd none"
                        }.ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return null;
                    }
                // Yes and No both rewrite the config and update _defaultType, so the recursive
                // call below builds a concrete mode's string.
                case DataProviderType.iAnywhereNotSet:
                    var dr = MessageBox.Show("是否希望本机作为数据库服务器？选择【是】软件将作为服务器运行，并且开机自动启动。选择【否】软件将作为分机运行。注意：在一个网段中，只能有一台服务器。分机只有在服务器开启软件时才能使用。", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    switch (dr)
                    {
                        case DialogResult.Yes:
                            SetAsServer();
                            break;
                        case DialogResult.No:
                            SetAsClient();
                            break;
                    }
                    // Copies the newly chosen mode into this instance so the recursive call builds
                    // the server or client string.
                    if (_defaultType != DataProviderType.iAnywhereNotSet)
                        DataProviderType = _defaultType;
                    return GetConnectionString();
                // Opens the original file beside the assembly instead of a local copy. This mode
                // never comes from configuration; an instance must be given it directly.
                case DataProviderType.iAnywhereTemplateDB:
                    return new SAConnectionStringBuilder
                    {
                        DatabaseFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DataBase", "Dentist2015.db"),
                        DatabaseKey = "<DB_ENCRYPTION_KEY>",
                        UserID = "DBA",
                        Password = "<DB_PASSWORD>",
                        AutoStart = bool.TrueString,
                        AutoStop = false.ToString(),
                        ServerName = "Dentist2015",
                        DatabaseName = "Dentist2015",
                        StartLine = "dbsrv16 -qi -gd none"
                    }.ToString();
                // Comes from the cached regedit.xml read. iAnywhereNotSet never reaches here
                // because it has its own case.
                case DataProviderType.SQLServer:
                default:
                    return _sqlConnectionString.Value;
            }
        }



        /// <summary>
        /// Requires the DataProvider key to already exist in the exe's appSettings, since the
        /// settings indexer returns null for a missing key. _defaultType is updated before the
        /// broadcast so listeners rebuild with client mode. The service and startup entry are
        /// removed before the config is saved.
        /// </summary>
        public static void SetAsClient()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[DATA_PROVIDER_CONFIG_KEY].Value = DataProviderType.iAnywhereClient.ToString();
            _defaultType = DataProviderType.iAnywhereClient;
            var root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);            
            var dbsvcPath = Path.Combine(root, "dbsvc.exe");
            RemoveDbService(dbsvcPath);
            RemoveStartupRegistryKey();
            config.Save();
            NotifyAllConnectionStringChanged();
        }

        /// <summary>
        /// A missing Run key makes OpenSubKey return null, and a missing value makes DeleteValue
        /// throw. Both are swallowed, so switching roles works even when nothing was registered.
        /// </summary>
        private static void RemoveStartupRegistryKey()
        {
            try
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    registryKey.DeleteValue("Dentist2015Db");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes a run.vbs beside the assembly that launches dbsrv16 hidden on the local database
        /// copy. It registers that script under the current user's Run key, using the value name
        /// that RemoveStartupRegistryKey deletes.
        /// </summary>
        private static void AddStartupRegistryKey(string root)
        {           
            var runScriptPath = Path.Combine(root, "run.vbs");
            var path = CopyDbFiles();
            File.WriteAllText(runScriptPath, string.Format("Set ws=CreateObject(\"Wscript.Shell\")\nws.run \"dbsrv16.exe -qi -gd none {0} -ek <DB_ENCRYPTION_KEY> -n Dentist2015\",vbhide", path));
            var registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            registryKey.SetValue("Dentist2015Db", runScriptPath);
        }

        /// <summary>
        /// Mirrors SetAsClient. It removes any per-user startup entry, copies the database locally
        /// and registers a Windows service running dbsrv16 on that copy. Only then is the config
        /// saved and every listening instance switched to server mode. CopyDbFiles runs here and
        /// again when each listener rebuilds its string; the second run finds the existing copy and
        /// returns the same path.
        /// </summary>
        public static void SetAsServer()
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[DATA_PROVIDER_CONFIG_KEY].Value = DataProviderType.iAnywhereServer.ToString();
            _defaultType = DataProviderType.iAnywhereServer;

            var root = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);            
            var dbsvcPath = Path.Combine(root, "dbsvc.exe");
            RemoveStartupRegistryKey();
            var path = CopyDbFiles();
            AddDbService(root, dbsvcPath, path);
            config.Save();
            NotifyAllConnectionStringChanged();
        }

        /// <summary>
        /// Does nothing if dbsvc.exe is missing from the assembly folder. The same Process object
        /// is started twice, each time waiting for exit. The first run creates service
        /// Dentist2015Db with automatic startup and the dbsrv16 command line for dbFilePath; the
        /// second runs with -u on that name. Quotes around both paths keep spaces in folder names
        /// from splitting the arguments.
        /// </summary>
        private static void AddDbService(string root, string dbsvcPath, string dbFilePath)
        {
            if (File.Exists(dbsvcPath))
            {
                var addProc = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        Arguments = @"-as -s Automatic -t Network -sn 门诊软件数据服务 -sd 为门诊软件提供数据。如果此服务被禁用，门诊软件将不可用。 -w Dentist2015Db " + "\"" + Path.Combine(root, "dbsrv16.exe") +
         @""" -qi -gd none " + "\"" + dbFilePath +
         "\" -ek <DB_ENCRYPTION_KEY> -n Dentist2015",
                        FileName = dbsvcPath,
                        CreateNoWindow = true,
                        UseShellExecute = false
                    }
                };

                addProc.Start();
                addProc.WaitForExit();

                addProc.StartInfo.Arguments = "-q -u Dentist2015Db";
                addProc.Start();
                addProc.WaitForExit();
                addProc.Dispose();
            }
        }

        /// <summary>
        /// Like AddDbService, it silently skips when dbsvc.exe is absent. It runs the tool twice on
        /// the same service name, first with -x and then with -d, and waits for each exit so the
        /// steps stay in order.
        /// </summary>
        private  static void RemoveDbService(string dbsvcPath)
        {
            if (File.Exists(dbsvcPath))
            {
                var removeProc = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        Arguments = @"-q -x Dentist2015Db",
                        FileName = dbsvcPath,
                        CreateNoWindow = true,
                        UseShellExecute = false
                    }
                };

                removeProc.Start();
                removeProc.WaitForExit();

                removeProc.StartInfo.Arguments = "-q -y -d Dentist2015Db";
                removeProc.Start();
                removeProc.WaitForExit();
                removeProc.Dispose();
            }
        }
        /// <summary>
        /// 将数据库文件复制到文件夹下，返回复制后的文件路径
        /// </summary>
        /// <returns></returns>
        private static string CopyDbFiles()
        {
            // The source database and its log sit in a DataBase folder beside the assembly, and
            // the database's size decides which drives have room for a copy. Opening it first
            // makes a missing source file throw before any drive is chosen.
            var oldRoot = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var oldFile = Path.Combine(oldRoot, "DataBase", "Dentist2015.db");
            var oldLogFile = Path.Combine(oldRoot, "DataBase", "Dentist2015.log");
            long dbFileSize;
            using (FileStream inStream = File.OpenRead(oldFile))
            {
                dbFileSize = inStream.Length;
            }
            DriveInfo targetDrive = null;
            // Drives are scanned from last to first, so an existing copy on a later drive letter
            // wins. Reusing it keeps every mode pointed at the same data.
            foreach (var di in DriveInfo.GetDrives().Reverse())
            {
                if (File.Exists(GetDbFilePath(di)))
                {
                    targetDrive = di;
                    break;
                }
            }

            var excludeDrives = new List<DriveInfo>();
            var allDrives = DriveInfo.GetDrives().ToList();
            string path;
            bool hasExcp;
            do
            {
                hasExcp = false;
                //选择存储器
                if(targetDrive==null)
                    targetDrive = allDrives.LastOrDefault(x => x.DriveType == DriveType.Fixed && x.AvailableFreeSpace > dbFileSize&&!excludeDrives.Contains(x));
                // With no suitable drive, the original file is used. Continue in a do-while jumps
                // to the condition, and hasExcp is false, so the loop ends.
                if (targetDrive == null)
                {
                    path = oldFile;
                    continue;
                }
                    
                try
                {
                    path = GetDbFilePath(targetDrive);
                    var dir = Path.GetDirectoryName(path);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }
                    // Copies the database and its log only when no database copy exists, so an
                    // existing copy is never overwritten.
                    if (!File.Exists(path))
                    {
                        File.Copy(oldFile, path);
                        File.Copy(oldLogFile, Path.Combine(dir, Path.GetFileName(oldLogFile)));
                    }
                    continue;
                }
                catch (IOException)
                {
                    // An IOException excludes this drive and retries with the next candidate;
                    // other exception types reach the caller. Each retry excludes one more drive,
                    // so the loop ends once none qualifies and the original file is used.
                    hasExcp = true;
                    excludeDrives.Add(targetDrive);
                    targetDrive = null;
                    path = oldFile;
                    continue;
                }
            }
            while (hasExcp);
            return path;
        }

        private static string GetDbFilePath(DriveInfo drive)
        {
            // Copies always live at the drive root under Heng9Dentist; the log keeps its own file
            // name in the same folder.
            return Path.Combine(drive.Name, "Heng9Dentist", "Dentist2015.db");
        }

        /// <summary>
        /// Returns null for anything that is not an SAException, so callers must handle other
        /// exceptions themselves. Three native error codes become new exceptions carrying a
        /// user-facing message, without the original as inner exception. Other SA errors are
        /// returned unchanged.
        /// </summary>
        public static Exception HandleException(Exception e)
        {
            if (e is SAException)
            {
                var ea = (SAException)e;
                var code = ea.NativeError;
                if (code == -816)
                {
                    return new Exception("数据库文件正被其它程序使用，请检查是否已运行其它门诊软件。");
                }
                else if (code == -100)
                {
                    return new Exception("未找到服务器，请确认服务器是否启动，且服务器启动项未被安全软件禁用。检查防火墙是否阻止2638端口。");
                }
                else if (code == -85)
                {
                    return new Exception("已指定本机作为服务器，但遇到通信错误。这可能是由于当前网段已经运行了另一台服务器。");
                }
                return ea;
            }
            return null;
        }

        /// <summary>
        /// Builds the SQL Server string from regedit.xml, loaded by a relative path and so resolved
        /// against the current working directory. Only top-level nodes are examined, so the
        /// document element itself must be named item. Its direct children SName, DBName, DBUser
        /// and DBPass fill the four parts. A missing child leaves that part empty, and a repeated
        /// child overwrites the earlier one.
        /// </summary>
        private static string GetConnectionStringFromXml()
        {
            string connStr = "";
            var ServerName = "";
            var DbName = "";
            var DbUser = "";
            var DbPass = "";
            var doc = new XmlDocument();
            doc.Load("regedit.xml");
            foreach (XmlNode nodeParent in doc.ChildNodes)
            {
            if (nodeParent.Name == "item")
                {
                   foreach (XmlNode node in nodeParent.ChildNodes)
                    {
                        if (node.Name == "SName")
                            ServerName = node.InnerText;
                    if (node.Name == "DBName")
                            DbName = node.InnerText;
                        if (node.Name == "DBUser")
                            DbUser = node.InnerText;
                        if (node.Name == "DBPass")
                            DbPass = node.InnerText;
                    }
                }
            }
            connStr = String.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}", ServerName,DbName,DbUser,DbPass);
            return connStr;
        }
    }
}
