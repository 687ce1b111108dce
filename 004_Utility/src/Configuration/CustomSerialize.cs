/*
 * Persists a configuration object to a file through SerializeHelper and reads it back as the
 * runtime type. Load first tries to deserialize the file. If that gives null, it saves the current
 * instance as defaults, reads the file again and copies matching property values into this
 * instance with _update. The generic Load and ReadFrom overloads only cast that result to the
 * derived type. Save overloads report success as a boxed bool instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Utility.Diagnoses;
using Utility.Extensions;
using obroTia;

namespace Utility.Configuration
{
    [Serializable]
    public class CustomSerialize : PropertyBase
    {
        public static List<string> SeriaList;
        /// <summary>
        /// Starts empty, so a parameterless instance has no target path until one is assigned or a
        /// Load succeeds.
        /// </summary>
        [Browsable(false)] private string _FilePath = "";

        [Browsable(false)]
        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                // Null or empty input is ignored, so an assigned path cannot be cleared and new
                // CustomSerialize(null) keeps the empty default.
                if (string.IsNullOrEmpty(value)) return;
                _FilePath = value;
            }
        }

        public CustomSerialize(string filePath)
        {
            FilePath = filePath;
        }

        public CustomSerialize()
        {
        }

        /// <summary>
        /// Finds matches with nested scans over the two lists from Configurator.GetProperties, so
        /// the cost grows with the product of their lengths.
        /// </summary>
        private void _update(object obj_load)
        {
            try
            {
                var ls_prop = Configurator.GetProperties(obj_load);
                var ls_this = Configurator.GetProperties(this);
                foreach (PropertyInfo item in ls_prop)
                {
                    foreach (PropertyInfo prop_this in ls_this)
                    {
                        if (item.Name != prop_this.Name)
                            continue;
                        // Properties of the same name and type get the loaded value. Any exception
                        // is swallowed by the empty catch.
                        if (item.PropertyType != prop_this.PropertyType)
                            continue;
                        prop_this.SetValue(this, item.GetValue(obj_load, null), null);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On success returns the freshly deserialized object, not this; of this instance only
        /// FilePath changes. Any exception is logged and gives null, including a failed cast when
        /// the file holds an object that is not a CustomSerialize.
        /// </summary>
        public CustomSerialize Load(string filePath)
        {
            try
            {
                var result = SerializeHelper.Load(GetType(), filePath);
                var obj = (CustomSerialize) result;
                if (obj != null)
                {
                    FilePath = filePath;
                    obj.FilePath = filePath;
                    return obj;
                }
                // Otherwise defaults are written to the requested file first, with short pauses
                // around the save, and then the file is read back again.
                ShowAlarm.Delay(100);
                Save(filePath);
                ShowAlarm.Delay(100);
                result = SerializeHelper.Load(GetType(), filePath);
                // This instance also takes the reloaded values, so a caller holding it sees them
                // as well as the returned object.
                _update(result);
                FilePath = filePath;
                return (CustomSerialize) result;
            }
            catch (Exception ex)
            {
               ex.Log();
                return null;
            }
        }

        public T Load<T>(string filePath) where T : CustomSerialize
        {
            return (T) Load(filePath);
        }

        public T Load<T>() where T : CustomSerialize
        {
            return (T) Load();
        }

        public T ReadFrom<T>(string filePath) where T : CustomSerialize
        {
            // An empty argument reuses the current FilePath, so ReadFrom<T>("") reloads the
            // current file.
            if (string.IsNullOrEmpty(filePath)) filePath = FilePath;
            var oldPath = FilePath;
            var result = Load(filePath);
            // Runs only when the old path was empty and something was read; a failed Load gives
            // null.
            if (string.IsNullOrEmpty(oldPath) && result != null)
                result.FilePath = oldPath;
            return (T) result;
        }

        public virtual object Load()
        {
            return Load(FilePath);
        }

        /// <summary>
        /// True means SerializeHelper.Save returned; false means it threw, and the exception is
        /// dropped without logging.
        /// </summary>
        public virtual object Save()
        {
            try
            {
                SerializeHelper.Save(this, FilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as Save(), but writes to filePath and leaves FilePath unchanged.
        /// </summary>
        public object Save(string filePath)
        {
            try
            {
                SerializeHelper.Save(this, filePath);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
