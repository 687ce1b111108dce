using System.IO;
using System.Data.Common;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;

namespace Utility.Serialization
{
    public class ObjectBinarySerializer : IObjectSerializer
    {
        private readonly BinaryFormatter formatter;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectBinarySerializer()
        {
            formatter = new BinaryFormatter();
        }

        #region IObjectSerializer Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, obj);
                buffer = ms.ToArray();
                ms.Close();
            }
            return buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TObject Deserialize<TObject>(byte[] stream)
        {
            using (MemoryStream ms = new MemoryStream(stream))
            {
                TObject obj = (TObject)formatter.Deserialize(ms);
                ms.Close();
                return obj;
            }
        }

        #endregion
    }
}
