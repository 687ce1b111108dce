using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Utility.TypeConvert
{
    /// <summary>
    /// A plain holder whose setters accept any value. IPEndPointConverter.ConvertFrom checks the
    /// port range before creating one.
    /// </summary>
    public class PGIPEndPoint
    {
        string _ipAddress;
        int _port;

        [TypeConverter(typeof(IPConverter))]
        public string IPAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ipAddress; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ipAddress = value; }
        }

        [TypeConverter(typeof(ZeroTo65535Converter))]
        public int Port
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _port; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _port = value; }
        }
    }
}
