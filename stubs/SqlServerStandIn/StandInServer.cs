// SQL Server stand-in (not SQL Server): a small TDS 7.4 server on 127.0.0.1 for System.Data.SqlClient, with an
// in-memory SQLite database behind it. It answers PRELOGIN, LOGIN7, SQL batches and sp_executesql RPCs, turns
// the few T-SQL forms that the library sends into SQLite (Translate) and sends back SQLite's own rows, counts
// and errors. Only the token and value types that the library uses are handled.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public sealed class StandInServer : IDisposable
    {
        // Chinese_PRC_CI_AS: code page 936 for VarChar values.
        static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        static readonly Encoding Ansi;
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);
        /// <summary>
        /// Every client connection shares this one in-memory SQLite database, so all logins see the
        /// same rows and nothing outlives the process, unlike SQL Server's separate sessions over
        /// stored databases.
        /// </summary>
        readonly SqliteConnection db;
        readonly object gate = new object();
        TcpListener listener;

        static StandInServer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Ansi = Encoding.GetEncoding(936);
        }

        /// <summary>Makes an empty in-memory database from the T-SQL schema.</summary>
        public StandInServer(string schemaSql)
        {
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            foreach (string statement in SplitStatements(Translate(schemaSql)))
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = statement;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>Listens on 127.0.0.1 (port 0: a free one).</summary>
        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (listener != null) listener.Stop();
            lock (gate) db.Dispose();
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        byte[] reply;
                        try
                        {
                            switch (type)
                            {
                                case 0x12: reply = PreLoginReply(); break;
                                // The LOGIN7 body is not read, so any user name, password and
                                // database are accepted, whereas SQL Server checks them and can
                                // refuse the login.
                                case 0x10: reply = LoginReply(); break;
                                case 0x01: reply = Batch(message); break;
                                case 0x03: reply = Rpc(message); break;
                                // An attention is answered with a DONE carrying the attention bit
                                // and cancels nothing, since each request finishes before the next
                                // message is read; SQL Server stops the running request.
                                case 0x06: reply = Done(0x20, 0, 0); break;
                                // Transaction manager requests, type 0x0E, which
                                // SqlConnection.BeginTransaction sends, end here with an error,
                                // whereas SQL Server begins, commits or rolls back a transaction.
                                default: reply = Error(50000, "unsupported TDS message type " + type); break;
                            }
                        }
                        catch (Exception e) when (!(e is IOException))
                        {
                            reply = Error(50000, e.Message);
                        }
                        Send(stream, reply);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        // ---- packets ----

        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(stream, body, body.Length)) return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        static void Send(Stream stream, byte[] data)
        {
            const int size = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int n = Math.Min(size, data.Length - offset);
                bool last = offset + n >= data.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(data, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < data.Length);
            stream.Flush();
        }

        // ---- login ----

        static byte[] PreLoginReply()
        {
            // VERSION at 11 (6 bytes), ENCRYPTION at 17 (1 byte): 0x02, encryption not supported.
            return new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
                                0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 };
        }

        static byte[] LoginReply()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            string progName = "SqlServerStandIn";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + progName.Length * 2 + 4));
            w.Write((byte)0x01);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(w, progName);
            w.Write(new byte[] { 15, 0, 0, 0 });
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + Collation.Length + 1));
            w.Write((byte)7);
            w.Write((byte)Collation.Length);
            w.Write(Collation);
            w.Write((byte)0);
            w.Write(Done(0, 0, 0));
            return ms.ToArray();
        }

        // ---- requests ----

        byte[] Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0);
            return Execute(Encoding.Unicode.GetString(message, headers, message.Length - headers), new List<SqliteParameter>());
        }

        byte[] Rpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            r.ReadBytes(r.ReadInt32() - 4);
            ushort nameLength = r.ReadUInt16();
            // Only an RPC by procedure ID 10, sp_executesql, runs; a call by name gets error 2812,
            // while SQL Server runs any stored procedure.
            if (nameLength != 0xFFFF || r.ReadUInt16() != 10)
                return Error(2812, "only sp_executesql is supported");
            r.ReadUInt16();
            string statement = null, declarations = null;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                byte status = r.ReadByte();
                if ((status & 0x02) != 0)
                    return Error(8178, "The parameterized query '(" + declarations + ")' expects the parameter '" + name + "', which was not supplied.");
                object value = ReadValue(r);
                if (statement == null) statement = (string)value;
                else if (declarations == null) declarations = value as string ?? "";
                else parameters.Add(new SqliteParameter(name, value));
            }
            return Execute(statement, parameters);
        }

        static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            if (type == 0x26 || type == 0x6D || type == 0x68 || type == 0x6F)
            {
                // INTN, FLTN, BITN, DATETIMN: max length, then length (0: NULL) and the value
                r.ReadByte();
                int length = r.ReadByte();
                if (length == 0) return DBNull.Value;
                switch (type)
                {
                    case 0x26:
                        if (length == 1) return (long)r.ReadByte();
                        if (length == 2) return (long)r.ReadInt16();
                        if (length == 4) return (long)r.ReadInt32();
                        return r.ReadInt64();
                    case 0x6D:
                        return length == 4 ? (double)r.ReadSingle() : r.ReadDouble();
                    case 0x68:
                        return r.ReadByte() != 0 ? 1L : 0L;
                    default:
                        DateTime dt = BaseDate.AddDays(r.ReadInt32());
                        return FormatDate(dt.AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)));
                }
            }
            switch (type)
            {
                case 0xE7: // NVARCHAR
                case 0xA7: // BIGVARCHAR
                    {
                        Encoding encoding = type == 0xE7 ? Encoding.Unicode : Ansi;
                        ushort maxLength = r.ReadUInt16();
                        r.ReadBytes(5);
                        if (maxLength != 0xFFFF)
                        {
                            ushort length = r.ReadUInt16();
                            return length == 0xFFFF ? (object)DBNull.Value : encoding.GetString(r.ReadBytes(length));
                        }
                        ulong total = r.ReadUInt64();
                        if (total == ulong.MaxValue) return DBNull.Value;
                        MemoryStream data = new MemoryStream();
                        for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
                            data.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
                        return encoding.GetString(data.ToArray());
                    }
                case 0x63: // NTEXT
                    {
                        r.ReadInt32();
                        r.ReadBytes(5);
                        int length = r.ReadInt32();
                        return length < 0 ? (object)DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
                    }
                default:
                    // Parameters of other types, such as decimal, datetime2 or varbinary, throw
                    // here and come back as error 50000, while SQL Server accepts them.
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
            }
        }

        // ---- execution ----

        byte[] Execute(string tsql, List<SqliteParameter> parameters)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // Requests from all connections run one at a time on the shared database, whereas SQL
            // Server runs sessions concurrently.
            lock (gate)
            {
                try
                {
                    foreach (string statement in SplitStatements(Translate(tsql)))
                    {
                        using (SqliteCommand cmd = db.CreateCommand())
                        {
                            cmd.CommandText = statement;
                            foreach (SqliteParameter p in parameters)
                                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
                            using (SqliteDataReader reader = cmd.ExecuteReader())
                            {
                                if (reader.FieldCount > 0)
                                    w.Write(Done(0x11, 0xC1, WriteResultSet(w, reader)));
                                else if (reader.RecordsAffected >= 0)
                                    w.Write(Done(0x11, 0xC3, reader.RecordsAffected));
                                else
                                    w.Write(Done(0x01, 0xC3, 0));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors carry SQLite's message with number 50000 instead of SQL Server's own
                    // numbers and texts, and the rest of the batch is skipped.
                    w.Write(Error(50000, e.Message));
                    return ms.ToArray();
                }
            }
            if (ms.Length == 0) return Done(0, 0, 0);
            byte[] result = ms.ToArray();
            result[result.Length - 12] &= 0xFE; // the last DONE has no 'more' bit
            return result;
        }

        /// <summary>COLMETADATA and the ROWs of one result set; returns the row count.</summary>
        static int WriteResultSet(BinaryWriter w, SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            string[] declared = new string[count];
            for (int i = 0; i < count; i++)
            {
                try { declared[i] = reader.GetDataTypeName(i); }
                catch (InvalidOperationException) { declared[i] = ""; }
            }
            List<object[]> rows = new List<object[]>();
            while (reader.Read())
            {
                object[] row = new object[count];
                reader.GetValues(row);
                rows.Add(row);
            }
            byte[] types = new byte[count];
            for (int i = 0; i < count; i++) types[i] = ColumnType(declared[i], rows, i);

            MemoryStream ms = new MemoryStream();
            BinaryWriter tokens = new BinaryWriter(ms);
            tokens.Write((byte)0x81);
            tokens.Write((ushort)count);
            for (int i = 0; i < count; i++)
            {
                tokens.Write(0u);
                tokens.Write((ushort)0x0001);
                WriteTypeInfo(tokens, types[i]);
                string name = reader.GetName(i);
                WriteBVarChar(tokens, name.Length > 128 ? name.Substring(0, 128) : name);
            }
            foreach (object[] row in rows)
            {
                tokens.Write((byte)0xD1);
                for (int i = 0; i < count; i++) WriteValue(tokens, types[i], row[i]);
            }
            w.Write(ms.ToArray());
            return rows.Count;
        }

        // TDS type codes used for columns; 0x38 stands for INTN 8 (bigint) here.
        const byte IntN4 = 0x26, IntN8 = 0x38, FltN = 0x6D, BitN = 0x68, DateTimN = 0x6F, NVarChar = 0xE7;

        static byte ColumnType(string declared, List<object[]> rows, int column)
        {
            string d = declared ?? "";
            if (d != "INTEGER" && d != "REAL" && d != "TEXT" && d != "BLOB" && d != "")
            {
                d = d.ToLowerInvariant();
                if (d.Contains("bigint")) return IntN8;
                if (d.Contains("int")) return IntN4;
                // Decimal and numeric columns are sent as float, so the client reads a double
                // where SQL Server would give a decimal.
                if (d.Contains("float") || d.Contains("real") || d.Contains("decimal") || d.Contains("numeric")) return FltN;
                if (d.Contains("bit")) return BitN;
                if (d.Contains("date")) return DateTimN;
                // Every character column is sent as nvarchar(max), losing the declared varchar
                // type and length that SQL Server reports.
                if (d.Contains("char") || d.Contains("text")) return NVarChar;
            }
            // no declared type: by the values
            byte type = 0;
            foreach (object[] row in rows)
            {
                object v = row[column];
                if (v is DBNull) continue;
                // Columns with no declared type, such as count(*) or max(...), are typed from
                // their rows. A long within int range gives int, a larger one bigint, any double
                // float and any other value nvarchar, and only NULLs or no rows give nvarchar. SQL
                // Server types them from the expression instead.
                byte t = v is long ? ((long)v >= int.MinValue && (long)v <= int.MaxValue ? IntN4 : IntN8) : v is double ? FltN : NVarChar;
                if (type == 0 || t == NVarChar || (t == FltN && type != NVarChar) || (t == IntN8 && type == IntN4)) type = t;
            }
            return type == 0 ? NVarChar : type;
        }

        static void WriteTypeInfo(BinaryWriter w, byte type)
        {
            switch (type)
            {
                case IntN4: w.Write(IntN4); w.Write((byte)4); break;
                case IntN8: w.Write(IntN4); w.Write((byte)8); break;
                case FltN: w.Write(FltN); w.Write((byte)8); break;
                case BitN: w.Write(BitN); w.Write((byte)1); break;
                case DateTimN: w.Write(DateTimN); w.Write((byte)8); break;
                default: w.Write(NVarChar); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
        }

        static void WriteValue(BinaryWriter w, byte type, object v)
        {
            bool isNull = v is DBNull;
            switch (type)
            {
                case IntN4:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)4); w.Write(Convert.ToInt32(v, CultureInfo.InvariantCulture)); }
                    break;
                case IntN8:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToInt64(v, CultureInfo.InvariantCulture)); }
                    break;
                case FltN:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)8); w.Write(Convert.ToDouble(v, CultureInfo.InvariantCulture)); }
                    break;
                case BitN:
                    if (isNull) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)(Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0 ? 1 : 0)); }
                    break;
                case DateTimN:
                    if (isNull) { w.Write((byte)0); break; }
                    DateTime dt = DateTime.Parse(Convert.ToString(v, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                    w.Write((byte)8);
                    w.Write((dt.Date - BaseDate).Days);
                    w.Write((uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                default: // nvarchar(max): PLP, one chunk
                    if (isNull) { w.Write(ulong.MaxValue); break; }
                    byte[] bytes = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                    w.Write((ulong)bytes.Length);
                    if (bytes.Length > 0) { w.Write((uint)bytes.Length); w.Write(bytes); }
                    w.Write(0u);
                    break;
            }
        }

        static string FormatDate(DateTime dt)
        {
            return dt.ToString(dt.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        // ---- tokens ----

        static byte[] Done(ushort status, ushort command, long count)
        {
            byte[] done = new byte[13];
            done[0] = 0xFD;
            BitConverter.GetBytes(status).CopyTo(done, 1);
            BitConverter.GetBytes(command).CopyTo(done, 3);
            BitConverter.GetBytes(count).CopyTo(done, 5);
            return done;
        }

        static byte[] Error(int number, string text)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + 1 + 4));
            w.Write(number);
            w.Write((byte)1);
            w.Write((byte)16);
            w.Write((ushort)text.Length);
            w.Write(Encoding.Unicode.GetBytes(text));
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write(1);
            w.Write(Done(0x02, 0, 0));
            return ms.ToArray();
        }

        static void WriteBVarChar(BinaryWriter w, string s)
        {
            w.Write((byte)s.Length);
            w.Write(Encoding.Unicode.GetBytes(s));
        }

        // ---- T-SQL to SQLite ----

        /// <summary>
        /// Turns the T-SQL forms that the library sends into SQLite: select top N, @@IDENTITY, getdate(),
        /// select-list items 'name = expr', and int identity(1,1) primary key.
        /// </summary>
        static string Translate(string sql)
        {
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                int next = SkipQuoted(sql, i);
                if (next > i) { sb.Append(sql, i, next - i); i = next; continue; }
                int end = i;
                while (end < sql.Length && SkipQuoted(sql, end) == end) end++;
                string part = sql.Substring(i, end - i);
                part = Regex.Replace(part, @"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)\s+primary\s+key", "integer primary key autoincrement", RegexOptions.IgnoreCase);
                // last_insert_rowid() follows the shared SQLite connection, so it gives the last
                // insert by any client, while @@IDENTITY in SQL Server is per session.
                part = Regex.Replace(part, @"@@identity\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
                // getdate() becomes local time text in whole seconds, while SQL Server's getdate()
                // returns a datetime with fractions of a second.
                part = Regex.Replace(part, @"\bgetdate\s*\(\s*\)", "datetime('now','localtime')", RegexOptions.IgnoreCase);
                sb.Append(part);
                i = end;
            }
            string result = sb.ToString();
            List<int> selects = FindWords(result, "select");
            for (int k = selects.Count - 1; k >= 0; k--) result = RewriteSelect(result, selects[k]);
            return result;
        }

        static readonly Regex Top = new Regex(@"\G\s+(distinct\s+)?top\s+(\d+)\b", RegexOptions.IgnoreCase);
        static readonly Regex Assignment = new Regex(@"^(\s*)(\[[^\]]+\]|[\p{L}_][\p{L}\p{N}_]*)\s*=(?!=)(.*)$", RegexOptions.Singleline);

        static string RewriteSelect(string sql, int at)
        {
            int start = at + "select".Length;
            string limit = null;
            Match top = Top.Match(sql, start);
            if (top.Success)
            {
                limit = top.Groups[2].Value;
                string keep = " " + top.Groups[1].Value;
                sql = sql.Substring(0, start) + keep + sql.Substring(top.Index + top.Length);
                start += keep.Length;
            }
            // the select list ends at 'from', ')', ';' or the end, at its own depth
            List<int> commas = new List<int>();
            int end = Scan(sql, start, commas, true);
            List<string> items = new List<string>();
            int from = start;
            foreach (int comma in commas) { items.Add(sql.Substring(from, comma - from)); from = comma + 1; }
            items.Add(sql.Substring(from, end - from));
            for (int k = 0; k < items.Count; k++)
            {
                Match m = Assignment.Match(items[k]);
                if (m.Success) items[k] = m.Groups[1].Value + m.Groups[3].Value.Trim() + " as " + m.Groups[2].Value + " ";
            }
            sql = sql.Substring(0, start) + string.Join(",", items) + sql.Substring(end);
            if (limit != null)
            {
                int stop = Scan(sql, start, null, false);
                sql = sql.Substring(0, stop) + " limit " + limit + sql.Substring(stop);
            }
            return sql;
        }

        /// <summary>From i, the first ')' or ';' at depth 0 (and 'from' when stopAtFrom), or the end.</summary>
        static int Scan(string sql, int i, List<int> commas, bool stopAtFrom)
        {
            int depth = 0;
            while (i < sql.Length)
            {
                int next = SkipQuoted(sql, i);
                if (next > i) { i = next; continue; }
                char c = sql[i];
                if (c == '(') depth++;
                else if (c == ')') { if (depth == 0) return i; depth--; }
                else if (depth == 0 && c == ';') return i;
                else if (depth == 0 && c == ',' && commas != null) commas.Add(i);
                else if (depth == 0 && stopAtFrom && IsWordAt(sql, i, "from")) return i;
                i++;
            }
            return i;
        }

        static List<int> FindWords(string sql, string word)
        {
            List<int> found = new List<int>();
            int i = 0;
            while (i < sql.Length)
            {
                int next = SkipQuoted(sql, i);
                if (next > i) { i = next; continue; }
                if (IsWordAt(sql, i, word)) found.Add(i);
                i++;
            }
            return found;
        }

        static bool IsWordAt(string sql, int i, string word)
        {
            return string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !IsNameChar(sql[i - 1]))
                && (i + word.Length >= sql.Length || !IsNameChar(sql[i + word.Length]));
        }

        static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@';
        }

        /// <summary>Past a 'string', [name] or -- comment that starts at i; i itself otherwise.</summary>
        static int SkipQuoted(string sql, int i)
        {
            char c = sql[i];
            if (c == '\'' || c == '[')
            {
                char close = c == '[' ? ']' : '\'';
                int j = i + 1;
                while (j < sql.Length)
                {
                    if (sql[j] == close)
                    {
                        if (j + 1 < sql.Length && sql[j + 1] == close) { j += 2; continue; }
                        return j + 1;
                    }
                    j++;
                }
                return sql.Length;
            }
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                int j = sql.IndexOf('\n', i);
                return j < 0 ? sql.Length : j + 1;
            }
            return i;
        }

        /// <summary>Statements split at ';' outside strings and names; blank ones dropped.</summary>
        static List<string> SplitStatements(string sql)
        {
            List<string> statements = new List<string>();
            int start = 0, i = 0;
            while (i <= sql.Length)
            {
                if (i < sql.Length)
                {
                    int next = SkipQuoted(sql, i);
                    if (next > i) { i = next; continue; }
                }
                if (i == sql.Length || sql[i] == ';')
                {
                    string statement = sql.Substring(start, i - start);
                    if (Regex.Replace(statement, @"--[^\n]*", "").Trim() != "") statements.Add(statement);
                    start = i + 1;
                }
                i++;
            }
            return statements;
        }
    }
}
