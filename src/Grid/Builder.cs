/*
 * Generates source text from a DataTable whose rows describe a table's columns: a C# model class
 * with one auto-property per row, plus three T-SQL stored procedures for batch delete,
 * insert-or-update and paged select. Each row is read by position in ItemArray: item 0 is the data
 * type, 1 the column name, 2 the column description, 3 the table description, 4 the maximum length
 * and 5 the scale. The methods share only the indentation strings and the ToUpper helper, and hold
 * no state, so they can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace Grid
{
    /// <summary>
    /// 源码生成
    /// </summary>
    public class Builder
    {
        /// <summary>
        /// Indentation units for generated lines: one level for class members and procedure bodies,
        /// two for properties inside the generated class.
        /// </summary>
        static string indent = "    ";
        static string doubleIndent = "        ";

        /// <summary>
        /// Capitalizes only the first character and leaves the rest unchanged, so "userInfo"
        /// becomes "UserInfo"; null or empty input gives "".
        /// </summary>
        static string ToUpper(string s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                return s.Substring(0, 1).ToUpper() + s.Substring(1);
            }
            return "";
        }

        #region 模型
        /// <summary>
        /// 模型C#代码
        /// </summary>
        public static string BuilderSource(DataTable table, string className, string nameSpace, bool notes = true)
        {
            className = className.Trim();

            StringBuilder str = new StringBuilder();

            // The namespace wrapper is emitted only for a non-empty name, and the closing brace
            // further down uses the same test, so the two checks must change together.
            if (nameSpace != "")
            {
                str.AppendLine("using System;");
                str.AppendLine("");
                str.AppendLine("namespace " + nameSpace);
                str.AppendLine("{");
            }
            if (notes)
            {
                // 描述认为是表的描述
                var summary = "";
                if (table.Rows.Count > 0)
                {
                    // Only the first row's fourth item is read as the class summary; the same
                    // table description on later rows is ignored.
                    summary = table.Rows[0].ItemArray[3].ToString();
                }
                str.AppendLine(indent + "/// <summary>");
                str.AppendLine(indent + "/// " + summary);
                str.AppendLine(indent + "/// </summary>");
            }
            str.AppendLine(indent + @"public class " + ToUpper(className));
            str.AppendLine(indent + "{");

            // An empty table still yields a valid class, holding only a placeholder comment.
            if (table.Rows.Count == 0)
            {
                str.AppendLine(doubleIndent + "// 该表没有字段");
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (notes)
                {
                    var summary = "";
                    if (table.Rows.Count > 0)
                    {
                        // The third column of each row holds the column description; the guard
                        // above is always true inside the loop.
                        summary = table.Rows[i].ItemArray[2].ToString();
                    }
                    str.AppendLine(doubleIndent + "/// <summary>");
                    str.AppendLine(doubleIndent + "/// " + summary);
                    str.AppendLine(doubleIndent + "/// </summary>");
                }
                var r = table.Rows[i].ItemArray;
                str.Append(doubleIndent);
                // j runs from -1 to Length-2: -1 writes "public", 0 writes the mapped type, 1
                // writes the name, and higher indexes are skipped, so a row ("int","Id",...)
                // becomes "public <mapped int> Id { get; set; }"; rows need at least three items
                // for the name to be reached.
                for (int j = -1; j <= r.Length - 2; j++)
                {
                    // 显示
                    if (j == -1)
                    {
                        str.Append("public");
                        str.Append(" ");
                        continue;
                    }
                    // 数据类型
                    if (j == 0)
                    {
                        // The database type name in item 0 is turned into a C# type name by
                        // StringUtility.ChangeToCSharpType.
                        str.Append(StringUtility.ChangeToCSharpType(r[j].ToString()));
                        str.Append(" ");
                        continue;
                    }
                    // 只取前2个参数（名称、数据类型）
                    if (j > 1)
                    {
                        continue;
                    }
                    str.Append(r[j].ToString());
                    str.Append(" ");

                }
                str.Append(@"{ get; set; }");
                str.AppendLine();
            }

            str.AppendLine(indent + "}");

            if (nameSpace != "")
            {
                str.AppendLine("}");
            }

            // The generated text is also printed to the console before it is returned.
            Console.WriteLine(str);

            return str.ToString();
        }

        public static string BuilderDelete(DataTable table, string tname, bool notes = true)
        {
            tname = tname.Trim();

            StringBuilder str = new StringBuilder();
            str.AppendLine("-- 批量删除，多选删除用英文逗号分隔ID");
            str.AppendLine("create procedure " + ToUpper(tname) + "Delete");
            str.AppendLine("@id varchar(max),");
            str.AppendLine("@msg varchar(max) = null out");
            str.AppendLine("as");
            str.AppendLine("begin");
            // 权限判断
            str.AppendLine(indent + "if (1=1) begin");
            str.AppendLine(indent + "set @msg = '没有该权限' ");
            str.AppendLine(indent + "return -1");
            str.AppendLine(indent + "end");
            // The delete statement targets the trimmed table name as given, while the procedure
            // name uses the capitalized form.
            str.AppendLine(indent + @"delete from " + tname);
            // Wraps the id list in commas and matches ",id," fragments, so "3,12" deletes ids 3 and
            // 12 and not 2.
            str.AppendLine(indent + "where ',' + @id + ',' like '%,' + cast(id as varchar(30)) + ',%'");
            str.AppendLine(indent + "set @msg = '批量删除成功'");
            str.AppendLine(indent + "print @msg");
            str.AppendLine("end");
            return str.ToString();
        }

        public static string BuilderUpdate(DataTable table, string tname, bool notes = true)
        {
            tname = tname.Trim();

            StringBuilder str = new StringBuilder();
            str.AppendLine(@"-- 新增或修改");
            str.AppendLine(@"create procedure " + ToUpper(tname) + "Update");
            for (int i = 0; i < table.Rows.Count; i++)
            {
                var row = table.Rows[i].ItemArray;
                var name = row[1].ToString();

                var physicalType = row[0].ToString();
                // 如果该数据类型数字后加a，必须加参数长度
                var maxlenght = row[4].ToString();
                var scale = row[5].ToString();
                // Only varchar and decimal get a size suffix: a decimal row with length 18 and
                // scale 2 becomes decimal(18,2), and a varchar with length 50 becomes varchar(50);
                // other types are kept as given.
                if (physicalType.ToLower() == "varchar")
                {
                    physicalType = physicalType + "(" + maxlenght + ")";
                }
                else if (physicalType.ToLower() == "decimal")
                {
                    physicalType = physicalType + "(" + maxlenght + "," + scale + ")";
                }
                // Every parameter defaults to null so callers can pass only the columns they set;
                // the trailing comma is valid because @msg always follows.
                str.AppendLine(@"@" + name + " " + physicalType + @" = null,");
            }
            str.AppendLine(@"@msg varchar(max) = null out");
            str.AppendLine("as");
            str.AppendLine("begin");
            {
                str.AppendLine(indent + "if (@id is null or @id = 0) begin");
                str.AppendLine(indent + "set @id = dbo.GetStamp() --主键ID，需要自己写一个函数");
                {
                    str.Append(indent + @"insert into " + tname + "(");
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        var row = table.Rows[i].ItemArray;
                        // The last column closes the parenthesis instead of adding a comma; the
                        // values list below follows the same rule so both lists stay aligned.
                        if (i == table.Rows.Count - 1)
                        {
                            str.AppendLine(row[1].ToString() + ")");
                        }
                        else
                        {
                            str.Append(row[1].ToString() + @",");
                        }
                    }
                    str.Append(indent + @"values (");
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        var row = table.Rows[i].ItemArray;
                        if (i == table.Rows.Count - 1)
                        {
                            str.AppendLine("@" + row[1].ToString() + ")");
                        }
                        else
                        {
                            str.Append("@" + row[1].ToString() + @",");
                        }
                    }
                    str.AppendLine(indent + "set @msg = '新建成功'");
                }
                str.AppendLine(indent + "end");
                str.AppendLine(indent + "else begin");
                {
                    str.AppendLine(indent + "update " + tname + " set");
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        var row = table.Rows[i].ItemArray;
                        var name = row[1].ToString();

                        // coalesce keeps the stored value when a parameter is left null, so a
                        // partial update changes only the columns that were passed.
                        if (i == table.Rows.Count - 1)
                        {
                            str.AppendLine(indent + name + " = coalesce(@" + name + "," + name + ")");
                        }
                        else
                        {
                            str.AppendLine(indent + name + " = coalesce(@" + name + "," + name + "),");
                        }
                    }
                    str.AppendLine(indent + "where id = @id");
                    str.AppendLine(indent + "set @msg = '修改成功' ");
                }
                str.AppendLine(indent + "end");
                str.AppendLine("end");
            }
            return str.ToString();
        }

        /// <summary>
        /// The procedure's parameters are fixed and do not depend on the table's columns; the name
        /// and date filters are emitted commented out, ready to be enabled by hand.
        /// </summary>
        public static string BuilderGet(DataTable table, string tname, bool notes = true)
        {
            tname = tname.Trim();

            StringBuilder str = new StringBuilder();
            str.AppendLine(@"-- 分页查询");
            str.AppendLine(@"create procedure " + ToUpper(tname) + "Get");
            str.AppendLine(@"@name varchar(20) = '',");
            str.AppendLine(@"@datestart datetime = null,");
            str.AppendLine(@"@dateend datetime = null,");
            str.AppendLine(@"@pageindex int = 1,");
            str.AppendLine(@"@pagesize int = 10,");
            str.AppendLine(@"@total int = 0 out");
            str.AppendLine("as");
            str.AppendLine("begin");
            {
                str.AppendLine(indent + "declare @startRow int, @endRow int");
                // For page 3 with size 10, startRow is (3-1)*10+1 = 21 and endRow is 21+10-1 = 30.
                str.AppendLine(indent + "set @startRow = (@pageindex - 1) * @pagesize +1");
                str.AppendLine(indent + "set @endRow = @startRow + @pagesize -1");
                // Rows are numbered by ascending id into _index, which the outer filter pages on,
                // so the table needs an id column.
                str.AppendLine(indent + "select* from(select*, row_number() over (order by id asc) as _index from " + tname);
                str.AppendLine(indent + "--where name like '%' + @name + '%' ");
                str.AppendLine(indent + "--and (@datestart is null or dt > @datestart)");
                str.AppendLine(indent + "--and (@dateend is null or dt < @dateend)");
                str.AppendLine(indent + ") t");
                str.AppendLine(indent + "where (t._index between @startRow and @endRow)");
                // @total counts the whole table, independent of the page, so callers can compute
                // the page count.
                str.AppendLine(indent + "set @total= (select count(*) from " + tname);
                str.AppendLine(indent + "--where name like '%' + @name + '%' ");
                str.AppendLine(indent + "--and (@datestart is null or dt > @datestart)");
                str.AppendLine(indent + "--and (@dateend is null or dt < @dateend)");
                str.AppendLine(indent + ")");
            }
            str.AppendLine("end");
            return str.ToString();
        }

        #endregion 
    }
}
