using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace Utility.Serialization
{
    public class ObjectDataContractSerializer : IObjectSerializer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            Type objtype = obj.GetType();

            DataContractSerializer ser = new DataContractSerializer(objtype);

            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, obj);
                buffer = ms.ToArray();
                ms.Close();
            }

            return buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TObject Deserialize<TObject>(byte[] stream)
        {
            DataContractSerializer ser = new DataContractSerializer(typeof(TObject));

            using (MemoryStream ms = new MemoryStream(stream))
            {
                TObject obj = (TObject)ser.ReadObject(ms);
                ms.Close();
                return obj;
            }
        }
    }
}
