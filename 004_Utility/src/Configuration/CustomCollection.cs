using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Utility.Configuration
{
    /// <summary>
    /// Typed list that a property editor expands, showing each element as its own row instead of
    /// showing the collection's own members.
    /// </summary>
    public class CustomCollection<T> : CollectionBase, ICustomTypeDescriptor, IPropertyDisplay
    {
        public string Name ;
        public string Detial ;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomCollection() { Name = "参数集"; Detial = "参数集"; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(T emp)
        {
            List.Add(emp);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(T emp)
        {
            List.Remove(emp);
        }

        public T this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The cast throws if an element of another type was put in through the untyped
                // List.
                return (T)List[index];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                List[index] = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Always this collection, even for descriptors that stand for one element.
            return this;
        }

        /// <summary>
        /// The attribute filter is ignored, so the editor gets one row per element whatever it asks
        /// for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyDescriptorCollection GetProperties()
        {
            // Each descriptor holds only the index, so adding or removing elements after this call
            // can shift or invalidate earlier rows; an empty collection yields no rows.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.List.Count; i++)
            {
                CustomCollectionPropertyDescriptor<T> cpd = new CustomCollectionPropertyDescriptor<T>(this, i);
                pdc.Add(cpd);
            }
            return pdc;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DisplayName()
        {
            return Name;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Description()
        {
            return Detial;
        }
    }

}
