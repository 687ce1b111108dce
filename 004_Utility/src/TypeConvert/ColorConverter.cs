/*
 * Lets a property grid turn typed text into a Color by handing the string to
 * SerializeHelper.DeserializeColor.
 */
namespace Utility.TypeConvert
{
    using System.Drawing;
    using System.ComponentModel;
    using Utility.Configuration;
    //================================================
    public class ColorConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value != null)
            {
                return SerializeHelper.DeserializeColor(value.ToString());
            }
            else
            {
                // A null input yields Color.Black rather than an exception.
                return Color.Black;
            }
        }
    }
}
