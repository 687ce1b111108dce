using System;
using System.ComponentModel;

namespace Utility.Editor
{
    /// <summary>
    /// 属性排序键值对
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        /// <summary>
        /// 属性排序
        /// </summary>
        int order = 0;
        /// <summary>
        /// 属性名称
        /// </summary>
        string name;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// 初始属性排序
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="order">属性排序</param>
        public PropertyOrderPair(string name, int order) { this.order = order; this.name = name; }

        /// <summary>
        /// 比较对象相对关系
        /// </summary>
        /// <param name="obj">比较对象</param>
        /// <returns>结果</returns>
        public int CompareTo(object obj)
        {
            // Orders by ascending order value, and equal orders fall back to a culture-sensitive
            // comparison of names. Passing null or a different type throws here.
            int item = ((PropertyOrderPair)obj).order;
            if (item == order)
            {
                string str = ((PropertyOrderPair)obj).name;
                return string.Compare(name, str);
            }
            // A larger order on the other object sorts this one first, so lower order values come
            // earlier in a sorted list.
            if (item > order)
            {
                return -1;
            }
            return 1;
        }

    }
}
