/*
 * Manages one DataSet whose tables are found by name. Tables are created from column lists or
 * comma-separated name and type strings. Rows are added from object lists or CSV text parsed per
 * column type. Rows are queried with DataTable.Select filter strings and returned as detached
 * copies or row positions, and cells are updated by position or name. Most methods first resolve
 * the table with returnDataTable and its schema with getTableColsNameAndDataStruct, then pair
 * values with columns by position. The DataSet can be saved to and loaded from a file named after
 * the DataSet in the application directory, and a static method bulk-copies a DataTable into SQL
 * Server.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Linq;

using System.Collections.Generic;

using System.Security;

namespace obroTia {
    /// <summary>
    /// 数据集容器，可当作DateSet的管理器
    /// </summary>
    [Serializable]
    public class dataSetHelper {

        // 容器对象
        private DataSet dataset = new DataSet();

        // 表名列表
        private List<string> tableNames = new List<string>();

        // {表名，列的当前索引}
        Dictionary<string, int> tableIndexes = new Dictionary<string, int>();

        //为了记录之前打开的tab
        string beforeTabName = string.Empty;
        #region 自身操作

        #region 基本操作

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="datasetName"></param>
        public dataSetHelper(string datasetName) {
            // The DataSet name is also the file name used by SerializeToDisk, deSerializeFromDisk
            // and clearSerializeFile, so two helpers with the same name share one file.
            dataset.DataSetName = datasetName;
        }

        /// <summary>
        /// 设置表的主键列
        /// 该方法没有进行错误处理和重复性判断
        /// </summary>
        public void setPriKey(string dataTableName, string colName) {
            // colName may list several columns as CSV, e.g. "user_id,station_code", which gives a
            // composite key; find then expects its values in that same order.
            DataTable dt = returnDataTable(dataTableName);
            List<string> tmp = CSVHelper.explainCSVRow(colName);

            List<DataColumn> cols = new List<DataColumn>();
            foreach (var item in tmp) {
                cols.Add(dt.Columns[item]);
            }
            // Setting PrimaryKey adds a unique constraint, so it throws when existing rows already
            // repeat a key value.
            dt.PrimaryKey = cols.ToArray();
        }

        /// <summary>
        /// 找出指定表中的行记录
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <param name="finddata">记录的主键值，例如123（user_id为key），479（station_code为key）</param>
        /// <returns></returns>
        public object[] find(string dataTableName, object[] finddata) {
            try {
                DataTable dt = returnDataTable(dataTableName);
                // Rows.Find needs the key set by setPriKey and matches values in key-column order;
                // without a key the MissingPrimaryKeyException reaches the caller as an
                // ArgumentException with the same message.
                return dt.Rows.Find(finddata).ItemArray;
            } catch (Exception ex) {
                throw new ArgumentException(ex.Message);             
            }
        }

        // 0509-设置列的索引值
        /// <summary>
        /// 设置列的索引值
        /// </summary>
        /// <param name="dataTableName">表名</param>
        /// <param name="colNo">列号，从0开始</param>
        public void setIndexes(string dataTableName, int colNo) {
            // The number is stored as given, with no check against the column count; a later call
            // for the same table overwrites it.
            tableIndexes[dataTableName] = colNo;
        }

        /// <summary>
        /// 设置表的当前行索引index
        /// </summary>
        /// <param name="dataTableName">表名</param>
        /// <param name="colName">列名</param>
        public void setIndexes(string dataTableName, string colName) {
            int i = 0;
            // i counts the columns before the match: for columns a, b, c and colName "b", the
            // stored index is 1. A name that matches nothing leaves tableIndexes unchanged, and an
            // unknown table throws from the schema lookup.
            getTableColsNameAndDataStruct(dataTableName).ForEach(s => {
                if (s.Item1.Equals(colName)) {
                    tableIndexes[dataTableName] = i;          // 设置指定表的当前行索引值                  
                } else {
                    i++;
                }
            });
        }


        /// <summary>
        /// 通过索引获取表的某一列的列名称
        /// </summary>
        /// <param name="dataTableName">表名</param>
        /// <param name="ColIndex">列索引，从0开始</param>
        /// <returns></returns>
        public string getColNameByIndex(string dataTableName, int ColIndex) {
            var cols = getTableColsNameAndDataStruct(dataTableName);
            // Valid indexes run from 0 to Count-1; with three columns, 3 or -1 throws.
            if (ColIndex <0 || ColIndex >= cols.Count)
                throw new ArgumentException("索引越界！");
            return cols[ColIndex].Item1;
        }

        /// <summary>
        /// 通过列名获取其索引
        /// </summary>
        /// <param name="dataTableName">要操作的表的名字</param>
        /// <param name="colName">要在表中查找的列名</param>
        /// <returns></returns>
        public int getIndexByColName(string dataTableName, string colName) {
            var cols = getTableColsNameAndDataStruct(dataTableName);

            // 重置列的索引
            int i = 0;
            int res = -1;
            // String.Equals compares ordinally, so "Name" does not find a column "name"; for
            // columns a, b, c, "c" gives 2.
            cols.ForEach(s => {
                if (s.Item1.Equals(colName)) {
                    res = i;
                }
                i++;
            });

            if (res < 0)
                throw new ArgumentException("表结构中找不到对应的列名！");

            return res;
        }


        /// <summary>
        /// 把table直接写到数据库里
        /// dt,dt的列必须直接对应到sqlserver的表的列
        /// tableName:数据库中要插入的表名
        /// 使用了SqlBulkCopy
        /// 参考：
        /// https://docs.microsoft.com/zh-cn/dotnet/framework/
        /// data/adonet/sql/
        /// sqlbulkcopy-examples-in-sql-server
        /// </summary>
        public static void DataTableToSQLServer(DataTable dt, string connectionString, string tableName) {
            //---------计时开始;
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            // The timing covers opening the connection as well as the copy itself.
            sw.Start();
            // The connection is opened before SqlBulkCopy is built on it, because WriteToServer
            // needs an open connection.
            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(connectionString)) {
                conn.Open();
                using (System.Data.SqlClient.SqlBulkCopy sqlBC = new System.Data.SqlClient.SqlBulkCopy(conn)) {
                    try {
                        //用bulk批量导入;
                        sqlBC.DestinationTableName = tableName;
                        // All rows go in one batch. An empty table sets BatchSize to 0, which
                        // SqlBulkCopy also treats as a single batch.
                        sqlBC.BatchSize = dt.Rows.Count;
                        // Each column of dt goes to the database column of the same name.
                        foreach (DataColumn col in dt.Columns)
                            sqlBC.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                        sqlBC.WriteToServer(dt);
                        Console.WriteLine("插入成功!");
                    } catch (Exception ex) {
                        // The failure is written to the console and rethrown to the caller.
                        Console.WriteLine(ex.Message);
                        throw;
                    } finally {
                        // The using block closes the connection as well; the state check keeps
                        // this explicit close from running twice.
                        if (conn.State == ConnectionState.Open) {
                            conn.Close();
                        }
                        //---------计时结束;
                        sw.Stop();
                        // ElapsedMilliseconds / 1000 is integer division, so 2,900 ms prints as 2
                        // seconds and anything under a second as 0.
                        Console.WriteLine("插入:" + dt.Rows.Count + "数据,耗时" + (sw.ElapsedMilliseconds / 1000).ToString() + "秒");
                    }
                }
            }
        }


        /// <summary>
        /// <para>外部方法对数据表内部数据遍历的一个接口</para>
        /// *返回-1跳出循环，否则继续迭代并执行lambda
        /// </summary>        
        public void RowsForEach(string dataTableName, Func<DataRow, int> act) {
            DataTable dt = returnDataTable(dataTableName);
            foreach (DataRow item in dt.Rows) {
                // An exception from the callback is swallowed and the walk moves on to the next
                // row, so a failing row neither stops the loop nor reaches the caller.
                try {
                    // Only a result of -1 stops the walk; any other value continues to the next
                    // row.
                    if (act(item) == -1) {
                        break;
                    }
                } catch {
                }
            }
        }
        #endregion

        #region 数据集操作
        /// <summary>     
        /// 创建一张表  
        ///</summary>
        /// <param name="tablename">表名</param>
        /// <param name="columnNameAndTypeList">列名与类型列表</param>
        public void createTable(string tablename, List<datatableStruct> columnNameAndTypeList) {
            // All instances share the static syncRoot, so one lock serializes table work across every
            // helper; it is reentrant, so nested calls on the same thread do not deadlock.
            lock (syncRoot) {
                // The existence check and the Add run under one lock, so two threads cannot both
                // pass the check for the same name.
                if (isExistTable(tablename))
                    throw new ArgumentException("要创建的表名已经存在！");

                DataTable dt = new DataTable(tablename);
                // Columns are added before the table joins the DataSet, so a duplicate column name
                // throws DuplicateNameException and the half-built table is never added.
                columnNameAndTypeList.ForEach(s => {
                    //指定列名和类型到表（Column列）
                    dt.Columns.Add(new DataColumn(s.columnName, s.columnDataType));
                });
                //添加表到数据集（把表添加到表集合TableCollection（Tables属性获取））
                dataset.Tables.Add(dt);
            }
        }

        //重载
        public void createTable(string tableName, List<Tuple<string, Type>> tableStruct) {
            // Same steps as the datatableStruct overload, with each tuple giving the column name
            // and then its type.
            lock (syncRoot) {
                if (isExistTable(tableName))
                    throw new ArgumentException("要创建的表名已经存在！");

                DataTable dt = new DataTable(tableName);
                tableStruct.ForEach(s => {
                    //指定列名和类型到表（Column列）
                    dt.Columns.Add(new DataColumn(s.Item1, s.Item2));
                });
                //添加表到数据集（把表添加到表集合TableCollection（Tables属性获取））
                dataset.Tables.Add(dt);
            }
        }



        /// <summary>
        /// 创建一张表
        /// </summary>
        /// <param name="tabName">表名</param>
        /// <param name="colNames">列名数组,例如：name,age,Birthday,class,score,SubjectId</param>
        /// <param name="typeNames">列类型数组（每个类型之间用‘，’
        /// 隔开），例如：String,Int,DateTime,Int,Int,
        /// Int,创建该表要将typeNames与colNames顺序保持
        /// 一致</param>
        public void createTable(string tabName,
            string colNames,
            string typeNames,
            bool isOverrideTab = false) {
            // With isOverrideTab true an existing table of the same name is replaced; with false a
            // name clash is an ArgumentException.
            lock (syncRoot) {
                try {
                    if (!isOverrideTab) {
                        if (isExistTable(tabName))
                            throw new ArgumentException("要创建的表名已经存在！");
                    } else {
                        if (isExistTable(tabName))
                            delDataTable(tabName);
                    }

                    DataTable dt = new DataTable(tabName);
                    // Both strings are split on ',' with no trimming, so "name, age" yields a
                    // column named " age"; the n-th name is paired with the n-th type name.
                    string[] colNameArray = colNames.Split(',');
                    string[] typeNameArray = typeNames.Split(',');

                    // A count mismatch such as "a,b" with "String" throws before any column is
                    // added.
                    if (colNameArray.Length != typeNameArray.Length)
                        throw new ArgumentException("参数colNames或者typeNames有误！");

                    List<Type> types = new List<Type>();

                    #region 将string类型转换成其表示的type类型然后放入子types列表中
                    int i = 0;
                    typeNameArray.ToList().ForEach(s => {                       
                        // i advances alongside the ForEach, so each type name is paired with the
                        // column name at the same position.
                        dt.Columns.Add(new DataColumn(colNameArray[i++], TypeHelper.strToType(s)));
                    });
                    #endregion

                    dataset.Tables.Add(dt);
                } catch (Exception ex) {
                    throw ex;
                }
            }
        }


        /// <summary>
        /// 把dataTable中的数据写入一个CSV文件
        /// </summary>
        /// <param name="dataTableName">要写入数据的表名</param>
        /// <param name="path">文档的存放路径，例如：D://test.txt</param>
        public string dtWrite(string dataTableName,string path) {
            DataTable dt = returnDataTable(dataTableName);
            string str = string.Empty;

            List<string> vaList = new List<string>();
            StreamWriter sw = null;

            // The writer is opened with append false, so an existing file at path is overwritten,
            // and the text is written as UTF-8.
            try {
                // 2、创建数据流
                // 3、创建数据写入器
                sw = new StreamWriter(path,
                    false, Encoding.UTF8);

                // 4、表列名写入
                StringBuilder stra = new StringBuilder();
                // Each column name is written with a trailing comma, the last one included, then
                // the header line ends.
                for (int i = 0; i < dt.Columns.Count; i++) {
                    stra.Append(dt.Columns[i].ColumnName + ",");
                }
                stra.Append(Environment.NewLine);

                // 5、表数据以行形式写入
                for (int n = 0; n < dt.Rows.Count; n++) {
                    DataRow dr = dt.Rows[n];
                    vaList.Clear();
                    for (int m = 0; m < dt.Columns.Count; m++) {
                        // Cells become text through ToString, so DBNull gives an empty field and
                        // numbers and dates use the current culture's format.
                        vaList.Add(dr[m].ToString());
                    }

                    // 写一行数据，写完换行
                    stra.Append(CSVHelper.createCSVRow(vaList));
                    stra.Append(Environment.NewLine);
                }

                // 6、向指定目录中的文件中写入
                sw.Write(stra.ToString());
                
                // 7、刷新缓存、释放资源
                sw.Flush();
                sw.Close();
                sw.Dispose();
            } catch (Exception ex) {
                // Any I/O failure, such as a missing directory, reaches the caller as an
                // ArgumentException that carries the original message.
                throw new ArgumentException(ex.Message);
            } finally {
                // This second Dispose covers the failure path; after a successful write it has no
                // further effect on the StreamWriter.
                if (sw != null) sw.Dispose();
                dt.Dispose();
            }
            return str;
        }

        /// <summary>
        /// 序列化（保存）DataSet到磁盘
        /// </summary>
        public void SerializeToDisk() {
            try {
                // BaseDirectory normally ends with a directory separator, so the DataSet name is
                // appended directly as the file name.
                Serialize.FileSerialize(
                    AppDomain.CurrentDomain.BaseDirectory + dataset.DataSetName,
                    dataset);
            } catch (Exception ex) {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 反序列化（加载）DataSet到内容环境
        /// </summary>
        public void deSerializeFromDisk() {
            try {
                // With nothing saved (a new or empty file) or a file that does not hold a DataSet,
                // the tables in memory stay as they were.
                dataset = Serialize.FileDeSerialize(AppDomain.CurrentDomain.BaseDirectory + dataset.DataSetName)
                    as DataSet ?? dataset;
            } catch (Exception ex) {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 清空磁盘里的序列化文件
        /// </summary>
        public void clearSerializeFile() {
            //删除table，重新创建一张table
            DataSet newDataset = new DataSet();
            // Only the file is overwritten with an empty DataSet; the tables held in memory are
            // untouched.
            try {
                Serialize.FileSerialize(
                    AppDomain.CurrentDomain.BaseDirectory + dataset.DataSetName,
                    newDataset);
            } catch (Exception ex) {
                throw new ArgumentException(ex.Message);
            }
        }
        #endregion

        #region 数据表操作

        /// <summary>
        /// 清空当前dataset里所有表的内容
        /// </summary>
        public void clearDataset() {
            lock (syncRoot) {
                // DataSet.Clear removes the rows of every table but keeps the tables and their
                // columns, so names and schemas stay usable.
                dataset.Clear();
            }
        }

        /// <summary>
        /// 清空指定表的内容
        /// </summary>
        /// <param name="tabName"></param>
        public void clearDataTable(string tabName) {
            lock (syncRoot) {
                // Only the rows are removed; the table and its columns remain.
                returnDataTable(tabName).Clear();
            }
        }

        /// <summary>
        /// 删除一张表
        /// </summary>
        /// <param name="tabName">要删除的表名</param>
        public void delDataTable(string tabName) {
            lock (syncRoot) {
                try {
                    // After removal the table no longer appears in the list that getTableNames
                    // builds on its next call.
                    dataset.Tables.Remove(returnDataTable(tabName));
                } catch (Exception ex) {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 删除指定表的某一行数据
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="rowIndex">要删除的行索引</param>
        public void delRow(string dataTableName, int rowIndex) {
            lock (syncRoot) {
                DataTable dt = returnDataTable(dataTableName);

                // For a table of 5 rows the valid range is 0 to 4; anything else throws before a
                // row is removed.
                if (rowIndex < 0 || rowIndex > dt.Rows.Count - 1)
                    throw new ArgumentException("索引小于0或者大于表最大行数！");
                dt.Rows.RemoveAt(rowIndex);
            }
        }

        //删除表内多余的数据
        public void delRowsByTotal(string dataTableName, int rowNums) {
            lock (syncRoot) {
                DataTable dataTable = returnDataTable(dataTableName);
                // Example: with 12 rows and rowNums 10, rows 0 and 1 are removed and the last ten
                // remain. A negative rowNums empties the table, and the Count > 0 test ends the
                // loop.
                if (dataTable.Rows.Count > rowNums) {
                    //因为新添加的行是在dt.rows[0]这个位置的，所以固定删除第0行
                    while (dataTable.Rows.Count > rowNums && dataTable.Rows.Count > 0) {
                        dataTable.Rows.RemoveAt(0);
                    }
                }
            }
        }
        #endregion

        #region 基本方法
        /// <summary>
        /// 能够以str<string>返回指定表的列名和列的数据类型
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <returns></returns>
        public List<Tuple<string, Type>> getTableColsNameAndDataStruct(
            string dataTableName) {
            lock (syncRoot) {
                List<Tuple<string, Type>> l = new List<Tuple<string, Type>>();

                // An unknown table name throws ArgumentException from getTableIndex.
                int index = getTableIndex(dataTableName);
                if (index < 0)
                    throw new ArgumentException(string.Format("表名[{0}]不存在!", dataTableName));

                DataColumnCollection columns = dataset.Tables[index].Columns;
                
                // The list follows the table's column order, which is the order that
                // appendRowData, updateRowData and getRow rely on when they pair values by
                // position.
                for (int i = 0; i < columns.Count; i++) {
                    l.Add(new Tuple<string, Type>(columns[i].ColumnName,
                        columns[i].DataType));
                }
                return l;
            }
        }

        /// <summary>
        /// 根据条件过滤指定table返回dataTable
        /// </summary>
        /// <param name="dataTableName">要过滤的表名</param>
        /// <param name="fileterString">过滤字符串,例如_id_>3 and _id_<9</param>
        /// <param name="decOrDesc">排序 asc：升序  desc:降序，为空表示不排序</param>
        /// <returns>返回datatable</returns>
        public DataTable select(string dataTableName, string fileterString,
            string decOrDesc = "") {
            lock (syncRoot) {
                DataTable dt = this.returnDataTable(dataTableName);
                DataRow[] drArray = null;
                try {
                    // decOrDesc is passed to DataTable.Select as its sort expression; an empty
                    // string leaves the rows unsorted.
                    if (decOrDesc.Length > 0) {
                        drArray = dt.Select(fileterString, decOrDesc);
                    } else {
                        drArray = dt.Select(fileterString);
                    }
                } catch (Exception ex) {
                    throw ex;
                }

                // Clone copies only the schema, and matched rows are copied in by value, so
                // changes to the result do not touch the stored table.
                DataTable dtCopy = dt.Clone();
                foreach (DataRow dr in drArray) {
                    dtCopy.Rows.Add(dr.ItemArray);
                }
                return dtCopy;
            }
        }

        /// <summary>
        /// 返回视图[可以通过对视图的排序，简单的实现按某一列排序]
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <returns></returns>
        public DataView returnView(string dataTableName) {
            lock (syncRoot) {
                // DefaultView is one shared view per table, so a Sort or RowFilter set on it stays
                // for later callers, including selectColumnData(string[]).
                return returnDataTable(dataTableName).DefaultView;
            }
        }

        /// <summary>
        /// 根据条件过滤指定table返回筛选出来的行的行索引列表
        /// </summary>
        /// <param name="dataTableName">要过滤的表名</param>
        /// <param name="fileterString">过滤字符串,例如_id_>3 and _id_<9</param>
        /// <param name="decOrDesc">排序 asc：升序  desc:降序，为空表示不排序</param>
        /// <returns>返回datatable</returns>
        public List<int> selectReturnRowIndex(string dataTableName,
            string fileterString, string decOrDesc = "") {
            lock (syncRoot) {
                DataTable dt = returnDataTable(dataTableName);
                DataRow[] drs = null;
                if (decOrDesc.Length > 0) {
                    drs = dt.Select(fileterString, decOrDesc);
                } else {
                    drs = dt.Select(fileterString);
                }

                List<int> indexList = new List<int>();
                foreach (DataRow item in drs) {
                    // IndexOf gives each row's position in the stored table, so the list follows
                    // the sort order while its numbers point into table order; sorting rows with
                    // ages 30, 20 by age ascending gives [1, 0].
                    indexList.Add(dt.Rows.IndexOf(item));
                }
                return indexList;
            }         
        }

        /// <summary>
        /// 根据行的第一个值返回第二个值
        /// </summary>
        /// <returns></returns>
        public object selectVarValue(string dataTableName, string varName) {
            lock (syncRoot) {
                DataTable dt = returnDataTable(dataTableName);

                List<Tuple<string, Type>> l =
                getTableColsNameAndDataStruct(dataTableName);
                // The table is read as name/value pairs in its first two columns; fewer than two
                // columns, or no matching row, gives null.
                if (l.Count < 2)
                    return null;

                try {
                    string firstCol = l[0].Item1;
                    string secondCol = l[1].Item1;

                    // Only the first matching row is used: rows ("port", 8080) and ("host", "x")
                    // with varName "port" give 8080.
                    DataRow[] drs = dt.Select(firstCol + "='" + escapeFilterValue(varName) + "'");
                    if (drs.Count() > 0) {
                        var item = drs[0].ItemArray;
                        if (item.Length >= 2) {
                            return item[1];       // 返回第二列
                        }                       
                    }
                } catch (Exception ex) {
                    throw new ArgumentException(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// 转义过滤表达式中的单引号
        /// </summary>
        private static string escapeFilterValue(string value) {
            // Doubling quotes keeps the value inside the filter literal: it's becomes it''s, which
            // Select reads back as it's. Null passes through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回指定表的前topItems行数据
        /// </summary>
        public DataTable selectTopData(string dataTableName, int topItems) {
            lock (syncRoot) {
                // Rows are copied into a Clone, so the result is detached from the stored table; a
                // negative topItems gives an empty copy, as zero does.
                DataTable dt = returnDataTable(dataTableName);
                //尽量避免读到脏数据
                DataTable dtcopy = dt.Clone();

                // topItems larger than the row count gives every row; zero returns an empty copy.
                for (int i = 0; i < Math.Min(topItems, dt.Rows.Count); i++) {
                    dtcopy.Rows.Add(dt.Rows[i].ItemArray);
                }
                return dtcopy;
            }
        }

        /// <summary>
        /// 用指定的列填充一个新的datablock块
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="columnNames">要指定的列名以','分隔</param>
        /// <returns></returns>
        public DataTable selectColumnData(string dataTableName,
            string[] columnNames) {
            lock (syncRoot) {
                DataTable originDt = returnDataTable(dataTableName);
                // With distinct set to true, ToTable collapses rows that are equal across the
                // chosen columns into one and names the result "selectTab". It also follows any
                // Sort or RowFilter set on the table's DefaultView; two rows with the same name
                // give one row when only name is chosen.
                return originDt.DefaultView.ToTable("selectTab", true,
                    columnNames);
            }
        }

        /// <summary>
        /// 选择指定第n列的所有数据，n为colIndex+1
        /// （在二级页面详细信息中有使用到）
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="colIndex">要选择的列索引</param>
        /// <returns></returns>
        public List<object> selectColumnData(string dataTableName,
            int colIndex) {
            lock (syncRoot) {
                DataTable dt = returnDataTable(dataTableName);
                List<object> cols = new List<object>();
                for (int j = 0; j < dt.Rows.Count; j++) {
                    // colIndex is not range-checked here; an index outside the columns throws from
                    // ItemArray. An empty table returns an empty list.
                    cols.Add(dt.Rows[j].ItemArray[colIndex]);
                }
                return cols;
            }
        }

        /// <summary>
        /// 返回指定表筛选出的第一行，searchTxt为条件
        /// 返回第一行
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <param name="searchTxt"></param>
        /// <returns></returns>
        public List<object> selectRowData(string dataTableName, string searchTxt) {
            lock (syncRoot) {
                DataTable dt = returnDataTable(dataTableName);
                List<Tuple<string, Type>> l = getTableColsNameAndDataStruct(dataTableName);

                StringBuilder filterSb = new StringBuilder();


                // The filter ORs one equality per string column and skips other types: columns
                // name (string), age (int) and city (string) with searchTxt "Li" give name='Li' or
                // city='Li'.
                for (int i = 0; i < l.Count; i++) {
                    if (l[i].Item2 != typeof(string))
                        continue;

                    string filterStr = string.Format("{0}='{1}'",
                        l[i].Item1, escapeFilterValue(searchTxt));
                    filterSb.Append(filterStr);

                    if (i < l.Count - 1)
                        filterSb.Append(" or ");
                }

                string tmp = filterSb.ToString();

                // When the last column is not a string, the loop leaves a trailing " or ", which
                // this strips; name, city, age yields "name='Li' or city='Li' or " before
                // trimming.
                if (tmp.EndsWith(" or "))
                    tmp = tmp.Substring(0, tmp.Length - " or ".Length);

                List<int> resultIndexes = selectReturnRowIndex(dataTableName,
                    tmp, "");

                //如果没有筛选出数据，则返回null
                if (resultIndexes.Count == 0)
                    return null;

                // With several matches only the first index in the list is used, and the row is
                // returned as a list of its cell values.
                object[] rows = getRow(dataTableName, resultIndexes[0]);

                return rows.ToList();
            }           
        }

        /// <summary>
        /// 把指定列的数据并且以降序输出（有数据的数据）
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <param name="colNo">表的列号</param>
        /// <returns></returns>
        public List<object> selectColumnDataNotNull(string dataTableName,
            int colNo) {
            lock (syncRoot) {
                List<object> tmpData = new List<object>();
                // A colNo outside the columns throws inside the try and reaches the caller as an
                // ArgumentException.
                try {
                    DataTable dt = returnDataTable(dataTableName);
                    List<Tuple<string, Type>> l =
                    getTableColsNameAndDataStruct(dataTableName);

                    // The <> '' test compares the column converted to text, so numeric columns work
                    // too; null cells are left out because comparing with null is not true.
                    DataRow[] drs = dt.Select("Convert(" + l[colNo].Item1 + ", 'System.String') <> ''",
                        l[colNo].Item1 + " desc");
                    //获取出每一行数据
                    for (int i = 0; i < drs.Count(); i++) {
                        // Values are read at position colNo of each row, in the descending order
                        // the Select sort produced.
                        tmpData.Add(drs[i].ItemArray[colNo]);
                    }
                    return tmpData;
                } catch (Exception ex) {
                    throw new ArgumentException(ex.Message);
                }
            }
        }       
        #endregion

        #region 获取数据
        /// <summary>
        /// 把视图view返回其datatable
        /// </summary>
        public DataTable returnDataTable(DataView view) {
            // ToTable copies the view's visible rows, in the view's current sort order, into a new
            // table.
            return view.ToTable();
        }

        /// <summary>
        /// 返回数据集中的table副本
        /// </summary>
        public DataTable returnDataTableCopy(int index) {
            try {
                DataTable dt = returnTableByIndex(index);
                // Copy duplicates both schema and data. Any failure, such as an index past the
                // last table, returns null instead of throwing.
                return dt.Copy();// 数据可能越界异常
            } catch {
                return null;
            }
        }

        /// <summary>
        /// 返回数据集中指定表的某一行
        /// </summary>
        public object[] getRow(string dataTableName, int index) {
            lock (syncRoot) {
                try {
                    DataTable dt = returnDataTable(dataTableName);
                    // Valid indexes are 0 to Count-1. The bounds error and any other failure are
                    // rethrown as a new ArgumentException with the same message.
                    if (index <0 || index > (dt.Rows.Count -1))
                        throw new ArgumentException("索引小于0或者大于表最大行数！");
                    return dt.Rows[index].ItemArray; 
                } catch (Exception e) {
                    throw new ArgumentException(e.Message);
                }            
            }
        }

        /// <summary>
        /// 返回数据集中指定表的某一行
        /// 根据列名查询
        /// </summary>
        public object getRow(string dataTableName, int index, string colName) {
            lock (syncRoot) {
            DataTable dt = returnDataTable(dataTableName);
            if (index < 0 || index > (dt.Rows.Count - 1))
                throw new ArgumentException("索引小于0或者大于表最大行数！");
            
            List<Tuple<string, Type>> l = getTableColsNameAndDataStruct(dataTableName);

            // Returns null when no column name equals colName (case-sensitive), while a present
            // but empty cell comes back as DBNull.Value, so the two cases stay distinct.
            for (int i = 0; i < l.Count; i++) {
                if (l[i].Item1.Equals(colName)) {
                    return dt.Rows[index][i];
                }
            }
            
            return null;
            }
        }

        #endregion

        #region 新增数据
        /// <summary>
        /// 向指定表中添加一行数据（自动识别类型）
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="data">以List<object>的形式传入要添加的数据【不是CSV】</param>
        /// <param name="dataInsertPos">-1表示插入到最后一个，
        /// 其他数字表示插入到指定的行索引之后</param>
        public void appendRowData(string dataTableName, List<object> data,
            int dataInsertPos = -1) {
            lock (syncRoot) {
                //首先得到dt的数据结构
                List<Tuple<string, Type>> l =
                getTableColsNameAndDataStruct(dataTableName);

                //检查要添加的数据是否和数据结构匹配（数量）
                if (data.Count != l.Count)
                    throw new ArgumentException("要添加的数据数量与表结构不相符！");

                //检查要添加的数据是否和数据结构匹配（类型）
                try {
                    // Types must match exactly with no widening: a boxed int 5 for an Int64 column
                    // fails the check.
                    for (int i = 0; i < data.Count; i++) {
                        if (data[i].GetType() != l[i].Item2) {
                            throw new ArgumentException
                            (string.Format("传入的数据类型与表[{0}]的数据结构不符！", dataTableName));
                        }
                    }
                } catch (ArgumentException ex) {
                    // The inner error is rethrown with a prefix naming this method.
                    throw new ArgumentException("appendRowData()添加记录时出错，详细信息：" +
                    ex.Message);
                }

                DataTable dt = returnDataTable(dataTableName);
                DataRow dr = dt.NewRow();

                for (int j = 0; j < dt.Columns.Count; j++) {
                    dr[j] = data[j];
                }
                // A negative position, or one past the last row, appends. Otherwise InsertAt puts
                // the row at that index and shifts later rows down, so rows A, B, C with position
                // 1 become A, new, B, C.
                if (dataInsertPos < 0 || dataInsertPos > (dt.Rows.Count - 1))
                    dt.Rows.Add(dr);
                else
                    dt.Rows.InsertAt(dr, dataInsertPos);
            }
        }

        /// <summary>
        /// 向指定的数据表内部添加一堆值
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="data">包含多个元素的List<string>集合</param>
        /// <param name="dataInsertPos">-1表示插入到最后面，如果要插在第i条，
        /// 则传入i+1</param>
        public void addRangeRowData(string dataTableName, List<string> data,
            int dataInsertPos = -1) {
            lock (syncRoot) {
                try {
                    int insetPos = -1;       //默认情况下，即不排序
                    if (dataInsertPos >= 0)
                        insetPos = dataInsertPos;

                    // With a start position, each item goes one slot after the previous one, so
                    // items keep their list order: position 2 with three items inserts at 2, 3 and
                    // 4.
                    foreach (var item in data) {
                        //有索引传入的情况，按索引顺序添加
                        if (dataInsertPos >= 0)
                            appendRowData(dataTableName, item, insetPos++);
                        else
                            //没有索引传进来的情况，默认逐条添加
                            appendRowData(dataTableName, item);
                    }
                } catch (ArgumentException ex) {
                    // The loop stops at the first failing item; items added before it stay in the
                    // table.
                    throw new ArgumentException(ex.Message);
                }
            }
        }


        /// <summary>
        /// 添加新行【CSV格式，自动识别类型】
        /// </summary>
        /// <param name="dataTableName">数据集</param>
        /// <param name="data">可以是单个数据</param>
        /// <param name="noRepeatItem">为true则在函数内部检测是否已经
        /// 存在当前待添加值，否则允许添加重复行</param>
        /// <param name="dataInsertPos">-1表示插入到最后面，
        /// 如果要插在第i条，则传入i+1</param>
        public void appendRowData(string dataTableName, string data,
            int dataInsertPos = -1, bool noRepeatItem = false) {
            lock (syncRoot) {
                //首先得到dt的数据结构[str,int,double,uint.....]
                List<Tuple<string, Type>> l =
                getTableColsNameAndDataStruct(dataTableName);
                List<object> tmp = new List<object>();

                DataTable dt = returnDataTable(dataTableName);

                if (noRepeatItem) {
                    // The duplicate check runs before the row is built and compares the raw CSV
                    // text with each stored row's text form.
                    if (this.isExistRow(dataTableName, data))
                        throw new ArgumentException("要添加的行数据已经在表中存在！");
                }


                DataRow dr = dt.NewRow();
                List<string> dataAry = new List<string>();

                // A one-column table takes data whole, so commas in it stay part of the value
                // instead of splitting it.
                if (l.Count == 1) dataAry.Add(data);
                else dataAry = CSVHelper.explainCSVRow(data);

                try {
                    // A row of the wrong width, such as three values for two columns, throws
                    // before any cell is set.
                    if (dataAry.Count != l.Count)
                        throw new ArgumentException("参数data提供的参数数量和表结构的列数不匹配！");

                    // The Parse calls below use the current culture, so the decimal separator in a
                    // text like 1.5 follows the thread's culture.
                    for (int j = 0; j < l.Count; j++) {
                        //添加数据
                        string tt = dataAry[j];
                        // The key is the column type's name, e.g. "int32"; other types fall to
                        // default and are stored as a string, left to the column to convert.
                        switch (l[j].Item2.Name.ToLower()) {
                        case "string":
                            dr[((j))] = tt;
                            break;
                        case "int":
                            dr[((j))] = int.Parse(tt);
                            break;
                        case "int16":
                            dr[((j))] = Int16.Parse(tt);
                            break;
                        case "int32":
                            dr[((j))] = Int32.Parse(tt);
                            break;
                        case "int64":
                            dr[((j))] = Int64.Parse(tt);
                            break;
                        case "char":
                            dr[((j))] = Char.Parse(tt);
                            break;
                        case "ushort":
                            dr[((j))] = ushort.Parse(tt);
                            break;
                        case "long":
                            dr[((j))] = long.Parse(tt);
                            break;
                        case "double":
                            dr[((j))] = double.Parse(tt);
                            break;
                        case "decimal":
                            dr[((j))] = decimal.Parse(tt);
                            break;
                        case "byte":
                            dr[((j))] = byte.Parse(tt);
                            break;
                        case "uint":
                            dr[((j))] = uint.Parse(tt);
                            break;
                        case "uint16":
                            dr[((j))] = UInt16.Parse(tt);
                            break;
                        case "uint32":
                            dr[((j))] = UInt32.Parse(tt);
                            break;
                        case "uint64":
                            dr[((j))] = UInt64.Parse(tt);
                            break;
                        case "bool":
                            dr[((j))] = bool.Parse(tt);
                            break;
                        default:
                            dr[((j))] = tt;
                            break;
                        }
                    }
                    // Insert rules match the List<object> overload: out-of-range positions append,
                    // and others take the row to that index.
                    if (dataInsertPos < 0 || dataInsertPos > (dt.Rows.Count - 1))
                        dt.Rows.Add(dr);
                    else
                        dt.Rows.InsertAt(dr, dataInsertPos);//插入到某条数据之后
                } catch (Exception ex) {
                    // Every failure here, parse errors included, becomes an ArgumentException
                    // whose message starts with a fixed prefix.
                    throw new ArgumentException(
                    string.Format("追加数据失败，原因：" + ex.Message));
                }
            }
        }


        #endregion

        #region 修改数据
        /// <summary>
        /// 用指定数据更新指定表的某一个元素
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="row">对应需要修改的一行</param>
        /// <param name="col">对应需要修改的一列</param>
        /// <param name="newValue">要用于更新的新值</param>
        public void updateDataTable(string dataTableName,
            int row, int col, object newValue) {
            lock (syncRoot) {
                try {
                    DataTable dt = returnDataTable(dataTableName);
                    // row and col are positions. An out-of-range position, or a value the column
                    // cannot take, ends as an ArgumentException with the original message.
                    dt.Rows[row][col] = newValue;
                } catch (Exception e) {
                    throw new ArgumentException(e.Message);
                }
            }
        }

        /// <summary>
        /// 用指定数据更新指定表的某一个元素（指定列名）
        /// </summary>
        /// <param name="dataTableName">要操作的表名</param>
        /// <param name="row">对应需要修改的一行</param>
        /// <param name="colName">对应需要修改的一列</param>
        /// <param name="newValue">要用于更新的新值</param>
        public void updateDataTable(string dataTableName, int row,
            string colName, object newValue) {
            lock (syncRoot) {
                try {
                    DataTable dt = returnDataTable(dataTableName);

                    // 查找对应的列名的对应的真正的列的索引值
                    int index = this.getIndexByColName(dataTableName, colName);
                    
                    dt.Rows[row][index] = newValue;
                } catch (Exception e) {
                    throw new ArgumentException(e.Message);
                }
            }
        }

        /// <summary>
        /// 根据搜索的结果更新唯一匹配的行
        /// 搜索文本与表中任一字符串列的值相等时该行被选中
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <param name="searchTXT">查询的文本，如果表内某个字符串列的值等于该文本，则该行会被选取并且更新</param>
        /// <param name="updateData">所有待改变的数据列表数据</param>
        /// <returns></returns>
        public bool updateRowData(string dataTableName, string searchTXT, List<object> updateData) {
            lock (syncRoot) {
                try {
                    // An empty search text or an empty update list returns false at once; later
                    // failures also return false rather than throwing.
                    if (searchTXT.Length < 1 || updateData == null || updateData.Count < 1)
                        return false;

                    //首先得到dt的数据结构[str,int,double,uint.....]
                    DataTable dt = returnDataTable(dataTableName);
                    List<Tuple<string, Type>> l = this.getTableColsNameAndDataStruct(dataTableName);

                    StringBuilder filterSb = new StringBuilder();

                    // The filter is built as in selectRowData, with one equality per string column
                    // joined by or and a trailing " or " trimmed.
                    for (int i = 0; i < l.Count; i++) {
                        //过滤非字符串列
                        if (l[i].Item2 != typeof(string))
                            continue;

                        string filterStr = string.Format("{0}='{1}'",
                            l[i].Item1, escapeFilterValue(searchTXT));
                        filterSb.Append(filterStr);

                        if (i < l.Count - 1)
                            filterSb.Append(" or ");
                    }

                    string tmp = filterSb.ToString();

                    if (tmp.EndsWith(" or "))
                        tmp = tmp.Substring(0, tmp.Length - " or ".Length);

                    // Exactly one matching row is required: no match or several matches both
                    // return false before anything changes.
                    List<int> resultIndexes = selectReturnRowIndex(dataTableName,
                        tmp, "");

                    //如果没有筛选出数据，则返回false
                    if (resultIndexes.Count == 0)
                        return false;

                    //到这里说明已经匹配到更新的行，但是可能匹配到的不止一个，
                                //此时就不知道要更新具体的哪一列了
                                if (resultIndexes.Count > 1)
                                    return false;

                    //下面开始下刀

                    int indexInDT = resultIndexes[0];       //即要修改的一行

                    //updateValues中的元素个数与数据表列的个数不一致
                    if (updateData.Count != l.Count)
                        return false;

                    //类型检查
                                for (int i = 0; i < updateData.Count; i++) {
                        // Every value is checked against its column type, in order, before any
                        // cell changes, so a mismatch leaves the row untouched.
                        if (l[i].Item2 != updateData[i].GetType())
                            return false;
                    }

                    //用指定值更新指定行的每一个列
                    for (int i = 0; i < updateData.Count; i++) {
                        // Cells are set one at a time by position, so column i takes
                        // updateData[i]. For example, row ("Li", 20) with searchTXT "Li" and
                        // updateData {"Li", 21} ends as ("Li", 21) and the method returns true.
                        this.updateDataTable(dataTableName, indexInDT,
                            i, updateData[i]);
                    }
                    return true;
                } catch (Exception) {
                    return false;
                }
            }
        }


        #region 数据集操作
        /// <summary> 
        ///   通过名称获取表的索引 
        /// </summary> 
        /// <param name="tablename">表名</param> 
        /// <returns></returns> 
        public int getTableIndex(string tableName) {
            lock (syncRoot) {
                for (int i = 0; i < dataset.Tables.Count; i++) {
                    // Names compare ordinally and case-sensitively.
                    if (dataset.Tables[i].TableName.Equals(tableName)) {
                        return i;
                    }
                }
                // An unknown name throws here, while returnDataTable returns null for the same
                // case.
                throw new ArgumentException("查找索引的表名不存在！");
            }
        }



        #endregion

        #region 数据表操作
        /// <summary> 
        ///   根据表索引，获得TABLE 
        /// </summary> 
        /// <param name="index">表的索引</param> 
        /// <returns></returns> 
        public DataTable returnTableByIndex(int index) {
            lock (syncRoot) {
                // An index outside 0 to Count-1 throws from the table collection.
                return dataset.Tables[index];
            }
        }

        /// <summary> 
        ///    根据表名，获得DATATABLE 
        /// </summary> 
        /// <param name="tabName">表名</param> 
        /// <returns></returns> 
        public DataTable returnDataTable(string tabName) {
            lock (syncRoot) {
                for (int i = 0; i < dataset.Tables.Count; i++) {
                    if (dataset.Tables[i].TableName.Equals(tabName)) {
                        return dataset.Tables[i];
                    }
                }
                // Returns null when no table has this name, compared case-sensitively.
                return null;
            }
        }

        /// <summary>
        /// 返回所有的表名
        /// </summary>
        /// <returns></returns>
        public List<string> getTableNames() {
            lock (syncRoot) {
                List<string> tables = new List<string>();
                // The same tableNames list is cleared, refilled and returned on each call, so a
                // list obtained earlier changes with the next call.
                tableNames.Clear();

                for (int i = 0; i < dataset.Tables.Count; i++) {
                    string name = dataset.Tables[i].TableName;
                    tableNames.Add(name);

                    // 添加到初始化索引中
                    if (!tableIndexes.ContainsKey(name))
                        tableIndexes.Add(name, 0);
                }

                return tableNames;
            }
        }

        /// <summary>
        /// 返回当前dataset的名称
        /// </summary>
        /// <returns></returns>
        public string returnDataSetName() {
            lock (syncRoot) {
                return dataset.DataSetName;
            }
        }

        /// <summary> 
        ///    判断表是否存在 
        /// </summary> 
        /// <param name="tabname"></param> 
        /// <returns></returns> 
        public bool isExistTable(string tabname) {
            lock (syncRoot) {
                for (int i = 0; i < dataset.Tables.Count; i++) {
                    if (dataset.Tables[i].TableName.Equals(tabname)) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 检测要添加的新行数据是否已经在指定表中存在
        /// </summary>
        /// <param name="dataTableName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool isExistRow(string dataTableName, string data) {
            lock (syncRoot) {
                List<Tuple<string, Type>> cols =
                                        getTableColsNameAndDataStruct(dataTableName);
                DataTable dt = returnDataTable(dataTableName);

                // The row text is split as CSV; a width that differs from the table's gives false
                // at once, without scanning the rows.
                List<string> dataAry = CSVHelper.explainCSVRow(data);

                if (cols.Count != dataAry.Count)
                    return false;

                bool eqflag = false;

                // RowsForEach stops at the first row where every cell's text equals the given
                // value, which leaves eqflag true. An empty table runs no callback, so the method
                // returns false.
                RowsForEach(dataTableName, s => {
                    eqflag = true;//初始化，防止第一个比较结果不为true

                    for (int i = 0; i < cols.Count; i++) {
                        // Each cell must equal the given value; "12" does not match a cell "123".
                        if (!s.ItemArray[i].ToString().Equals(dataAry[i])) {
                            eqflag = false;//如果有任何一个比较的值不同就退出比较循环
                            break;
                        }
                    }
                    if (eqflag) return -1;
                    else return 0;
                });
                return eqflag;
            }
        }

        /// <summary>
        /// 根据页码和每页大小进行分页，方便进行界面
        /// </summary>
        /// <param name="dtAll"></param>
        /// <param name="pageNo"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        DataTable getOnePageTable(DataTable dtAll, int pageNo, int pageSize) {
            int total = dtAll.Rows.Count;
            // Example: 25 rows with pageSize 10 give 3 pages; pageNo 5 is clamped to 3 and pageNo
            // 0 to 1.
            int totalPage = getTotalPage(total, pageSize);//计算总页数

            int index = pageNo;
            index = (index > totalPage) ? totalPage : index;
            index = (index <= 0) ? 1 : index;

            DataTable dtTmp = dtAll.Clone();

            // The page covers rows a to b-1. For page 3 that is a = 20 and b = 30, cut to 25, so
            // rows 20 to 24. An empty table gives no rows.
            int a = (index - 1) * pageSize;
            int b = index * pageSize;
            b = b > total ? total : b;

            for (int i = a; i <= b - 1; i++) {
                DataRow drTmp = dtTmp.NewRow();
                DataRow dr = dtAll.Rows[i];
                foreach (DataColumn dc in dtAll.Columns) {
                    // Cells are copied by column name into a row of the cloned schema, so the page
                    // is detached from dtAll.
                    drTmp[dc.ColumnName] = dr[dc.ColumnName];
                }
                dtTmp.Rows.Add(drTmp);
            }

            return dtTmp;
        }

        /// <summary>
        /// 计算总的页数
        /// totalPage = total / pagesize + (total % pagesize > 0 ? 1 : 0);
        /// </summary>
        /// <param name="totalCount">子也对象总记录条数</param>
        /// <param name="pageSize">子页面大小</param>
        /// <returns></returns>
        public int getTotalPage(int totalCount, int pageSize) {
            // Integer division, plus one page for any remainder: 25 rows of 10 give 2 + 1 = 3
            // pages, and 20 rows give 2. A pageSize of zero throws DivideByZeroException.
            int totalPage = totalCount / pageSize + (totalCount % pageSize > 0 ? 1 : 0);
            return totalPage;
        }
        #endregion


        private static object syncRoot = new object();

        #endregion

        #endregion
    }
}
