/*
 * Converts a DataTable into a list of T by creating one instance per row and copying each column
 * value into the public property with the same name. Columns without a matching property, and
 * DBNull values, leave that property at its default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Grid
{
    /// <summary>
    /// 快速新建「数组列表」
    /// </summary>
    internal class Quick
    {

        /// <param name="dt">插入的数据库表</param>
        public static List<T> ToList<T>(DataTable dt)
        {
            // 将表格插入List
            var list = new List<T>();
            // 遍历该类的元素，并按顺次重新赋值
            var pList = new List<PropertyInfo>(typeof(T).GetProperties());
            // data row 数据行
            foreach (DataRow row in dt.Rows)
            {
                // T needs a public parameterless constructor; SetValue assigns the raw cell value
                // without conversion, so column types must be assignable to the property types.
                var _t = Activator.CreateInstance<T>();
                // column 列
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    // Find方法，搜索符合指定名称内容中的第一个对象
                    PropertyInfo p = pList.Find(_ => _.Name == dt.Columns[i].ColumnName);
                    // NULL变量定义为空，加个判断
                    if (p != null && !Convert.IsDBNull(row[i]))
                    {
                        // 设置每一个类变量值
                        p.SetValue(_t, row[i], null);
                    }
                }
                // 把赋值后的对象加入集合内
                list.Add(_t);
            }
            return list;
        }
    }

}
