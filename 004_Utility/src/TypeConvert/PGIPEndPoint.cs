using System.ComponentModel;

namespace Utility.TypeConvert
{
    /// <summary>
    /// Holds an endpoint's address string and port, and its TypeConverter attributes bind
    /// IPConverter and ZeroTo65535Converter to each property for TypeDescriptor-based editing.
    /// </summary>
    public class PGIPEndPoint
    {
        string _ipAddress;
        int _port;

        [TypeConverter(typeof(IPConverter))]
        public string IPAddress
        {
            get { return _ipAddress; }

            set { _ipAddress = value; }
        }

        [TypeConverter(typeof(ZeroTo65535Converter))]
        public int Port
        {
            get { return _port; }

            set { _port = value; }
        }
    }
}
