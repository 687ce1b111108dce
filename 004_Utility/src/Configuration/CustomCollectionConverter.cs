/*
 * An expandable type converter that renders any IPropertyDisplay value as text through
 * DisplayName(), so a CustomCollection shows its Name. Other conversions go to
 * ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;

namespace Utility.Configuration
{
    public class CustomCollectionConverter : System.ComponentModel.ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && (value is IPropertyDisplay))
            {
                IPropertyDisplay so = (IPropertyDisplay)value;
                return so.DisplayName();
            }
            else
                return base.ConvertTo(context, culture, value, destType);
        }
    }
}
