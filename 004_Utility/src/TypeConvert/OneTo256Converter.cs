/*
 * Integer converter that parses with the base Int32Converter, then pulls the parsed number back
 * when it falls outside the allowed range.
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
    //================================================
    public class OneTo256Converter : Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Base parsing keeps culture handling and its exceptions for non-numeric text.
            object obj = base.ConvertFrom(context, culture, value);
            if (obj == null) return 0;
            int a = (int)obj;
            if (a < 0) a = 1;
            if (a > 256) a = 255;
            return a;
        }
    }
}
