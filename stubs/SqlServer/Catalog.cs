// Part of the SQL Server stand-in (not SQL Server): reads catalog.txt, the logins, databases, tables
// and columns that the stand-in serves. The file's own header says how it is written.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SqlServerStandIn
{
    internal class Column
    {
        public string Name, Type, Comment, Default;
        public int Length, Scale;
        public bool PrimaryKey, Nullable;
    }

    /// <summary>
    /// Tables hang straight off a database here, with no schema level between them, unlike SQL
    /// Server, where every table sits in a schema.
    /// </summary>
    internal class Table
    {
        public string Name, Comment;
        public List<Column> Columns = new List<Column>();
    }

    internal class Database
    {
        public string Name;
        public List<Table> Tables = new List<Table>();
    }

    internal class Catalog
    {
        /// <summary>
        /// Login name to password; login names compare without case, passwords with it.
        /// </summary>
        public Dictionary<string, string> Logins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public List<Database> Databases = new List<Database>();

        public static Catalog Load(string path)
        {
            var catalog = new Catalog();
            Database database = null;
            Table table = null;
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim() == "" || lines[i].TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] f = lines[i].Split('|').Select(s => s.Trim()).Concat(Enumerable.Repeat("", 9)).ToArray();
                try
                {
                    switch (f[0])
                    {
                        case "login":
                            catalog.Logins[f[1]] = f[2];
                            break;
                        case "database":
                            catalog.Databases.Add(database = new Database { Name = f[1] });
                            table = null;
                            break;
                        case "table":
                            database.Tables.Add(table = new Table { Name = f[1], Comment = f[2] });
                            break;
                        case "column":
                            table.Columns.Add(new Column
                            {
                                Name = f[1], Type = f[2], Length = int.Parse(f[3]), Scale = int.Parse(f[4]),
                                PrimaryKey = f[5] == "1", Nullable = f[6] == "1", Comment = f[7], Default = f[8]
                            });
                            break;
                        default:
                            throw new FormatException("unknown entry '" + f[0] + "'");
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is NullReferenceException)
                {
                    throw new FormatException(path + " line " + (i + 1) + ": " + (ex is FormatException ? ex.Message : "a table needs a database above it, a column a table"));
                }
            }
            return catalog;
        }

        public Database Find(string name)
        {
            return Databases.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
