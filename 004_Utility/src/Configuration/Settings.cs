/*
 * Keeps named application settings of four value types (int, string, bool, double) in dictionaries
 * and persists them through a DataSet that has one keyed table per type. Callers read and write
 * only the dictionaries through the Get, Set and Remove methods. Save calls
 * Configurator.PropertiesToSettings, rebuilds the tables from the dictionaries, writes the DataSet
 * as XML with its schema and passes it through Configurator.CompressStream into a .Cache file
 * beside the .ini path. Load reverses this: it prefers the .Cache file and falls back to a plain
 * XML .ini file, merges the rows into the tables, copies them into the dictionaries and ends with
 * Configurator.SettingsToProperties. Both constructors build the tables and load at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Diagnostics;

namespace Utility.Configuration
{
    /// <summary>
    /// Implements IPropertyService, and Save and Load pass this same instance to Configurator as
    /// both of its first two arguments.
    /// </summary>
    public class Settings : IPropertyService
    {
        // 存储结构
        // 应用程序配置信息 
        // int [ParaName,ParaValue]
        // string [ParaName,ParaValue]
        private const string TABLE_INT = "IntTable";
        private const string TABLE_STRING = "StringTable";
        private const string TABLE_BOOL = "BoolTable";
        private const string TABLE_DOUBLE = "DoubleTable";
        /// <summary>
        /// Every table uses column 0 for the name, which is its primary key, and column 1 for the
        /// value. UpdatePropertiesValue and GetPropertiesValue index the columns by position, so
        /// the order set in Init must stay.
        /// </summary>
        private const string COL_NAME = "ParaName";
        private const string COL_VALUE = "ParaValue";

        /// <summary>
        /// These in-memory values hold the current state between Load and Save. Get, Set and Remove
        /// touch only these, and the DataSet is refreshed from them only when Save runs.
        /// </summary>
        private Dictionary<string, int> m_intPropertyValues;
        private Dictionary<string, string> m_stringPropertyValues;
        private Dictionary<string, bool> m_boolPropertyValues;
        private Dictionary<string, double> m_doublePropertyValues;

        /// <summary>
        /// This is the persisted form of the dictionaries, and its DataSet name is Name, which
        /// WriteXml uses as the XML root element.
        /// </summary>
        private DataSet m_properties;

        public bool Reload;

        public static bool TipEnable = true;

        /// <summary>
        /// Extension is passed to Configurator in Save and Load, and the single-argument
        /// constructor leaves it null.
        /// </summary>
        public string Extension { get; private set; }

        private string Name { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// 创建Settings类，参数为：settingName，参数extension
        /// </summary>
        /// <param name="settingName"></param>
        /// <param name="extension"></param>
        public Settings(string settingName, string extension = "")
        {

            Reload = true;

            // The dictionaries must exist before Load runs, because GetPropertiesValue writes into
            // them.
            m_intPropertyValues = new Dictionary<string, int>();
            m_stringPropertyValues = new Dictionary<string, string>();
            m_boolPropertyValues = new Dictionary<string, bool>();
            m_doublePropertyValues = new Dictionary<string, double>();

            Extension = extension;
            Name = settingName;
            FileName = settingName;

            // Init must run before Load so that the typed, keyed tables exist for Merge to match
            // by name. Load's result is discarded here: a missing file leaves empty dictionaries,
            // and a failed read logs the error and leaves empty tables.
            Init();
            Load();
        }

        /// <summary>
        /// 创建Settings类，参数：settingName
        /// </summary>
        /// <param name="settingName"></param>
        public Settings(string settingName)
        {
            Reload = true;
            m_intPropertyValues = new Dictionary<string, int>();
            m_stringPropertyValues = new Dictionary<string, string>();
            m_boolPropertyValues = new Dictionary<string, bool>();
            m_doublePropertyValues = new Dictionary<string, double>();

            // The order of steps is the same as in the other constructor, but Extension and
            // FileName stay null.
            Name = settingName;

            Init();
            Load();
        }

        private void Init()
        {
            // Calling Init again, as Load does after a failed read, replaces the DataSet with a
            // fresh empty one and leaves the dictionaries untouched.
            m_properties = new DataSet(Name);

            var paraTable = new DataTable(TABLE_INT);
            paraTable.Columns.Add(new DataColumn(COL_NAME, typeof(string)));
            paraTable.Columns.Add(new DataColumn(COL_VALUE, typeof(int)));

            m_properties.Tables.Add(paraTable);

            paraTable = new DataTable(TABLE_STRING);
            paraTable.Columns.Add(new DataColumn(COL_NAME, typeof(string)));
            paraTable.Columns.Add(new DataColumn(COL_VALUE, typeof(string)));

            m_properties.Tables.Add(paraTable);

            paraTable = new DataTable(TABLE_BOOL);
            paraTable.Columns.Add(new DataColumn(COL_NAME, typeof(string)));
            paraTable.Columns.Add(new DataColumn(COL_VALUE, typeof(bool)));

            m_properties.Tables.Add(paraTable);

            paraTable = new DataTable(TABLE_DOUBLE);
            paraTable.Columns.Add(new DataColumn(COL_NAME, typeof(string)));
            paraTable.Columns.Add(new DataColumn(COL_VALUE, typeof(double)));

            m_properties.Tables.Add(paraTable);


            // The primary key on ParaName lets Rows.Find look up a row by name and makes adding a
            // second row with the same name throw a ConstraintException. AllowDBNull false makes a
            // null value throw a NoNullAllowedException.
            foreach (DataTable table in m_properties.Tables)
            {
                var keyCol = table.Columns[0];
                table.PrimaryKey = new[] { keyCol };
                var valCol = table.Columns[1];
                valCol.AllowDBNull = false;
            }
        }

        private string GetPropertiesFilePath
        {
            get
            {
                var assem = GetType().Assembly;
                var location = assem.Location;
                var path = Path.GetDirectoryName(location);

                // For an assembly at C:\App\Utility.dll, the Name "Program" (ordinal match) gives
                // C:\App\Utility.ini, and the Name "Camera" gives C:\App\Camera.ini. The directory
                // comes from GetType().Assembly, which is the assembly of the runtime type.
                return string.CompareOrdinal(this.Name, @"Program") == 0 ? Path.ChangeExtension(location, @"ini") : Path.Combine(path, string.Format(@"{0}.ini", this.Name));
            }
        }

        private string RenameExtension(string file)
        {
            // For example, C:\App\Camera.ini becomes C:\App\Camera.Cache, the only file that Save
            // writes.
            return Path.ChangeExtension(file, @"Cache");
        }

        /// <summary>
        /// With read true, each dictionary entry updates the row of the same name or adds a new
        /// row, and rows whose names are not in the dictionary remain. With read false, each table
        /// is cleared and refilled, so the tables mirror the dictionaries exactly. Entries with a
        /// null or empty name are skipped in both modes.
        /// </summary>
        private void UpdatePropertiesValue(bool read)
        {
            if (read)
            {
                var table = m_properties.Tables[TABLE_INT];
                foreach (var pair in m_intPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    var row = table.Rows.Find(pair.Key);
                    if (row != null)
                        row[1] = pair.Value;
                    else
                        table.Rows.Add(pair.Key, pair.Value);
                }

                table = m_properties.Tables[TABLE_STRING];
                foreach (var pair in m_stringPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    var row = table.Rows.Find(pair.Key);
                    // A null string would become DBNull and break the non-null rule set in Init,
                    // so it is stored as an empty string. A value set to null, saved and loaded
                    // again therefore comes back as an empty string.
                    if (row != null)
                        row[1] = string.IsNullOrEmpty(pair.Value) ? string.Empty : pair.Value;
                    else
                        table.Rows.Add(pair.Key, string.IsNullOrEmpty(pair.Value) ? string.Empty : pair.Value);
                }

                table = m_properties.Tables[TABLE_BOOL];
                foreach (var pair in m_boolPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    var row = table.Rows.Find(pair.Key);
                    if (row != null)
                        row[1] = pair.Value;
                    else
                        table.Rows.Add(pair.Key, pair.Value);
                }

                table = m_properties.Tables[TABLE_DOUBLE];
                foreach (var pair in m_doublePropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    var row = table.Rows.Find(pair.Key);
                    if (row != null)
                        row[1] = pair.Value;
                    else
                        table.Rows.Add(pair.Key, pair.Value);
                }

                // Commits the edits so that every row is in the Unchanged state.
                m_properties.AcceptChanges();
            }
            else
            {
                var table = m_properties.Tables[TABLE_INT];
                // Clearing first is what drops names that were removed from the dictionary. For
                // example, after RemoveIntValue("A") the rebuilt IntTable has no row A.
                table.Rows.Clear();

                foreach (var pair in m_intPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    table.Rows.Add(pair.Key, pair.Value);
                }

                table = m_properties.Tables[TABLE_STRING];
                table.Rows.Clear();

                foreach (var pair in m_stringPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    table.Rows.Add(pair.Key, string.IsNullOrEmpty(pair.Value) ? string.Empty : pair.Value);
                }

                table = m_properties.Tables[TABLE_BOOL];
                table.Rows.Clear();

                foreach (var pair in m_boolPropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    table.Rows.Add(pair.Key, pair.Value);
                }

                table = m_properties.Tables[TABLE_DOUBLE];
                table.Rows.Clear();

                foreach (var pair in m_doublePropertyValues)
                {
                    if (string.IsNullOrEmpty(pair.Key)) continue;

                    table.Rows.Add(pair.Key, pair.Value);
                }

                m_properties.AcceptChanges();
            }
        }

        /// <summary>
        /// Copies every table row into the matching dictionary, overwriting entries with the same
        /// name and leaving names absent from the tables untouched. The casts rely on column 1
        /// holding the type that Init gave it.
        /// </summary>
        private void GetPropertiesValue()
        {
            var table = m_properties.Tables[TABLE_INT];
            foreach (DataRow row in table.Rows)
            {
                var key = row[0] as string;
                if (string.IsNullOrEmpty(key)) continue;
                var value = (int)row[1];
                if (!m_intPropertyValues.ContainsKey(key))
                    m_intPropertyValues.Add(key, value);
                else
                    m_intPropertyValues[key] = value;
            }

            table = m_properties.Tables[TABLE_STRING];
            foreach (DataRow row in table.Rows)
            {
                var key = row[0] as string;
                if (string.IsNullOrEmpty(key)) continue;
                var value = row[1] as string;
                if (!m_stringPropertyValues.ContainsKey(key))
                    m_stringPropertyValues.Add(key, value);
                else
                    m_stringPropertyValues[key] = value;
            }

            table = m_properties.Tables[TABLE_BOOL];
            foreach (DataRow row in table.Rows)
            {
                var key = row[0] as string;
                if (string.IsNullOrEmpty(key)) continue;
                var value = (bool)row[1];
                if (!m_boolPropertyValues.ContainsKey(key))
                    m_boolPropertyValues.Add(key, value);
                else
                    m_boolPropertyValues[key] = value;
            }

            table = m_properties.Tables[TABLE_DOUBLE];
            foreach (DataRow row in table.Rows)
            {
                var key = row[0] as string;
                if (string.IsNullOrEmpty(key)) continue;
                var value = (double)row[1];
                if (!m_doublePropertyValues.ContainsKey(key))
                    m_doublePropertyValues.Add(key, value);
                else
                    m_doublePropertyValues[key] = value;
            }
        }

        /// <summary>
        /// 设置整型属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetIntValue(string paraName, int value)
        {
            // Adds the value or overwrites it, so the result is always true. A null name makes the
            // Dictionary throw, and an empty name is kept in memory but skipped when saving.
            if (m_intPropertyValues.ContainsKey(paraName))
                m_intPropertyValues[paraName] = value;
            else
                m_intPropertyValues.Add(paraName, value);

            return true;
        }

        /// <summary>
        /// 获得整型属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <returns></returns>
        public int? GetIntValue(string paraName)
        {
            // Returns null rather than 0 when the name is absent, so callers can tell a missing
            // value from a stored zero.
            if (m_intPropertyValues.ContainsKey(paraName))
                return m_intPropertyValues[paraName];
            else
                return null;
        }

        /// <summary>
        /// 移除整形属性
        /// </summary>
        /// <param name="paraName"></param>
        public void RemoveIntValue(string paraName)
        {
            // Removes the value from memory; the next Save leaves it out of the file.
            if (m_intPropertyValues.ContainsKey(paraName))
            {
                m_intPropertyValues.Remove(paraName);
            }
        }

        /// <summary>
        /// 设置字符串属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetStringValue(string paraName, string value)
        {
            if (m_stringPropertyValues.ContainsKey(paraName))
                m_stringPropertyValues[paraName] = value;
            else
                m_stringPropertyValues.Add(paraName, value);

            return true;
        }

        /// <summary>
        /// 获得字符串属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <returns></returns>
        public string GetStringValue(string paraName)
        {
            // Returns null when the name is absent; a stored null or empty string cannot be told
            // apart from it after a save and load, since both come back as an empty string.
            if (m_stringPropertyValues.ContainsKey(paraName))
                return m_stringPropertyValues[paraName];
            else
                return null;
        }

        /// <summary>
        /// 移除字符串属性
        /// </summary>
        /// <param name="paraName"></param>
        public void RemoveStringValue(string paraName)
        {
            // As with RemoveIntValue, the value disappears from the file only at the next Save.
            if (m_stringPropertyValues.ContainsKey(paraName))
            {
                m_stringPropertyValues.Remove(paraName);
            }
        }

        /// <summary>
        /// 设置布尔属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetBoolValue(string paraName, bool value)
        {
            if (m_boolPropertyValues.ContainsKey(paraName))
                m_boolPropertyValues[paraName] = value;
            else
                m_boolPropertyValues.Add(paraName, value);

            return true;
        }

        /// <summary>
        /// 获得布尔属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <returns></returns>
        public bool? GetBoolValue(string paraName)
        {
            // Returns null when the name is absent, so a missing value is not confused with false.
            if (m_boolPropertyValues.ContainsKey(paraName))
                return m_boolPropertyValues[paraName];
            else
                return null;
        }

        /// <summary>
        /// 设置双精度浮点数属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetDoubleValue(string paraName, double value)
        {
            if (m_doublePropertyValues.ContainsKey(paraName))
                m_doublePropertyValues[paraName] = value;
            else
                m_doublePropertyValues.Add(paraName, value);

            return true;
        }

        /// <summary>
        /// 获得双精度浮点数属性值
        /// </summary>
        /// <param name="paraName"></param>
        /// <returns></returns>
        public double? GetDoubleValue(string paraName)
        {
            // Returns null when the name is absent, distinguishing a missing value from a stored
            // 0.0.
            if (m_doublePropertyValues.ContainsKey(paraName))
                return m_doublePropertyValues[paraName];
            else
                return null;
        }

        private static void OnFail(Exception exp)
        {
            // Writes the time and the full exception text to the Trace error listeners, and
            // neither throws nor shows anything to the user.
            Trace.TraceError("{0} 加载应用程序配置信息出错: {1}",
                DateTime.Now, exp);
        }

        /// <summary>
        /// 获取键
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public List<string> GetKeys(Type t)
        {
            // Returns a new list holding copies of the keys, so changing it does not alter the
            // settings. A type other than the four gives null rather than an empty list.
            var list = new List<string>();
            if (t == typeof (int))
            {
               list.AddRange(m_intPropertyValues.Keys);
               return list;
            }
            if (t == typeof (double))
            {
                list.AddRange(m_doublePropertyValues.Keys);
                return list;
            }
            if (t == typeof(bool))
            {
                list.AddRange(m_boolPropertyValues.Keys);
                return list;
            }
            if (t == typeof(string))
            {
               list.AddRange(m_stringPropertyValues.Keys);
               return list;
            }

            return null;
        }

        /// <summary>
        /// 保存到文件
        /// </summary>
        public bool Save()
        {
            // Saves to the .Cache file derived from the default path; for example, the Name
            // "Camera" writes Camera.Cache next to the assembly.
            return Save(GetPropertiesFilePath);
        }

        /// <summary>
        /// 保存到指定文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool Save(string filePath)
        {
            // If Configurator.PropertiesToSettings returns false, nothing is written and Save
            // returns false.
            if (!Configurator.PropertiesToSettings(this, this, Extension))
                return false;

            // Passing false rebuilds the tables from the dictionaries, so a removed value is not
            // written again.
            UpdatePropertiesValue(false);

            try
            {
                // The XML with its schema is built in memory first, so a WriteXml failure happens
                // before File.Create replaces the old cache file.
                var mem = new MemoryStream();
                m_properties.WriteXml(mem, XmlWriteMode.WriteSchema);
                // The file written always carries the .Cache name and never the filePath itself,
                // and File.Create overwrites any existing file.
                using (var fs = File.Create(RenameExtension(filePath)))
                {
                    // WriteXml leaves the stream at its end, so it is rewound before the
                    // compression step reads it.
                    mem.Position = 0;
                    Configurator.CompressStream(mem, fs);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                // A failure is reported twice, as a warning box to the user and as a trace entry,
                // and the method then returns false instead of throwing.
                MessageBox.Show(e.Message, @"警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                OnFail(e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 从文件加载配置信息
        /// </summary>
        public bool Load()
        {
            return Load(GetPropertiesFilePath);
        }

        /// <summary>
        /// 从指定文件加载配置信息
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool Load(string filePath)
        {
            // Load looks first for the .Cache file written by Save, and a plain .ini at filePath
            // is read only if no cache file exists.
            var cacheFilePath = RenameExtension(filePath);

            if (File.Exists(cacheFilePath))
            {
                var cache = new MemoryStream();

                try
                {
                    using (var fs = File.OpenRead(cacheFilePath))
                    {
                        Configurator.DecompressStream(fs, cache);
                        fs.Close();
                    }
                }
                catch (Exception e)
                {
                    // After a failed read, Init empties the tables while the dictionaries keep
                    // their earlier values, and Load returns false.
                    Init();
                    OnFail(e);
                    return false;
                }

                var myDataSet = new DataSet();

                try
                {
                    // The cache stream is rewound so that ReadXml starts at the first decompressed
                    // byte.
                    cache.Position = 0;
                    // ReadSchema takes the column types from the schema that Save stored in the
                    // file.
                    myDataSet.ReadXml(cache, XmlReadMode.ReadSchema);
                }
                catch (Exception e)
                {
                    Init();
                    OnFail(e);
                    return false;
                }

                // Merge matches tables by name and rows by the ParaName primary key, so a loaded
                // row overwrites the row with the same name while other rows remain.
                m_properties.Merge(myDataSet);

                GetPropertiesValue();

                // The result of Configurator.SettingsToProperties becomes the result of Load.
                return Configurator.SettingsToProperties(this, this, Extension);
            }

            if (File.Exists(filePath))
            {
                var myDataSet = new DataSet();
               
                try
                {
                    // The fallback file is read as uncompressed XML with its schema, the same
                    // layout Save writes before compressing.
                    myDataSet.ReadXml(filePath, XmlReadMode.ReadSchema);
                }
                catch (Exception e)
                {
                    Init();
                    OnFail(e);
                    return false;
                }

                m_properties.Merge(myDataSet);

                GetPropertiesValue();

                return Configurator.SettingsToProperties(this, this, Extension);
            }

            // Finding no file at either path is not a failure: the settings keep their current
            // values and Load returns true.
            return true;
        }
    }
}
