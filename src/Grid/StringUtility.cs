/*
 * Maps a SQL Server type name to the name of the C# type that holds its values, and returns that
 * name as a string such as "decimal" rather than as a Type object.
 */
namespace Grid
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// SQL Server 数据类型名（systypes.name）转为 C# 类型名，不区分大小写；未知类型为 object
        /// </summary>
        public static string ChangeToCSharpType(string type)
        {
            // A null name is treated as empty, and spaces around the name are dropped. So null
            // falls through to object, and " Money " gives "decimal".
            switch ((type ?? "").Trim().ToLower())
            {
                case "int":
                    return "int";
                case "bigint":
                    return "long";
                case "smallint":
                    return "short";
                case "tinyint":
                    return "byte";
                case "bit":
                    return "bool";
                case "decimal":
                case "numeric":
                case "money":
                case "smallmoney":
                    return "decimal";
                // SQL float is an 8-byte number and real a 4-byte one. That is why float gives
                // double here and real gives float.
                case "float":
                    return "double";
                case "real":
                    return "float";
                case "date":
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                    return "DateTime";
                case "datetimeoffset":
                    return "DateTimeOffset";
                case "time":
                    return "TimeSpan";
                case "char":
                case "varchar":
                case "nchar":
                case "nvarchar":
                case "text":
                case "ntext":
                case "xml":
                case "sysname":
                    return "string";
                case "uniqueidentifier":
                    return "Guid";
                case "binary":
                case "varbinary":
                case "image":
                // timestamp is SQL Server's binary row version, so it shares byte[] with the
                // binary types.
                case "timestamp":
                    return "byte[]";
                default:
                    return "object";
            }
        }
    }
}
