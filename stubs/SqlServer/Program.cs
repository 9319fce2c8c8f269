// SQL Server stand-in (not SQL Server): a small TDS 7.4 server, in plain TCP, that answers the
// program's own System.Data.SqlClient code with data computed from catalog.txt. It answers only what
// the program sends: the login, the database list, GetSchema("Tables") and the column query of
// FormMain.GetTable; anything else gets a TDS error.
// Start: mono SqlServer.exe [port, default 1433; 0 takes a free one] [catalog, default catalog.txt beside it]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SqlServerStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            string catalogPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalog.txt");
            Catalog catalog = Catalog.Load(catalogPath);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + ((IPEndPoint)listener.LocalEndpoint).Port + " with " + catalogPath);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, catalog).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>
    /// One client connection: reads its messages and answers each.
    /// </summary>
    internal class Session
    {
        private const byte NVarChar = 0xE7, IntN = 0x26;

        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly Catalog catalog;
        private int packetSize = 4096;
        private string database = "master";

        public Session(TcpClient client, Catalog catalog)
        {
            this.client = client;
            this.stream = client.GetStream();
            this.catalog = catalog;
        }

        public void Run()
        {
            try
            {
                byte[] message;
                int type;
                while ((type = Receive(out message)) >= 0)
                {
                    if (type == 0x12)
                    {
                        PreLogin();
                    }
                    else if (type == 0x10)
                    {
                        if (!Login(message))
                        {
                            break;
                        }
                    }
                    else if (type == 0x01)
                    {
                        Batch(message);
                    }
                    else if (type == 0x03)
                    {
                        Rpc(message);
                    }
                    else
                    {
                        // Any other message type gets an error, including an attention (cancel)
                        // packet. SQL Server acknowledges an attention with a DONE token instead.
                        var w = new Tokens();
                        w.Error(50000, 16, "The SQL Server stand-in does not support TDS message type " + type + ".");
                        w.Done(0xFD, 0x02, 0, 0);
                        Send(w);
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                client.Close();
            }
        }

        /// <summary>
        /// Reads one whole message, packet by packet; -1 when the client has closed.
        /// </summary>
        private int Receive(out byte[] message)
        {
            var body = new MemoryStream();
            var header = new byte[8];
            int type;
            do
            {
                if (!ReadFully(header))
                {
                    message = null;
                    return -1;
                }
                type = header[0];
                var payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(payload))
                {
                    message = null;
                    return -1;
                }
                body.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            message = body.ToArray();
            return type;
        }

        private bool ReadFully(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the tokens, or the bytes, as a tabular result, split into packets of the client's size.
        /// </summary>
        private void Send(Tokens tokens)
        {
            Send(tokens.ToArray());
        }

        private void Send(byte[] data)
        {
            int chunk = packetSize - 8;
            for (int at = 0, id = 1; at == 0 || at < data.Length; at += chunk, id++)
            {
                int length = Math.Min(chunk, data.Length - at);
                bool last = at + length >= data.Length;
                var packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)(packet.Length >> 8);
                packet[3] = (byte)packet.Length;
                packet[6] = (byte)id;
                Array.Copy(data, at, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
            }
        }

        /// <summary>
        /// The client's pre-login message is never read, so the reply offers no encryption whatever
        /// the client asks. SQL Server answers according to the client's ENCRYPTION option and can
        /// set up TLS.
        /// </summary>
        private void PreLogin()
        {
            // Options VERSION, ENCRYPTION (2: not supported, so all goes in plain TCP) and MARS (off).
            byte[] data =
            {
                0x00, 0, 16, 0, 6,
                0x01, 0, 22, 0, 1,
                0x04, 0, 23, 0, 1,
                0xFF,
                15, 0, 0x07, 0xD0, 0, 0,
                2,
                0
            };
            Send(data);
        }

        private static string LoginField(byte[] m, int at)
        {
            return Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), BitConverter.ToUInt16(m, at + 2) * 2);
        }

        private bool Login(byte[] m)
        {
            packetSize = BitConverter.ToInt32(m, 8);
            string user = LoginField(m, 40);
            var password = new byte[BitConverter.ToUInt16(m, 46) * 2];
            for (int i = 0; i < password.Length; i++)
            {
                int b = m[BitConverter.ToUInt16(m, 44) + i] ^ 0xA5;
                password[i] = (byte)((b << 4 | b >> 4) & 0xFF);
            }
            string wanted = LoginField(m, 68);
            var w = new Tokens();
            string known;
            // Only name-and-password logins listed in the catalog are checked. A Windows
            // integrated login carries no user name or password here, so it fails, whereas SQL
            // Server can accept it.
            if (!catalog.Logins.TryGetValue(user, out known) || known != Encoding.Unicode.GetString(password))
            {
                w.Error(18456, 14, "Login failed for user '" + user + "'.");
            }
            else if (wanted != "" && !wanted.Equals("master", StringComparison.OrdinalIgnoreCase) && catalog.Find(wanted) == null)
            {
                w.Error(4060, 11, "Cannot open database \"" + wanted + "\" requested by the login. The login failed.");
            }
            else
            {
                database = wanted == "" ? "master" : catalog.Find(wanted)?.Name ?? wanted;
                w.EnvChange(1, Tokens.BVarChar(database));
                // SQL collation Latin1_General_CI_AS, which the client uses for its NVARCHAR parameters.
                w.EnvChange(7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 });
                w.Token(0xAD, t =>
                {
                    t.Write((byte)1);
                    t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                    t.Write(Tokens.BVarChar("SQL Server stand-in"));
                    t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
                });
                w.Done(0xFD, 0, 0, 0);
                Send(w);
                return true;
            }
            w.Done(0xFD, 0x02, 0, 0);
            Send(w);
            return false;
        }

        private void Batch(byte[] m)
        {
            int headers = BitConverter.ToInt32(m, 0);
            string text = Encoding.Unicode.GetString(m, headers, m.Length - headers);
            var w = new Tokens();
            // The whole text must equal this one query once whitespace is collapsed. The same
            // query with a WHERE clause or a trailing semicolon is rejected, though SQL Server
            // would run it.
            if (Regex.Replace(text.Trim(), @"\s+", " ").Equals("select name from master..sysdatabases", StringComparison.OrdinalIgnoreCase))
            {
                w.Result(new[] { "name" }, new byte[] { NVarChar }, catalog.Databases.Select(d => new object[] { d.Name }));
                w.Done(0xFD, 0x10, 0xC1, catalog.Databases.Count);
            }
            else
            {
                w.Error(50000, 16, "The SQL Server stand-in does not support this statement: " + text);
                w.Done(0xFD, 0x02, 0, 0);
            }
            Send(w);
        }

        private void Rpc(byte[] m)
        {
            var r = new BinaryReader(new MemoryStream(m), Encoding.Unicode);
            r.BaseStream.Position = r.ReadInt32();
            int nameLength = r.ReadUInt16();
            bool executeSql = nameLength == 0xFFFF ? r.ReadUInt16() == 10 : new string(r.ReadChars(nameLength)).Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            r.ReadUInt16();
            // sp_executesql's values in order: the statement, the declaration, then the named values.
            var values = new List<KeyValuePair<string, string>>();
            while (executeSql && r.BaseStream.Position < m.Length)
            {
                string name = new string(r.ReadChars(r.ReadByte()));
                r.ReadByte();
                if (r.ReadByte() != NVarChar || r.ReadUInt16() == 0xFFFF)
                {
                    executeSql = false;
                    break;
                }
                r.ReadBytes(5);
                int length = r.ReadUInt16();
                values.Add(new KeyValuePair<string, string>(name, length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length))));
            }
            string statement = values.Count > 0 ? values[0].Value ?? "" : "";
            Func<string, string> value = name => values.Skip(2).FirstOrDefault(v => v.Key.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
            var w = new Tokens();
            int count;
            // The statement is recognised by a substring and is never run. Its WHERE and ORDER BY
            // clauses are ignored, and the rows come from the catalog, narrowed by the named
            // values, where SQL Server would execute the text.
            if (executeSql && statement.IndexOf("from INFORMATION_SCHEMA.TABLES", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                count = Tables(w, value("@Catalog"), value("@Owner"), value("@Name"), value("@TableType"));
            }
            else if (executeSql && statement.IndexOf("syscolumns", StringComparison.OrdinalIgnoreCase) >= 0 && values.Skip(2).Any(v => v.Key.Equals("@tablename", StringComparison.OrdinalIgnoreCase)))
            {
                count = Columns(w, value("@tablename"));
            }
            else
            {
                w.Error(50000, 16, "The SQL Server stand-in does not support this call: " + (executeSql ? statement : "only sp_executesql with NVARCHAR values is known"));
                w.Done(0xFE, 0x02, 0xE0, 0);
                Send(w);
                return;
            }
            w.Done(0xFF, 0x11, 0xC1, count);
            w.Token(0x79, null, 0);
            w.Done(0xFE, 0, 0xE0, 0);
            Send(w);
        }

        private static bool Matches(string restriction, string value)
        {
            return restriction == null || restriction.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// GetSchema("Tables"): the connection's database's tables, narrowed by each restriction given.
        /// </summary>
        private int Tables(Tokens w, string catalogName, string owner, string name, string tableType)
        {
            Database db = catalog.Find(database);
            // Every table is reported under schema dbo with type BASE TABLE. SQL Server reports
            // each table's own schema and lists views as VIEW.
            var rows = (db == null ? new List<Table>() : db.Tables)
                .Where(t => Matches(catalogName, db.Name) && Matches(owner, "dbo") && Matches(name, t.Name) && Matches(tableType, "BASE TABLE"))
                .Select(t => new object[] { db.Name, "dbo", t.Name, "BASE TABLE" }).ToList();
            w.Result(new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }, new[] { NVarChar, NVarChar, NVarChar, NVarChar }, rows);
            return rows.Count;
        }

        /// <summary>
        /// FormMain.GetTable's column query: a row per column of the table, in column order.
        /// </summary>
        private int Columns(Tokens w, string tableName)
        {
            Table table = catalog.Find(database)?.Tables.FirstOrDefault(t => t.Name.Equals(tableName, StringComparison.OrdinalIgnoreCase));
            var rows = (table == null ? new List<Column>() : table.Columns).Select((c, i) => new object[]
            {
                c.Type, c.Name, c.Comment, table.Comment == "" ? null : table.Comment, c.Length, c.Scale,
                table.Name, c.PrimaryKey ? 1 : 0, Bytes(c), c.Nullable ? 1 : 0, i + 1, c.Default
            }).ToList();
            w.Result(
                new[] { "数据类型", "字段名", "字段注释", "表注释", "长度", "小数位数", "表名", "是否主键", "占用字节数", "允许空", "字段序号", "默认值" },
                new[] { NVarChar, NVarChar, NVarChar, NVarChar, IntN, IntN, NVarChar, IntN, IntN, IntN, IntN, NVarChar },
                rows);
            return rows.Count;
        }

        /// <summary>
        /// The column's storage size in bytes, as syscolumns.length gives it.
        /// </summary>
        private static int Bytes(Column c)
        {
            switch (c.Type.ToLower())
            {
                case "bigint": case "datetime": case "float": case "money": return 8;
                case "int": case "real": case "smalldatetime": return 4;
                case "smallint": return 2;
                case "tinyint": case "bit": return 1;
                case "uniqueidentifier": return 16;
                case "decimal": case "numeric": return c.Length <= 9 ? 5 : c.Length <= 19 ? 9 : c.Length <= 28 ? 13 : 17;
                case "nchar": case "nvarchar": return c.Length < 0 ? -1 : c.Length * 2;
                default: return c.Length;
            }
        }
    }

    /// <summary>
    /// The tokens of one answer, little-endian as TDS writes them.
    /// </summary>
    internal class Tokens
    {
        private readonly MemoryStream buffer = new MemoryStream();
        private readonly BinaryWriter w;

        public Tokens()
        {
            w = new BinaryWriter(buffer);
        }

        public byte[] ToArray()
        {
            return buffer.ToArray();
        }

        public static byte[] BVarChar(string s)
        {
            return new[] { (byte)s.Length }.Concat(Encoding.Unicode.GetBytes(s)).ToArray();
        }

        /// <summary>
        /// A token whose body, written by body, follows a 2-byte length; without body, value's 4 bytes.
        /// </summary>
        public void Token(byte token, Action<BinaryWriter> body, int value = 0)
        {
            w.Write(token);
            if (body == null)
            {
                w.Write(value);
                return;
            }
            var part = new MemoryStream();
            body(new BinaryWriter(part));
            w.Write((ushort)part.Length);
            part.WriteTo(buffer);
        }

        public void EnvChange(byte type, byte[] value)
        {
            Token(0xE3, t =>
            {
                t.Write(type);
                t.Write(value);
                t.Write((byte)0);
            });
        }

        public void Error(int number, byte severity, string message)
        {
            Token(0xAA, t =>
            {
                t.Write(number);
                t.Write((byte)1);
                t.Write(severity);
                t.Write((ushort)message.Length);
                t.Write(Encoding.Unicode.GetBytes(message));
                t.Write(BVarChar("SQLSTANDIN"));
                t.Write((byte)0);
                t.Write(1);
            });
        }

        public void Done(byte token, ushort status, ushort command, long count)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(count);
        }

        /// <summary>
        /// COLMETADATA and a ROW a row; NVARCHAR values are strings, INTN values ints, null either.
        /// </summary>
        public void Result(string[] names, byte[] types, IEnumerable<object[]> rows)
        {
            w.Write((byte)0x81);
            w.Write((ushort)names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                w.Write(0);
                w.Write((ushort)0x0001);
                w.Write(types[i]);
                if (types[i] == 0xE7)
                {
                    // Every NVARCHAR column is declared as 8000 bytes with one fixed collation,
                    // whatever its data. SQL Server describes each result column with its own
                    // length and collation.
                    w.Write((ushort)8000);
                    w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                else
                {
                    w.Write((byte)4);
                }
                w.Write(BVarChar(names[i]));
            }
            foreach (object[] row in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    if (types[i] == 0xE7)
                    {
                        byte[] text = row[i] == null ? null : Encoding.Unicode.GetBytes((string)row[i]);
                        w.Write((ushort)(text == null ? 0xFFFF : text.Length));
                        w.Write(text ?? new byte[0]);
                    }
                    else if (row[i] == null)
                    {
                        w.Write((byte)0);
                    }
                    else
                    {
                        w.Write((byte)4);
                        w.Write((int)row[i]);
                    }
                }
            }
        }
    }
}
