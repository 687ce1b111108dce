/*
 * Converts objects to JSON bytes through DataContractJsonSerializer and back, creating a
 * serializer on each call.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace Utility.Serialization
{
    public class ObjectJsonSerializer : IObjectSerializer
    {
        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            // The contract comes from the runtime type, not from TObject; a null object throws
            // here.
            Type objtype = obj.GetType();

            DataContractJsonSerializer ser = new DataContractJsonSerializer(objtype);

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
            // Deserialization reads with TObject's contract, so serialize and deserialize with the
            // same type for a reliable round trip.
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(TObject));

            using (MemoryStream ms = new MemoryStream(stream))
            {
                TObject obj = (TObject)ser.ReadObject(ms);
                ms.Close();
                return obj;
            }
        }
    }
}
