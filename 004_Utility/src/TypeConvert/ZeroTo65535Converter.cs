/*
 * Integer converter that accepts only 0 to 65535 inclusive and throws for anything else.
 */
namespace Utility.TypeConvert
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms.Design;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    using Utility.Configuration;
    //================================================
    public class ZeroTo65535Converter : Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Convert.ToInt32 is used instead of the base parser, so the culture argument is
            // ignored and a null value becomes 0.
            int value_defined = Convert.ToInt32(value);
            if ((value_defined < 0) || (value_defined > 65535))
            {
                // For 70000 the message names 70000.
                throw new Exception(string.Format("The value {0} is not between 0 and 65535.", value_defined));
            }
            return value_defined;
        }
    }
}
