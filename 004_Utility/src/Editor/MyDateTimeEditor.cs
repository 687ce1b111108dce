/*
 * Edits a uint count of seconds since the Unix epoch with the DateTime editor, converting to a
 * DateTime and back and dropping fractional seconds.
 */
using System;
using System.ComponentModel.Design;

namespace Utility.Editor
{
    public class MyDateTimeEditor : DateTimeEditor//日期时间编辑器
    {
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DateTime time = (DateTime)base.EditValue(context, provider, new DateTime(1970, 1, 1).AddSeconds((uint)value));
            return (uint)(time - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
