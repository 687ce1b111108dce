/*
 * Describes one element of a CustomCollection<T>, picked by index, as a property so a property
 * grid can list each element. The name is "#index". The display name and description come from the
 * element when it implements IPropertyDisplay. GetValue and SetValue read and write that slot of
 * the collection directly and ignore the component argument.
 */
using System;
using System.ComponentModel;

namespace Utility.Configuration
{
    /// <summary>
    /// CustomCollection&lt;T&gt; 中第 index 个元素的属性描述，PropertyGrid 以此逐项显示和编辑。
    /// </summary>
    public class CustomCollectionPropertyDescriptor<T> : PropertyDescriptor
    {
        private readonly CustomCollection<T> collection;
        private readonly int index;

        public CustomCollectionPropertyDescriptor(CustomCollection<T> coll, int idx)
            : base("#" + idx, null)
        {
            collection = coll;
            index = idx;
        }

        /// <summary>
        /// This is looked up on every access, so a replaced element shows at once; it is null when
        /// the element does not implement IPropertyDisplay.
        /// </summary>
        private IPropertyDisplay Element { get { return collection[index] as IPropertyDisplay; } }

        public override string DisplayName
        {
            get { return Element != null ? Element.DisplayName() : Name; }
        }

        public override string Description
        {
            get { return Element != null ? Element.Description() : ""; }
        }

        public override AttributeCollection Attributes
        {
            get { return new AttributeCollection(null); }
        }

        public override Type ComponentType { get { return collection.GetType(); } }

        public override bool IsReadOnly { get { return false; } }

        public override Type PropertyType { get { return collection[index].GetType(); } }

        /// <summary>
        /// Resetting is not supported: CanResetValue is false and ResetValue does nothing.
        /// </summary>
        public override bool CanResetValue(object component) { return false; }

        public override object GetValue(object component) { return collection[index]; }

        public override void ResetValue(object component) { }

        /// <summary>
        /// The cast throws InvalidCastException when value is not a T.
        /// </summary>
        public override void SetValue(object component, object value) { collection[index] = (T)value; }

        public override bool ShouldSerializeValue(object component) { return true; }
    }
}
