/*
 * Lists the two ways a color can be written as text: by its name, or as comma-separated ARGB
 * components.
 */
namespace Utility.Configuration
{
    using Utility;
    using System.ComponentModel.Design.Serialization;
    using System.Windows.Forms.Design;
    using System.Drawing.Design;
    using System.Resources;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    public enum ColorFormat // 颜色表示方式
    {
        NamedColor,  // red
        ArgbColor // 255,0,0,0
    }
}
