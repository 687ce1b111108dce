/*
 * Turns any object into bytes and back with BinaryFormatter, keeping one formatter for the
 * lifetime of the instance.
 */
using System.IO;
using System.Data.Common;
using System.Runtime.Serialization.Formatters.Binary;

namespace Utility.Serialization
{
    public class ObjectBinarySerializer : IObjectSerializer
    {
        private readonly BinaryFormatter formatter;

        public ObjectBinarySerializer()
        {
            formatter = new BinaryFormatter();
        }

        #region IObjectSerializer Members

        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                // The formatter writes the whole object graph; ToArray returns only the bytes
                // written.
                formatter.Serialize(ms, obj);
                buffer = ms.ToArray();
                ms.Close();
            }
            return buffer;
        }

        public virtual TObject Deserialize<TObject>(byte[] stream)
        {
            using (MemoryStream ms = new MemoryStream(stream))
            {
                // The result is cast to TObject, so bytes that hold another type throw
                // InvalidCastException.
                TObject obj = (TObject)formatter.Deserialize(ms);
                ms.Close();
                return obj;
            }
        }

        #endregion
    }
}
