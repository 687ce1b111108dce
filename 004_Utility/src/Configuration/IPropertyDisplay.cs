using System;
using System.ComponentModel;


namespace Utility.Configuration
{
    /// <summary>
    /// Supplies the name and help text that a property list shows for an item.
    /// </summary>
    public interface IPropertyDisplay
    {
        /// <summary>
        /// 属性列表中显示的名称
        /// </summary>
        /// <returns></returns>
        String DisplayName();
        /// <summary>
        /// 属性的功能描述
        /// </summary>
        /// <returns></returns>
        String Description();
    }
}
