/*
 * Keeps settings in an INI-style file by mapping this object's properties through Configurator,
 * and offers typed reads and writes of single keys in the "Base" section through BaseProfile.
 * Whole-file loads and saves lock on _Lock, while single-key reads and writes lock on _Locker. The
 * two kinds of operation therefore do not block each other. ReadProfile sets FileName before
 * Configurator fills the properties. Save(fileName) writes the current file and then copies it to
 * the target. Typed values are stored as lowercase bool text, invariant-culture doubles and
 * strings with "~" turned into "#".
 */
#region

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility.Diagnoses;
using Utility.Extensions;

#endregion


#region

#endregion

namespace Utility.Configuration
{
    [Serializable]
    public class Profile : IConfiguration, IPropertyService
    {
        /// <summary>
        /// Lock for the key-level GetProfile and WriteProfile calls.
        /// </summary>
        private readonly object _Locker;
        /// <summary>
        /// Cache filled by GetConfigInfos; null until a lookup finds at least one property.
        /// </summary>
        protected PropertyInfo[] Infos;
        private readonly object _Lock;
        public static bool TipEnable = true;
        public string FileName = "";

        public string Extension { get; set; }

        /// <summary>
        /// Returns true without checking what ReadProfile did.
        /// </summary>
        public virtual bool Load(string fileName)
        {
            lock (_Lock)
            {
                ReadProfile(fileName);
                return true;
            }
        }

        public virtual bool Load()
        {
            lock (_Lock)
            {
                ReadProfile(FileName);
                return true;
            }
        }

        /// <summary>
        /// FileName must be a non-empty path, since the FileInfo constructor rejects an empty
        /// string; a missing parent directory is created before writing.
        /// </summary>
        public virtual bool Save()
        {
            lock (_Lock)
            {
                var fileInfo = new FileInfo(FileName);
                if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                    fileInfo.Directory.Create();
                return Configurator.PropertiesToSettings(this, this, Extension);
            }
        }

        public virtual bool Save(string fileName)
        {
            lock (_Lock)
            {
                // The directory is created for the target path, but properties are still written
                // to FileName before any copy.
                var fileInfo = new FileInfo(string.IsNullOrEmpty(fileName) ? FileName : fileName);
                if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                    fileInfo.Directory.Create();
                if (!Configurator.PropertiesToSettings(this, this, Extension)) return false;
                // A null or empty fileName, or the current file itself, skips the copy.
                if (fileInfo.FullName != Path.GetFullPath(FileName))
                    File.Copy(FileName, fileName, true);
                return true;
            }
        }

        /// <param name="fileName">为空时,则保存到当前文件(不会关闭当前的文件)</param>
        public void AsySave(string fileName = "")
        {
            // BeginInvoke runs Save on a thread-pool thread and returns at once; EndInvoke is
            // never called, so neither the result nor an exception reaches the caller.
            Func<string, bool> call = Save;
            call.BeginInvoke(fileName, null, null);
        }


        public bool WriteProfile(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            lock (_Locker)
            {
                return BaseProfile.WriteProfile(lpAppName, lpKeyName, lpString, lpFileName);
            }
        }

        public long GetProfile(string lpApplicationName, string lpKeyName, string lpDefault,
            StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            lock (_Locker)
            {
                return BaseProfile.GetProfile(lpApplicationName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
            }
        }

        public Profile()
        {
            _Locker = new object();
            _Lock = new object();
            FileName = "";
        }

        public Profile(string fileName, string extension = "")
        {
            Extension = extension;
            _Locker = new object();
            _Lock = new object();
            // A name without a backslash counts as a bare name: "app" becomes StartupPath\app.ini.
            if (!fileName.Contains(@"\"))
                fileName = Path.Combine(Application.StartupPath, fileName + ".ini");
            ReadProfile(fileName);
        }

        public bool IsExistSettingFile()
        {
            return File.Exists(FileName);
        }

        public void ReadProfile(string fileName)
        {
            FileName = fileName;
            Configurator.SettingsToProperties(this, this, Extension);
        }


        public PropertyInfo[] GetConfigInfos()
        {
            if (Infos != null)
            {
                return Infos;
            }
            var ls = Configurator.GetProperties(this);
            // With no properties, Infos stays null and is returned as null, so every later call
            // scans again.
            if (ls.Count > 0)
            {
                Infos = new PropertyInfo[ls.Count];
                int i = 0;
                foreach (PropertyInfo propertyInfo in ls)
                {
                    Infos[i++] = propertyInfo;
                }
                return Infos;
            }
            return Infos;
        }
        /// <summary>
        /// Never returns null: a missing key reads as "" and gives false. The lowercase compare
        /// accepts "True" and "TRUE" as true.
        /// </summary>
        public bool? GetBoolValue(string boolKey)
        {
            const string appName = "Base";
            var sb = new StringBuilder();
            GetProfile(appName, boolKey, "", sb, 256, FileName);
            return sb.ToString().ToLower() == "true";
        }
        public int? GetIntValue(string intKey)
        {
            const string appName = "Base";
            var sb = new StringBuilder();
            // A missing key yields "0"; a value that does not parse is logged and gives null.
            GetProfile(appName, intKey, "0", sb, 256, FileName);
            var result = sb.ToString();
            try
            {
                return int.Parse(result);
            }
            catch (Exception ex)
            {
                ex.Log();
                return null;
            }
        }
        public double? GetDoubleValue(string doubleKey)
        {
            const string appName = "Base";
            var sb = new StringBuilder();
            // A missing key reads as "0.0" and gives 0.0.
            GetProfile(appName, doubleKey, "0.0", sb, 256, FileName);
            var result = sb.ToString();
            try
            {
                // Parses the invariant form that SetDoubleValue writes, whatever the culture.
                return double.Parse(result, CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ex.Log();
                return null;
            }
        }
        public string GetStringValue(string strKey)
        {
            const string appName = "Base";
            var sb = new StringBuilder();
            GetProfile(appName, strKey, "", sb, 256, FileName);
            // Reverses the "~" to "#" swap of SetStringValue: "a~b" is stored as "a#b" and read
            // back as "a~b". A value stored with a real "#" also comes back with "~".
            sb = sb.Replace("#", "~");
            return sb.ToString();
        }
        public bool SetBoolValue(string boolKey, bool value)
        {
            const string appName = "Base";
            return WriteProfile(appName, boolKey, value.ToString().ToLower(), FileName);
        }
        public bool SetIntValue(string intKey, int value)
        {
            const string appName = "Base";
            return WriteProfile(appName, intKey, value.ToString().ToLower(), FileName);
        }
        public bool SetDoubleValue(string doubleKey, double value)
        {
            const string appName = "Base";
            // Invariant culture writes 1.5 as "1.5" under any locale; ToLower turns an exponent
            // like "1E+20" into "1e+20", which GetDoubleValue still parses.
            return WriteProfile(appName, doubleKey, value.ToString(CultureInfo.InvariantCulture).ToLower(), FileName);
        }
        public bool SetStringValue(string strKey, string value)
        {
            const string appName = "Base";
            // Null is written as an empty value rather than passed on to WriteProfile.
            if (value == null) value = "";
            value = value.Replace("~", "#");
            return WriteProfile(appName, strKey, value, FileName);
        }
    }
}
