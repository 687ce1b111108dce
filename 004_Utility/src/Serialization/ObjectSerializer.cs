/*
 * Converts objects to XmlSerializer bytes and back, building a serializer on each call. It also
 * declares a serializable exception type with the usual three constructors.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Utility.Serialization
{
    public class ObjectXmlSerializer : IObjectSerializer
    {
        public virtual byte[] Serialize<TObject>(TObject obj)
        {
            // XmlSerializer is built for the runtime type, so a null object throws here.
            Type objtype = obj.GetType();

            XmlSerializer ser = new XmlSerializer(objtype);

            byte[] buffer = null;
            using (MemoryStream ms = new MemoryStream())
            {
                ser.Serialize(ms, obj);
                buffer = ms.ToArray();
                ms.Close();
            }

            return buffer;
        }

        public virtual TObject Deserialize<TObject>(byte[] stream)
        {
            // Reading builds the serializer for TObject, so a round trip is reliable when the
            // written type is TObject.
            XmlSerializer ser = new XmlSerializer(typeof(TObject));

            using (MemoryStream ms = new MemoryStream(stream))
            {
                TObject obj = (TObject)ser.Deserialize(ms);
                ms.Close();
                return obj;
            }
        }
    }

    /// <summary>
    /// Marked serializable so instances can be serialized; the constructors pass the message and
    /// inner exception to LException.
    /// </summary>
    [Serializable]
    public class SerializationException : LException
    {
        public SerializationException() { }
        public SerializationException(string message) : base(message) { }
        public SerializationException(string message, Exception innerException) : base(message, innerException) { }

    }
}
