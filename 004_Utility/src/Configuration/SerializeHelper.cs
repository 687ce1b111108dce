/*
 * Saves an object to an XML file with XmlSerializer and loads it back. Saving uses the object's
 * runtime type and loading uses the type the caller passes, so the two must match for a round
 * trip.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace Utility.Configuration
{
    /// <summary>
    /// 设置对象的 XML 文件读写。
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// 按 type 读取 XML 文件；文件不存在时返回 null。
        /// </summary>
        public static object Load(Type type, string path)
        {
            if (!File.Exists(path)) return null;
            // FileShare.Read lets other readers open the file while it is being loaded.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return new XmlSerializer(type).Deserialize(fs);
            }
        }

        /// <summary>
        /// 把对象按其类型写成 XML 文件，必要时创建目录。
        /// </summary>
        public static void Save(object obj, string path)
        {
            // The path is made full first, so a bare file name resolves to the current directory
            // instead of giving an empty directory name.
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // FileMode.Create replaces whatever the file held before.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(obj.GetType()).Serialize(fs, obj);
            }
        }

        /// <summary>
        /// 与 Serialize.DeserializeColor 相同。
        /// </summary>
        public static Color DeserializeColor(string color)
        {
            return new Serialize().DeserializeColor(color);
        }
    }
}
