/*
 * Turns each DataRow of a table into a new T. Writable public properties whose names match a
 * column are filled. Decimal, String and Int32 properties are converted from the cell's text, and
 * other types are assigned as stored. DBNull cells are skipped, and an empty table gives an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace obroTia
{
    /// <summary>
    /// 将数据集转换为实体对象
    /// </summary>
    /// <typeparam name="T">实体类型</typeparam>
    public static class ToModel<T> where T : new()
    {
        /// <summary>
        /// 将DataTable转换为实体对象
        /// </summary>
        /// <param name="dt">数据集</param>
        /// <returns>实体对象</returns>
        public static List<T> ConvertToModel(DataTable dt)
        {
            List<T> ts = new List<T>();
            foreach (DataRow dr in dt.Rows)
            {
                T t = new T();
                // The property list is read again for every row; it is the same for each T.
                PropertyInfo[] properties = t.GetType().GetProperties();
                foreach (PropertyInfo pi in properties)
                {
                    // DataColumnCollection.Contains matches names without regard to case, so a
                    // property Name also takes a column name.
                    if (dt.Columns.Contains(pi.Name))
                    {
                        if (!pi.CanWrite)
                        {
                            continue;
                        }
                        Object v = dr[pi.Name];
                        // A DBNull cell leaves the property at whatever the T constructor set.
                        if (v != DBNull.Value)
                        {
                            switch (pi.PropertyType.FullName)
                            {
                                case "System.Decimal":
                                    // Decimal and Int32 are parsed from text, so a cell holding
                                    // "12" fills an int property and 2.7 rounds to 3.
                                    pi.SetValue(t, Decimal.Parse(v.ToString()), null);
                                    break;
                                case "System.String":
                                    pi.SetValue(t, v.ToString(), null);
                                    break;
                                case "System.Int32":
                                    // Convert.ToInt32 on a decimal rounds halves to even, so 2.5
                                    // becomes 2 and 3.5 becomes 4.
                                    pi.SetValue(t, Convert.ToInt32(Decimal.Parse(v.ToString())), null);
                                    break;
                                default:
                                    //除了特殊类型外的其他类型使用以下赋值方法
                                    pi.SetValue(t, v, null);
                                    break;
                            }
                        }
                    }
                }
                ts.Add(t);
            }
            return ts;
        }
    }
}
