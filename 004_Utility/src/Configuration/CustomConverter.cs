/*
 * Follows the same expandable converter pattern, but the text for an IPropertyDisplay value comes
 * from Description(), which for CustomCollection is its Detial field. Other conversions use the
 * base converter.
 */
using System;
using System.ComponentModel;

namespace Utility.Configuration
{
    public class CustomConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && (value is IPropertyDisplay))
            {
                IPropertyDisplay so = (IPropertyDisplay)value;
                return so.Description();
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }
    }
}
