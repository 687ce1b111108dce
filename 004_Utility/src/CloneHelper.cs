/*
 * Deep-copies an object graph by serializing it with BinaryFormatter into a memory stream and
 * deserializing a fresh copy, returned as object.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utility
{
  public  class CloneHelper
    {
        public static object DeepClone<T>(T t1)
        {
            using (Stream stream = new MemoryStream())
            {
                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, t1);
                // Rewind so that Deserialize reads from the start of the bytes just written.
                stream.Seek(0, SeekOrigin.Begin);
                return formatter.Deserialize(stream);
            }
        }
    }
}
