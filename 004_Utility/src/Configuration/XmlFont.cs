/*
 * Holds a Font's family name, unit, size and style as plain public fields, and ToFont builds an
 * equivalent Font back from them.
 */
using System.Drawing;

namespace Utility.Configuration
{
    //用来保存字体的类
    public struct XmlFont
    {
        public string FontFamily;
        public GraphicsUnit GraphicsUnit;
        public float Size;
        public FontStyle Style;

        public XmlFont(Font f)
        {
            FontFamily = f.FontFamily.Name;
            GraphicsUnit = f.Unit;
            Size = f.Size;
            Style = f.Style;
        }

        public Font ToFont()
        {
            return new Font(FontFamily, Size, Style, GraphicsUnit);
        }
    }
}
