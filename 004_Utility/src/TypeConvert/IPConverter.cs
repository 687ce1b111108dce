/*
 * Validates text entered for an IP property and keeps it as a string in IPAddress's normalized
 * form.
 */
namespace Utility.TypeConvert
{
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms.Design;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    using Utility.Configuration;
    using System.Net;
    //================================================
    public class IPConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Parse throws on null or malformed text; 0:0:0:0:0:0:0:1 is returned as ::1.
            return IPAddress.Parse(value as string).ToString();
        }
    }
}
