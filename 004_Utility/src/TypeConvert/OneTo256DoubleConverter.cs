/*
 * Double converter that parses with the base DoubleConverter and throws when the number lies
 * outside 0 to 256 rather than adjusting it.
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
    public class OneTo256DoubleConverter : DoubleConverter
    {
        private const double MIN_VAL_ALLOWED = 0;
        private const double MAX_VAL_ALLOWED = 256;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            double value_defined = (double)base.ConvertFrom(context, culture, value);
            // Both bounds are inclusive: 0 and 256 pass, while -0.1 or 256.5 throws.
            if ((value_defined < MIN_VAL_ALLOWED) || (value_defined > (double)MAX_VAL_ALLOWED))
            {
                // A plain Exception carries the message to whatever called ConvertFrom.
                throw new Exception("The value is not between " + MIN_VAL_ALLOWED + " and " + MAX_VAL_ALLOWED + ".");
            }
            return value_defined;
        }
    }
}
