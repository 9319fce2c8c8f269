/*
 * Checks the Builder generators against DataTables built in memory in the layout of the form's
 * column query, with no database involved, and checks how Quick.ToList copies rows onto TableGo
 * objects. Generated text is compared line by line after trimming each line, so indentation is not
 * checked but line order and content are. One test covers the type mapping through the generated
 * properties, and the others cover the namespace wrapping, the notes switch, the empty-table case,
 * the update procedure's parameters, and row-to-object filling, including DBNull.
 */
using System;
using System.Data;
using System.Linq;
using Grid;
using Model;
using Xunit;

namespace Grid.Tests
{
    public class BuilderTests
    {
        /// <summary>
        /// A table shaped as FormMain.GetTable returns it: its twelve columns in the query's order.
        /// </summary>
        private static DataTable Columns(params (string type, string name, int length, int scale)[] columns)
        {
            var table = new DataTable();
            foreach (string name in new[] { "数据类型", "字段名", "字段注释", "表注释", "长度", "小数位数", "表名", "是否主键", "占用字节数", "允许空", "字段序号", "默认值" })
            {
                table.Columns.Add(name);
            }
            int order = 1;
            foreach (var c in columns)
            {
                table.Rows.Add(c.type, c.name, c.name + "说明", "测试表", c.length, c.scale, "Demo", 0, c.length, 1, order++, "");
            }
            return table;
        }

        /// <summary>
        /// A trailing newline gives a final empty element, which is why the expected arrays end
        /// with "".
        /// </summary>
        private static string[] Lines(string text)
        {
            return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Select(l => l.Trim()).ToArray();
        }

        [Fact]
        public void SourceMapsEachSqlTypeToItsCSharpType()
        {
            var pairs = new[]
            {
                ("INT", "int"), ("bigint", "long"), ("smallint", "short"), ("tinyint", "byte"), ("Bit", "bool"),
                ("decimal", "decimal"), ("numeric", "decimal"), ("money", "decimal"), ("float", "double"), ("real", "float"),
                ("date", "DateTime"), ("datetime", "DateTime"), ("datetime2", "DateTime"), ("smalldatetime", "DateTime"),
                ("time", "TimeSpan"), ("char", "string"), ("VarChar", "string"), ("nchar", "string"), ("NVARCHAR", "string"),
                ("text", "string"), ("ntext", "string"), ("uniqueidentifier", "Guid"), ("binary", "byte[]"),
                ("varbinary", "byte[]"), ("image", "byte[]"), ("geography", "object")
            };
            // Each column is named c0, c1 and so on, with length 10 and scale 0. The false turns
            // notes off, as the plain case below shows, so each property stands alone on its line.
            // Mixed-case names such as "INT" and "Bit" check case-insensitivity, and geography
            // checks the object fallback.
            string[] lines = Lines(Builder.BuilderSource(Columns(pairs.Select((p, i) => (p.Item1, "c" + i, 10, 0)).ToArray()), "demo", "", false));
            for (int i = 0; i < pairs.Length; i++)
            {
                Assert.Contains("public " + pairs[i].Item2 + " c" + i + " { get; set; }", lines);
            }
        }

        [Fact]
        public void SourceWrapsInNamespaceOnlyWhenOneIsGiven()
        {
            DataTable table = Columns(("int", "id", 10, 0));
            // A padded, lower-case table name must still come out as class Demo.
            string[] with = Lines(Builder.BuilderSource(table, " demo ", "Shop.Models"));
            Assert.Equal(new[] { "using System;", "", "namespace Shop.Models", "{" }, with.Take(4));
            Assert.Contains("public class Demo", with);
            // The output ends with the class's brace, then the namespace's brace, then the empty
            // line left by the final newline.
            Assert.Equal(new[] { "}", "}", "" }, with.Skip(with.Length - 3));

            string[] without = Lines(Builder.BuilderSource(table, "demo", ""));
            Assert.Equal("/// <summary>", without[0]);
            Assert.DoesNotContain(without, l => l.StartsWith("using") || l.StartsWith("namespace"));
            Assert.Equal(new[] { "}", "" }, without.Skip(without.Length - 2));
        }

        [Fact]
        public void SourceWritesNotesOnlyWhenAskedAndMarksATableWithoutColumns()
        {
            DataTable table = Columns(("int", "id", 10, 0), ("varchar", "code", 50, 0));
            // Called with three arguments this writes notes, so notes are on unless false is
            // passed.
            string[] notes = Lines(Builder.BuilderSource(table, "demo", ""));
            Assert.Equal(new[] { "/// <summary>", "/// 测试表", "/// </summary>", "public class Demo", "{",
                "/// <summary>", "/// id说明", "/// </summary>", "public int id { get; set; }",
                "/// <summary>", "/// code说明", "/// </summary>", "public string code { get; set; }", "}", "" }, notes);

            string[] plain = Lines(Builder.BuilderSource(table, "demo", "", false));
            Assert.Equal(new[] { "public class Demo", "{", "public int id { get; set; }", "public string code { get; set; }", "}", "" }, plain);

            // With no rows there is no table note, so the summary holds a bare "///" and the body
            // holds only a placeholder comment.
            string[] empty = Lines(Builder.BuilderSource(Columns(), "demo", ""));
            Assert.Equal(new[] { "/// <summary>", "///", "/// </summary>", "public class Demo", "{", "// 该表没有字段", "}", "" }, empty);
        }

        [Fact]
        public void UpdateGivesLengthsToVarcharAndDecimalOnly()
        {
            // Only varchar gets (length) and decimal gets (length,scale): "nvarchar" with length
            // 20 stays bare, like int. A type name keeps the case it was given, as "VARCHAR(50)"
            // shows. The procedure name capitalises the table name, while the insert keeps "demo"
            // as given.
            string[] lines = Lines(Builder.BuilderUpdate(Columns(("int", "id", 10, 0), ("VARCHAR", "code", 50, 0), ("decimal", "price", 18, 2), ("nvarchar", "name", 20, 0)), "demo"));
            Assert.Equal(new[] { "-- 新增或修改", "create procedure DemoUpdate", "@id int = null,", "@code VARCHAR(50) = null,",
                "@price decimal(18,2) = null,", "@name nvarchar = null,", "@msg varchar(max) = null out" }, lines.Take(7));
            Assert.Contains("insert into demo(id,code,price,name)", lines);
            // Each update sets a column to coalesce(@param, column), so a parameter left null
            // keeps the stored value.
            Assert.Contains("name = coalesce(@name,name)", lines);
        }

        [Fact]
        public void ToListFillsMatchingPropertiesAndLeavesNullsAtTheirDefault()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Other", typeof(string));
            table.Rows.Add(7, "seven", "x");
            // The second row is DBNull in every column that the test checks.
            table.Rows.Add(DBNull.Value, DBNull.Value, "y");

            // Only Id and Name are asserted, so Other just has to be passed over without an
            // exception.
            var list = Quick.ToList<TableGo>(table);

            Assert.Equal(2, list.Count);
            Assert.Equal(7, list[0].Id);
            Assert.Equal("seven", list[0].Name);
            // DBNull leaves each property at its type's default, 0 for the int and null for the
            // string.
            Assert.Equal(0, list[1].Id);
            Assert.Null(list[1].Name);
        }
    }
}
