/*
 * STAND-IN for the SQL Anywhere ADO.NET provider (iAnywhere.Data.SQLAnywhere), which no package
 * registry serves and whose engine cannot be had here. It holds only the members that
 * DentistRepository calls and does the real work on SQLite through Mono.Data.Sqlite: the database
 * file that a connection string names is a SQLite file, and the T-SQL that the repositories hold
 * is turned into SQLite's dialect as it runs (SADialect). Values come back with the CLR types that
 * SQL Anywhere and SQL Server give. A network server is one line in a small file under the temp
 * folder (SAServers): a connection that auto-starts dbsrv16 or the dbsvc stand-in writes it, a
 * client connection (no DatabaseFile) opens the database of the server it names. The
 * <DB_PASSWORD> and <DB_ENCRYPTION_KEY> values are neither checked nor used.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("dbsvc")]

namespace iAnywhere.Data.SQLAnywhere
{
    public sealed class SAException : DbException
    {
        public SAException(string message, int nativeError) : base(message)
        {
            NativeError = nativeError;
        }

        /// <summary>
        /// -100 when no server of the given name runs; otherwise minus SQLite's result code.
        /// </summary>
        public int NativeError { get; private set; }

        internal static SAException From(SqliteException e)
        {
            return new SAException(e.Message, -(int)e.ErrorCode);
        }
    }

    /// <summary>
    /// Writes and reads the keys that DataProvider's client string spells.
    /// </summary>
    public sealed class SAConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SAConnectionStringBuilder()
        {
        }

        public SAConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DatabaseFile { get { return Get("DBF"); } set { this["DBF"] = value; } }
        public string DatabaseKey { get { return Get("DBKEY"); } set { this["DBKEY"] = value; } }
        public string UserID { get { return Get("UID"); } set { this["UID"] = value; } }
        public string Password { get { return Get("PWD"); } set { this["PWD"] = value; } }
        public string AutoStart { get { return Get("ASTART"); } set { this["ASTART"] = value; } }
        public string AutoStop { get { return Get("ASTOP"); } set { this["ASTOP"] = value; } }
        public string ServerName { get { return Get("Server"); } set { this["Server"] = value; } }
        public string DatabaseName { get { return Get("DBN"); } set { this["DBN"] = value; } }
        public string StartLine { get { return Get("START"); } set { this["START"] = value; } }

        private string Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? Convert.ToString(value) : null;
        }
    }

    /// <summary>
    /// The network servers running on this machine, shared with the dbsvc stand-in: one line a
    /// server, holding its name, its database's name and the database file.
    /// </summary>
    internal static class SAServers
    {
        private static readonly string ListPath = Path.Combine(Path.GetTempPath(), "iAnywhere.Data.SQLAnywhere.servers");

        public static void Start(string server, string database, string file)
        {
            Write(Read().Where(x => !Same(x[0], server)).Concat(new[] { new[] { server, database ?? server, file } }));
        }

        public static void Stop(string server)
        {
            Write(Read().Where(x => !Same(x[0], server)));
        }

        public static string Find(string server, string database)
        {
            var found = Read().FirstOrDefault(x => Same(x[0], server) && (string.IsNullOrEmpty(database) || Same(x[1], database)));
            return found == null ? null : found[2];
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static List<string[]> Read()
        {
            return File.Exists(ListPath) ? File.ReadAllLines(ListPath).Select(x => x.Split('\t')).Where(x => x.Length == 3).ToList() : new List<string[]>();
        }

        private static void Write(IEnumerable<string[]> servers)
        {
            File.WriteAllLines(ListPath, servers.Select(x => string.Join("\t", x)).ToArray());
        }
    }

    public sealed class SAConnection : DbConnection
    {
        private SqliteConnection _sqlite;
        private string _file;

        static SAConnection()
        {
            SqliteFunction.RegisterFunction(typeof(PropertyFunction));
        }

        public SAConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }
        /// <summary>
        /// Database here is the database file's name without its extension, not the name the server
        /// gives the database as in the real provider, so a DBN value never shows up here.
        /// </summary>
        public override string Database { get { return _file == null ? null : Path.GetFileNameWithoutExtension(_file); } }
        public override string DataSource { get { return _file; } }
        /// <summary>
        /// ServerVersion gives the version of the SQLite library in this stub, not a SQL Anywhere
        /// server version as the real provider reports.
        /// </summary>
        public override string ServerVersion { get { return SqliteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return _sqlite == null ? ConnectionState.Closed : _sqlite.State; } }

        internal SqliteConnection Sqlite { get { return _sqlite; } }

        /// <summary>
        /// With a DatabaseFile the file is opened, and a dbsrv16 StartLine with AutoStart runs a
        /// network server on it. Without one the database of the running server named by Server
        /// and DBN is opened.
        /// </summary>
        public override void Open()
        {
            var builder = new SAConnectionStringBuilder(ConnectionString);
            var file = builder.DatabaseFile;
            if (string.IsNullOrEmpty(file))
            {
                file = SAServers.Find(builder.ServerName, builder.DatabaseName);
                if (file == null)
                {
                    throw new SAException("Database server not found: " + builder.ServerName, -100);
                }
            }
            if (!File.Exists(file))
            {
                throw new SAException("Specified database file not found: " + file, -(int)SQLiteErrorCode.CantOpen);
            }
            if (IsYes(builder.AutoStart) && (builder.StartLine ?? "").StartsWith("dbsrv", StringComparison.OrdinalIgnoreCase))
            {
                SAServers.Start(builder.ServerName, builder.DatabaseName, file);
            }
            var sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
            try
            {
                sqlite.Open();
            }
            catch (SqliteException e)
            {
                sqlite.Dispose();
                throw SAException.From(e);
            }
            _sqlite = sqlite;
            _file = file;
        }

        private static bool IsYes(string value)
        {
            return new[] { "yes", "true", "on", "1" }.Contains((value ?? "").Trim().ToLowerInvariant());
        }

        public override void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // This stub has no transactions: BeginTransaction always throws NotSupportedException,
            // whereas the SQL Anywhere provider starts a transaction on the open connection.
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SACommand { Connection = this };
        }
    }

    /// <summary>
    /// SQL Anywhere's Property('MachineName') as a SQLite function.
    /// </summary>
    [SqliteFunction(Name = "Property", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal sealed class PropertyFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return string.Equals(Convert.ToString(args[0]), "MachineName", StringComparison.OrdinalIgnoreCase) ? Environment.MachineName : (object)DBNull.Value;
        }
    }

    public sealed class SACommand : DbCommand
    {
        private readonly SAParameterCollection _parameters = new SAParameterCollection();

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout is only stored and never applied, so a long statement is not stopped as
        /// it would be by the real provider.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// CommandType is only stored: the text always runs as SQL, so CommandType.StoredProcedure
        /// does not call a procedure by name as it does in the real provider.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Cancel does nothing here, unlike the real provider, which tries to stop the running
        /// command; ExecuteDbDataReader reads every row before it returns anyway.
        /// </summary>
        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SAParameter(null, null);
        }

        public override int ExecuteNonQuery()
        {
            using (var reader = ExecuteReader())
            {
                return reader.RecordsAffected;
            }
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        /// <summary>
        /// Runs every statement of the command and reads all its result sets at once. Named
        /// parameters bind by name, parameters with an empty name by position (?); one that the
        /// SQL does not use is ignored.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            var connection = (SAConnection)Connection;
            var results = new DataSet();
            int recordsAffected;
            try
            {
                using (var command = connection.Sqlite.CreateCommand())
                {
                    command.CommandText = SADialect.ToSqlite(CommandText);
                    foreach (DbParameter parameter in _parameters)
                    {
                        var name = string.IsNullOrEmpty(parameter.ParameterName) ? null : parameter.ParameterName;
                        command.Parameters.Add(new SqliteParameter(name, parameter.Value ?? DBNull.Value));
                    }
                    using (var reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                results.Tables.Add(SADialect.Load(reader));
                            }
                        }
                        while (reader.NextResult());
                        recordsAffected = reader.RecordsAffected;
                    }
                }
            }
            catch (SqliteException e)
            {
                throw SAException.From(e);
            }
            var closeWith = (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null;
            return new SADataReader(results, recordsAffected, closeWith);
        }
    }

    /// <summary>
    /// Turns the T-SQL that the repositories hold into SQLite's, and SQLite's values into the
    /// types that SQL Server and SQL Anywhere return.
    /// </summary>
    internal static class SADialect
    {
        public static string ToSqlite(string sql)
        {
            // An insert followed by "select @@IDENTITY" with no separator becomes two statements.
            sql = Regex.Replace(sql, @"\s*\bselect\s+@@IDENTITY\b", "; select last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@SERVERNAME\b", "Property('MachineName')", RegexOptions.IgnoreCase);
            // "select top N …" becomes "select … limit N".
            var top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " limit " + top.Groups[1].Value;
            }
            return sql;
        }

        public static DataTable Load(SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    row[i] = FromSqlite(reader.GetValue(i), reader.GetDataTypeName(i));
                }
                rows.Add(row);
            }
            var table = new DataTable();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var types = rows.Select(x => x[i]).Where(x => x != DBNull.Value).Select(x => x.GetType()).Distinct().ToList();
                var type = types.Count == 1 ? types[0] : types.Count == 0 ? FromSqlite(reader.GetFieldType(i), reader.GetDataTypeName(i)) : typeof(object);
                var name = reader.GetName(i);
                while (table.Columns.Contains(name))
                {
                    name += "1";
                }
                table.Columns.Add(name, type);
            }
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Integers of int columns and of expressions come back as Int32, decimals with their
        /// column's scale.
        /// </summary>
        private static object FromSqlite(object value, string declaredType)
        {
            if (value is long && ReadsAsInt32(declaredType) && (long)value >= int.MinValue && (long)value <= int.MaxValue)
            {
                return (int)(long)value;
            }
            var scale = Regex.Match((declaredType ?? "").Trim().ToUpperInvariant(), @"^(DECIMAL|NUMERIC)\s*\(\s*\d+\s*,\s*(\d+)\s*\)");
            if (value is decimal && scale.Success)
            {
                var text = ((decimal)value).ToString("F" + scale.Groups[2].Value, CultureInfo.InvariantCulture);
                return decimal.Parse(text, CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static Type FromSqlite(Type fieldType, string declaredType)
        {
            return fieldType == typeof(long) && ReadsAsInt32(declaredType) ? typeof(int) : fieldType;
        }

        /// <summary>
        /// Expressions (no declared type) and INTEGER key columns, which SQLite reads as Int64.
        /// </summary>
        private static bool ReadsAsInt32(string declaredType)
        {
            var type = (declaredType ?? "").Trim().ToUpperInvariant();
            return type == "" || type == "INTEGER";
        }
    }

    public sealed class SAParameter : DbParameter
    {
        public SAParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
            Direction = ParameterDirection.Input;
        }

        public override DbType DbType { get; set; }
        /// <summary>
        /// Direction is only stored: ExecuteDbDataReader passes just each parameter's value to
        /// SQLite, so output and return-value parameters are never filled in after a command runs,
        /// unlike in the SQL Anywhere provider.
        /// </summary>
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
        }
    }

    public sealed class SAParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> _items = new List<DbParameter>();

        public override int Count { get { return _items.Count; } }
        public override object SyncRoot { get { return _items; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public override int Add(object value)
        {
            _items.Add((DbParameter)value);
            return _items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var value in values)
            {
                Add(value);
            }
        }

        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        public override int IndexOf(object value) { return _items.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(x => x.ParameterName == parameterName); }
        public override void Insert(int index, object value) { _items.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { _items.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = value; }
    }

    public sealed class SADataAdapter : DbDataAdapter
    {
        public SADataAdapter(SACommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SADataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new SACommand { CommandText = selectCommandText, Connection = new SAConnection(selectConnectionString) };
        }
    }

    /// <summary>
    /// Reads the result sets that SACommand loaded; closing it closes the connection when the
    /// command ran with CommandBehavior.CloseConnection.
    /// </summary>
    public sealed class SADataReader : DbDataReader
    {
        private readonly DataTableReader _rows;
        private readonly int _recordsAffected;
        private SAConnection _closeWith;

        internal SADataReader(DataSet results, int recordsAffected, SAConnection closeWith)
        {
            if (results.Tables.Count == 0)
            {
                results.Tables.Add(new DataTable());
            }
            _rows = results.CreateDataReader();
            _recordsAffected = recordsAffected;
            _closeWith = closeWith;
        }

        public override void Close()
        {
            _rows.Close();
            if (_closeWith != null)
            {
                _closeWith.Close();
                _closeWith = null;
            }
        }

        public override int RecordsAffected { get { return _recordsAffected; } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _rows.FieldCount; } }
        public override bool HasRows { get { return _rows.HasRows; } }
        public override bool IsClosed { get { return _rows.IsClosed; } }
        public override object this[int ordinal] { get { return _rows[ordinal]; } }
        public override object this[string name] { get { return _rows[name]; } }
        public override bool Read() { return _rows.Read(); }
        public override bool NextResult() { return _rows.NextResult(); }
        public override DataTable GetSchemaTable() { return _rows.GetSchemaTable(); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override string GetName(int ordinal) { return _rows.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _rows.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _rows.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return _rows.GetFieldType(ordinal); }
        public override object GetValue(int ordinal) { return _rows.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _rows.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _rows.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return _rows.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _rows.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _rows.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return _rows.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _rows.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _rows.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return _rows.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _rows.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _rows.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _rows.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _rows.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return _rows.GetString(ordinal); }
    }
}
