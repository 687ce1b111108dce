/*
 * Pairs a column name with its type; createTable adds one column per entry.
 */
using System;

namespace obroTia
{
    /// <summary>
    /// 定义表结构
    /// </summary>
    [Serializable]
    public class datatableStruct
    {
        //表定义在一个列名和列的数据类型的集合中
        public string columnName;
        public Type columnDataType;
    }
}
