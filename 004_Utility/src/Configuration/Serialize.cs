/*
 * A base class for settings objects that persist themselves to a file through SerializeHelper,
 * keyed by their runtime type. Load returns the instance read from disk rather than filling this
 * one. When the read yields null, it first saves the current values to that file and reads them
 * back. FilePath remembers the last path and drives the parameterless Load and Save, and the color
 * helpers turn a Color into colon-separated text and back.
 */
using System;
using System.Xml.Serialization;
using Utility.Diagnoses;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using obroTia;

namespace Utility.Configuration
{
    /// <summary>
    /// 实现序列化和反序列化基类。
    /// </summary>
    [Serializable]
    public class Serialize
    {
        public static List<string> SeriaList;
        [System.ComponentModel.Browsable(false)]
        private string _filePath;
        [System.ComponentModel.Browsable(false)]
        public string FilePath { get { return _filePath; } set { if (string.IsNullOrEmpty(value)) return; _filePath = value; } }

        /// <summary>
        /// Starting from an empty path leaves the field as "" rather than null when filePath is
        /// empty, because the setter's guard then skips the assignment.
        /// </summary>
        public Serialize(string filePath) { _filePath = ""; this.FilePath = filePath; }
        public Serialize() { _filePath = ""; }

        /// <summary>
        /// Copies values only between properties with equal names and identical types; all others
        /// keep their current values.
        /// </summary>
        private void UpdateValues(object loaded)
        {
            try
            {
                var loadedProperties = Configurator.GetProperties(loaded);
                var ownProperties = Configurator.GetProperties(this);
                foreach (var loadedProperty in loadedProperties)
                {
                    foreach (var ownProperty in ownProperties)
                    {
                        if (loadedProperty.Name != ownProperty.Name) continue;
                        if (loadedProperty.PropertyType == ownProperty.PropertyType)
                        {
                            // Copies the loaded value into the property of the same name; any
                            // failure is swallowed.
                            ownProperty.SetValue(this, loadedProperty.GetValue(loaded, null), null);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Color.Red gives "NamedColor:Red", and Color.FromArgb(128, 10, 20, 30) gives
        /// "ArgbColor:128:10:20:30".
        /// </summary>
        public string SerializeColor(Color color)
        {
            if (color.IsNamedColor)
                return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
            else
                return string.Format("{0}:{1}:{2}:{3}:{4}", ColorFormat.ArgbColor, color.A, color.R, color.G, color.B);
        }

        public Color DeserializeColor(string color)
        {
            string[] s = color.Split(':');
            // The prefix is parsed case-insensitively. An unknown prefix, too few parts or a
            // channel outside 0 to 255 throws, and nothing here catches it.
            switch ((ColorFormat)Enum.Parse(typeof(ColorFormat), s[0], true))
            {
                case ColorFormat.NamedColor:
                    return Color.FromName(s[1]);
                case ColorFormat.ArgbColor:
                    byte a = byte.Parse(s[1]);
                    byte r = byte.Parse(s[2]);
                    byte g = byte.Parse(s[3]);
                    byte b = byte.Parse(s[4]);
                    return Color.FromArgb(a, r, g, b);
                // Any other ColorFormat value, including an undefined number given as the prefix,
                // gives Color.Empty.
                default:
                    {
                        return Color.Empty;
                    }
            }
        }

        public Serialize Load(string filePath)
        {
            try
            {
                // Reads an object of this instance's runtime type. A failed cast or any other
                // failure goes to the catch, which logs the exception and returns null.
                object o = SerializeHelper.Load(GetType(), filePath);
                Serialize s = (Serialize)o;

                if (s != null)
                {
                    // Both this object and the returned one record the path just read.
                    this.FilePath = filePath;
                    s.FilePath = filePath;
                    return s;
                }
                else
                {
                    // When nothing is read, the current values are written to the requested file and
                    // then read back, with short pauses between the steps.
                    ShowAlarm.Delay(100);
                    Save(filePath);
                    ShowAlarm.Delay(100);
                    o = SerializeHelper.Load(GetType(), filePath);
                    UpdateValues(o);
                    this.FilePath = filePath;
                    return (Serialize)o;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        public T Load<T>(string filePath) where T : Serialize
        {
            // The cast throws if the loaded object is not a T, and that exception is not caught
            // here. A failed load gives null, which casts without error.
            return (T)Load(filePath);
        }

        public T Load<T>() where T : Serialize
        {
            return (T)Load();
        }

        public T ReadFrom<T>(string filePath) where T : Serialize
        {
            // An empty path means rereading this object's own file.
            if (string.IsNullOrEmpty(filePath)) filePath = FilePath;
            string formerPath = FilePath;
            Serialize s = Load(filePath);
            // The result keeps the caller's previous path when there was one, so a later Save goes
            // back to the original file. For example, with FilePath "a.cfg", ReadFrom("b.cfg")
            // returns the values from b with FilePath "a.cfg".
            if (!string.IsNullOrEmpty(formerPath) && s != null)
                s.FilePath = formerPath;
            return (T)s;
        }

        public virtual object Load()
        {
            return Load(FilePath);
        }

        /// <summary>
        /// Reports success as a boxed true or false instead of throwing.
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
