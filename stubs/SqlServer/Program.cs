/*
 * STAND-IN for SQL Server, which cannot be had here. One small console program,
 *     mono SqlServer.exe <port> <database file>
 * that listens on 127.0.0.1 only and speaks enough TDS for the SqlClient of Mono's System.Data:
 * PRELOGIN (no encryption), LOGIN7 (any login, no credential check), SQL batches and RPC
 * requests (sp_executesql with typed parameters). Each request runs on the SQLite database file
 * through the SQL Anywhere provider stand-in's SAConnection and SACommand, so one T-SQL engine
 * serves both stand-ins. Result sets, row counts and engine errors go back as TDS tokens.
 */
using iAnywhere.Data.SQLAnywhere;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port) || !File.Exists(args[1]))
            {
                Console.Error.WriteLine("Usage: mono SqlServer.exe <port> <database file>");
                return 2;
            }
            // Binds to the loopback address only, so clients on other machines cannot connect,
            // unlike a SQL Server instance listening on TCP.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1,{0} with {1}", port, args[1]);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(new Session(client, args[1]).Run) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection: its TDS messages in, its token streams out.
    /// </summary>
    internal sealed class Session
    {
        private const byte SQL_BATCH = 0x01, RPC = 0x03, TABULAR_RESULT = 0x04, ATTENTION = 0x06, LOGIN7 = 0x10, PRELOGIN = 0x12;
        private const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, DATETIMEN = 0x6F, DECIMALN = 0x6A, NUMERICN = 0x6C, NVARCHAR = 0xE7, BIGVARBINARY = 0xA5;
        private const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
        private const ushort DONE_MORE = 0x01, DONE_ERROR = 0x02, DONE_COUNT = 0x10, DONE_ATTN = 0x20;
        private const ushort SP_EXECUTESQL = 10;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

        private readonly TcpClient _client;
        private readonly Stream _stream;
        private readonly string _file;
        private SAConnection _connection;
        private int _packetSize = 4096;

        public Session(TcpClient client, string file)
        {
            _client = client;
            _stream = client.GetStream();
            _file = file;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(out type, out message))
                {
                    switch (type)
                    {
                        case PRELOGIN:
                            Send(PreLoginResponse());
                            break;
                        case LOGIN7:
                            Login(message);
                            break;
                        case SQL_BATCH:
                            var batch = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
                            SkipAllHeaders(batch);
                            Execute(Encoding.Unicode.GetString(batch.ReadBytes(message.Length)), new List<KeyValuePair<string, object>>(), false);
                            break;
                        case RPC:
                            Rpc(message);
                            break;
                        // The attention is acknowledged at once with DONE_ATTN; each request has
                        // already finished before the next message is read, so nothing is
                        // cancelled, whereas SQL Server stops the running request.
                        case ATTENTION:
                            var attention = new MemoryStream();
                            Done(attention, DONE, DONE_ATTN, 0);
                            Send(attention);
                            break;
                        // Other message types, such as bulk load or transaction manager requests,
                        // only get an error here, whereas SQL Server handles them.
                        default:
                            SendError("Unsupported TDS message type " + type, DONE);
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (_connection != null)
                {
                    _connection.Dispose();
                }
                _client.Close();
            }
        }

        private bool ReadMessage(out byte type, out byte[] message)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            type = 0;
            message = null;
            do
            {
                if (!ReadExactly(header))
                {
                    return false;
                }
                type = header[0];
                var payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadExactly(payload))
                {
                    return false;
                }
                body.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return true;
        }

        private bool ReadExactly(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = _stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends a tabular result, split into packets of the negotiated size.
        /// </summary>
        private void Send(MemoryStream tokens)
        {
            var data = tokens.ToArray();
            byte packetId = 1;
            int offset = 0;
            do
            {
                int length = Math.Min(_packetSize - 8, data.Length - offset);
                bool last = offset + length == data.Length;
                var header = new byte[] { TABULAR_RESULT, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0 };
                _stream.Write(header, 0, header.Length);
                _stream.Write(data, offset, length);
                offset += length;
            }
            while (offset < data.Length);
            _stream.Flush();
        }

        private static MemoryStream PreLoginResponse()
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS (off)
            var options = new[] { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var response = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                response.Write(new[] { (byte)i, (byte)(offset >> 8), (byte)offset, (byte)(options[i].Length >> 8), (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }
            response.WriteByte(0xFF);
            foreach (var option in options)
            {
                response.Write(option, 0, option.Length);
            }
            return response;
        }

        /// <summary>
        /// Any login is taken; the session opens the database file and answers with the
        /// database, collation and packet size, then LOGINACK with the client's TDS version.
        /// </summary>
        private void Login(byte[] message)
        {
            var tdsVersion = BitConverter.ToUInt32(message, 4);
            var packetSize = BitConverter.ToInt32(message, 8);
            try
            {
                _connection = new SAConnection(new SAConnectionStringBuilder { DatabaseFile = _file }.ToString());
                _connection.Open();
            }
            catch (DbException e)
            {
                SendError(e.Message, DONE);
                return;
            }
            var tokens = new MemoryStream();
            var w = new BinaryWriter(tokens, Encoding.Unicode);
            var newPacketSize = packetSize >= 512 && packetSize <= 32767 ? packetSize : _packetSize;
            EnvChange(w, 1, Path.GetFileNameWithoutExtension(_file), "master");
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + Collation.Length));
            w.Write((byte)7);
            w.Write((byte)Collation.Length);
            w.Write(Collation);
            w.Write((byte)0);
            EnvChange(w, 4, newPacketSize.ToString(), _packetSize.ToString());
            var program = "SQL Server stand-in";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            w.Write((byte)1);
            w.Write(new[] { (byte)(tdsVersion >> 24), (byte)(tdsVersion >> 16), (byte)(tdsVersion >> 8), (byte)tdsVersion });
            BVarChar(w, program);
            w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            Done(tokens, DONE, 0, 0);
            Send(tokens);
            _packetSize = newPacketSize;
        }

        private static void EnvChange(BinaryWriter w, byte type, string newValue, string oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + (newValue.Length + oldValue.Length) * 2));
            w.Write(type);
            BVarChar(w, newValue);
            BVarChar(w, oldValue);
        }

        private static void SkipAllHeaders(BinaryReader r)
        {
            var length = r.ReadUInt32();
            r.ReadBytes((int)length - 4);
        }

        /// <summary>
        /// sp_executesql: the statement, the parameter declarations, then the parameters, each
        /// bound by its name.
        /// </summary>
        private void Rpc(byte[] message)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            SkipAllHeaders(r);
            var nameLength = r.ReadUInt16();
            var isExecuteSql = nameLength == 0xFFFF ? r.ReadUInt16() == SP_EXECUTESQL
                : string.Equals(Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2)), "sp_executesql", StringComparison.OrdinalIgnoreCase);
            // The RPC option flags are read and ignored.
            r.ReadUInt16();
            var values = new List<KeyValuePair<string, object>>();
            try
            {
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                    // The parameter status byte, which marks output parameters, is skipped, so no
                    // output values are ever sent back, unlike SQL Server.
                    r.ReadByte();
                    values.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
                }
            }
            catch (NotSupportedException e)
            {
                SendError(e.Message, DONEPROC);
                return;
            }
            // Only sp_executesql runs; any other procedure, by name or by id, is rejected, whereas
            // SQL Server executes any stored procedure.
            if (!isExecuteSql || values.Count == 0)
            {
                SendError("Only sp_executesql is supported.", DONEPROC);
                return;
            }
            // The second value, the parameter declaration list, is skipped unparsed; each
            // parameter's type comes only from the value the client sent.
            Execute(Convert.ToString(values[0].Value), values.Skip(2).ToList(), true);
        }

        private static object ReadValue(BinaryReader r)
        {
            var type = r.ReadByte();
            switch (type)
            {
                case INTN:
                case BITN:
                case FLTN:
                case DATETIMEN:
                    {
                        r.ReadByte();
                        var length = r.ReadByte();
                        if (length == 0)
                        {
                            return DBNull.Value;
                        }
                        if (type == BITN)
                        {
                            return r.ReadByte() != 0;
                        }
                        if (type == FLTN)
                        {
                            return length == 4 ? (double)r.ReadSingle() : r.ReadDouble();
                        }
                        if (type == DATETIMEN)
                        {
                            var days = r.ReadInt32();
                            return SqlEpoch.AddDays(days).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0));
                        }
                        switch (length)
                        {
                            case 1: return (int)r.ReadByte();
                            case 2: return (int)r.ReadInt16();
                            case 4: return r.ReadInt32();
                            default: return r.ReadInt64();
                        }
                    }
                case DECIMALN:
                case NUMERICN:
                    {
                        r.ReadByte();
                        r.ReadByte();
                        var scale = r.ReadByte();
                        var length = r.ReadByte();
                        if (length == 0)
                        {
                            return DBNull.Value;
                        }
                        var positive = r.ReadByte() == 1;
                        var magnitude = r.ReadBytes(length - 1).Concat(new byte[16]).Take(12).ToArray();
                        return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), !positive, scale);
                    }
                case NVARCHAR:
                case BIGVARBINARY:
                    {
                        var maxLength = r.ReadUInt16();
                        if (type == NVARCHAR)
                        {
                            r.ReadBytes(Collation.Length);
                        }
                        byte[] data;
                        if (maxLength == 0xFFFF)
                        {
                            data = ReadPlp(r);
                        }
                        else
                        {
                            var length = r.ReadUInt16();
                            data = length == 0xFFFF ? null : r.ReadBytes(length);
                        }
                        if (data == null)
                        {
                            return DBNull.Value;
                        }
                        return type == NVARCHAR ? (object)Encoding.Unicode.GetString(data) : data;
                    }
                default:
                    // Types outside this list, for example datetime2, money or uniqueidentifier
                    // parameters, are refused here, though SQL Server accepts them.
                    throw new NotSupportedException("Unsupported parameter type 0x" + type.ToString("X2"));
            }
        }

        private static byte[] ReadPlp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue)
            {
                return null;
            }
            var data = new MemoryStream();
            for (var chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
            {
                var bytes = r.ReadBytes((int)chunk);
                data.Write(bytes, 0, bytes.Length);
            }
            return data.ToArray();
        }

        /// <summary>
        /// Runs the SQL through SACommand and answers with its result sets and row count, or with
        /// the engine's error.
        /// </summary>
        private void Execute(string sql, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            var tokens = new MemoryStream();
            var done = rpc ? DONEINPROC : DONE;
            try
            {
                using (var command = _connection.CreateCommand())
                {
                    command.CommandText = sql;
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(new SAParameter(parameter.Key, parameter.Value));
                    }
                    using (var reader = command.ExecuteReader())
                    {
                        // Each result set ends with a DONE that says whether more follow.
                        long? rowCount = null;
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                if (rowCount.HasValue)
                                {
                                    Done(tokens, done, DONE_COUNT | DONE_MORE, rowCount.Value, true);
                                }
                                rowCount = WriteResultSet(tokens, reader);
                            }
                        }
                        while (reader.NextResult());
                        Done(tokens, done, (ushort)(DONE_COUNT | (rpc ? DONE_MORE : 0)), rowCount ?? Math.Max(reader.RecordsAffected, 0), rowCount.HasValue);
                    }
                }
            }
            catch (DbException e)
            {
                tokens = new MemoryStream();
                Error(tokens, e.Message);
                if (!rpc)
                {
                    Done(tokens, DONE, DONE_ERROR, 0);
                }
            }
            if (rpc)
            {
                // The RETURNSTATUS token always carries 0, even after an engine error.
                tokens.WriteByte(0x79);
                tokens.Write(new byte[4], 0, 4);
                Done(tokens, DONEPROC, 0, 0);
            }
            Send(tokens);
        }

        /// <summary>
        /// COLMETADATA and one ROW a row. Types follow the values: int and bigint, bit, float,
        /// datetime, decimal with the column's largest scale, nvarchar(max) and varbinary(max).
        /// </summary>
        private static long WriteResultSet(MemoryStream tokens, DbDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var w = new BinaryWriter(tokens, Encoding.Unicode);
            var types = new Type[reader.FieldCount];
            var scales = new byte[reader.FieldCount];
            w.Write((byte)0x81);
            w.Write((ushort)reader.FieldCount);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                types[i] = reader.GetFieldType(i);
                w.Write(0u);
                w.Write((ushort)0x0001);
                if (types[i] == typeof(int) || types[i] == typeof(long) || types[i] == typeof(short) || types[i] == typeof(byte))
                {
                    types[i] = types[i] == typeof(long) ? typeof(long) : typeof(int);
                    w.Write(INTN);
                    w.Write((byte)(types[i] == typeof(long) ? 8 : 4));
                }
                else if (types[i] == typeof(bool))
                {
                    w.Write(BITN);
                    w.Write((byte)1);
                }
                else if (types[i] == typeof(double) || types[i] == typeof(float))
                {
                    types[i] = typeof(double);
                    w.Write(FLTN);
                    w.Write((byte)8);
                }
                else if (types[i] == typeof(DateTime))
                {
                    w.Write(DATETIMEN);
                    w.Write((byte)8);
                }
                else if (types[i] == typeof(decimal))
                {
                    // Decimal columns are declared with precision 38 and the largest scale found
                    // among the column's values, not with a declared precision and scale as SQL
                    // Server sends; an empty column gets scale 0.
                    scales[i] = rows.Select(x => x[i]).OfType<decimal>().Select(x => (byte)((decimal.GetBits(x)[3] >> 16) & 0xFF)).DefaultIfEmpty().Max();
                    w.Write(DECIMALN);
                    w.Write(new byte[] { 17, 38, scales[i] });
                }
                else if (types[i] == typeof(byte[]))
                {
                    w.Write(BIGVARBINARY);
                    w.Write((ushort)0xFFFF);
                }
                else
                {
                    // Every other field type is sent as nvarchar(max), its values turned to text
                    // by Convert.ToString.
                    types[i] = typeof(string);
                    w.Write(NVARCHAR);
                    w.Write((ushort)0xFFFF);
                    w.Write(Collation);
                }
                BVarChar(w, reader.GetName(i));
            }
            foreach (var row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    WriteValue(w, types[i], scales[i], row[i]);
                }
            }
            w.Flush();
            return rows.Count;
        }

        private static void WriteValue(BinaryWriter w, Type type, byte scale, object value)
        {
            var isNull = value == null || value == DBNull.Value;
            if (type == typeof(string) || type == typeof(byte[]))
            {
                if (isNull)
                {
                    w.Write(ulong.MaxValue);
                    return;
                }
                var data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value));
                w.Write((ulong)data.Length);
                if (data.Length > 0)
                {
                    w.Write((uint)data.Length);
                    w.Write(data);
                }
                w.Write(0u);
                return;
            }
            if (isNull)
            {
                w.Write((byte)0);
            }
            else if (type == typeof(int))
            {
                w.Write((byte)4);
                w.Write(Convert.ToInt32(value));
            }
            else if (type == typeof(long))
            {
                w.Write((byte)8);
                w.Write(Convert.ToInt64(value));
            }
            else if (type == typeof(bool))
            {
                w.Write((byte)1);
                w.Write((byte)(Convert.ToBoolean(value) ? 1 : 0));
            }
            else if (type == typeof(double))
            {
                w.Write((byte)8);
                w.Write(Convert.ToDouble(value));
            }
            else if (type == typeof(DateTime))
            {
                var time = (DateTime)value;
                var days = (time.Date - SqlEpoch).Days;
                var ticks = (uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3);
                if (ticks >= 25920000)
                {
                    days++;
                    ticks = 0;
                }
                w.Write((byte)8);
                w.Write(days);
                w.Write(ticks);
            }
            else
            {
                var number = (decimal)value;
                var whole = decimal.Truncate(Math.Abs(number) * (decimal)Math.Pow(10, scale));
                var bits = decimal.GetBits(whole);
                w.Write((byte)17);
                w.Write((byte)(number < 0 ? 0 : 1));
                w.Write(bits[0]);
                w.Write(bits[1]);
                w.Write(bits[2]);
                w.Write(0);
            }
        }

        /// <summary>
        /// Answers a request that cannot run with an error and a final DONE (or DONEPROC).
        /// </summary>
        private void SendError(string message, byte doneToken)
        {
            var tokens = new MemoryStream();
            Error(tokens, message);
            Done(tokens, doneToken, DONE_ERROR, 0);
            Send(tokens);
        }

        /// <summary>
        /// A row count of a result set is sent as SELECT's (0xC1), others as INSERT's (0xC3),
        /// which SqlClient counts as rows affected.
        /// </summary>
        private static void Done(MemoryStream tokens, byte token, ushort status, long rowCount, bool resultSet = false)
        {
            var w = new BinaryWriter(tokens);
            w.Write(token);
            w.Write(status);
            w.Write((ushort)(resultSet ? 0xC1 : 0xC3));
            w.Write(rowCount);
            w.Flush();
        }

        private static void Error(MemoryStream tokens, string message)
        {
            var server = Environment.MachineName;
            var w = new BinaryWriter(tokens, Encoding.Unicode);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            // Every error goes out as number 50000, state 1, class 16, whatever the engine
            // reported, unlike SQL Server, which sends the error's own number, state and severity.
            w.Write(50000);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(w, server);
            // No procedure name is given and the line number is always 1.
            w.Write((byte)0);
            w.Write(1);
            w.Flush();
        }

        private static void BVarChar(BinaryWriter w, string value)
        {
            w.Write((byte)value.Length);
            w.Write(Encoding.Unicode.GetBytes(value));
        }
    }
}
