/*
 * A type converter that makes an object expandable and returns its properties ordered by
 * PropertyOrderAttribute, which carries an integer order on a property. GetProperties pairs each
 * property name with its order, sorts the pairs and reorders the descriptor collection by the
 * sorted names.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Utility.Editor
{
    public class PropertySorter : ExpandableObjectConverter
    {
        //重写基类的两个方法
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            // Returning true makes callers such as PropertyGrid ask GetProperties for the
            // sub-properties.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            //获取属性集合对象
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedNames = new ArrayList();

            //收集每个属性的名称及其PropertyOrderAttribute中设置的次序
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];

                if (attribute != null)
                {
                    //转换为PropertyOrderAttribute
                    PropertyOrderAttribute tag = (PropertyOrderAttribute)attribute;
                    orderedNames.Add(new PropertyOrderPair(pd.Name, tag.Order));
                }
                else
                {
                    // A property without the attribute sorts as if it had been marked with order
                    // 0.
                    orderedNames.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }

            //对属性进行排序
            orderedNames.Sort();

            //把属性据排序后的次序，写到数组中，以便TypeDescriptor进行处理
            ArrayList names = new ArrayList();
            // The pairs were sorted by PropertyOrderPair's own comparison, which ArrayList.Sort
            // uses. Every name from pdc goes into the array, so the returned collection holds the
            // same properties in the sorted order.
            foreach (PropertyOrderPair pop in orderedNames)
            {
                names.Add(pop.Name);
            }

            //返回对属性重新进行排序后的属性集合对象
            return pdc.Sort((string[])names.ToArray(typeof(string)));
        }
    }

    /// <summary>
    /// 用于设置属性的次序的特性类
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        //私有变量，用于保存设置的属性的次序
        private int _order;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="order">要设置属性的次序</param>
        public PropertyOrderAttribute(int order)
        {
            //根据参数设置私有变量的值
            _order = order;
        }

        /// <summary>
        /// 读取属性的次序
        /// </summary>
        public int Order
        {
            get { return _order; }
        }
    }
}
