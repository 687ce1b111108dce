/*
 * Converts objects to DataContractSerializer XML bytes and back, building a new serializer on each
 * call.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Utility.Serialization
{
    public class ObjectDataContractSerializer : IObjectSerializer
    {
        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            // Uses the object's runtime type, so a null object throws here.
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

        public virtual TObject Deserialize<TObject>(byte[] stream)
        {
            // Reading uses TObject instead, so a round trip is reliable when the written runtime
            // type is TObject.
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
