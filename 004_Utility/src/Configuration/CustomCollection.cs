/*
 * A typed list built on CollectionBase that shows itself in a property grid as one property per
 * element. GetProperties builds a CustomCollectionPropertyDescriptor for each index, and
 * DisplayName and Description hand Name and Detial to the converters that render the collection as
 * text. The other ICustomTypeDescriptor members pass through to TypeDescriptor's default metadata
 * for this instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;

namespace Utility.Configuration
{
    public class CustomCollection<T> : CollectionBase, ICustomTypeDescriptor, IPropertyDisplay
    {
        public string Name ;
        public string Detial ;
        /// <summary>
        /// Both display texts start as the same default and can be replaced through the public
        /// fields.
        /// </summary>
        public CustomCollection() { Name = "参数集"; Detial = "参数集"; }

        public void Add(T emp)
        {
            List.Add(emp);
        }
        public void Remove(T emp)
        {
            List.Remove(emp);
        }

        public T this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if a non-T item was stored through the
                // untyped IList, and a bad index throws ArgumentOutOfRangeException.
                return (T)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public string GetClassName()
        {
            // Passing true makes TypeDescriptor ignore this custom descriptor, so these
            // pass-through calls read default metadata instead of calling back into this class.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor, including the per-index ones, is resolved against the collection
            // itself.
            return this;
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so the element list is the same either way.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // Three items yield descriptors for indexes 0, 1 and 2, and an empty collection yields
            // an empty set. Each descriptor captures an index, and the set is built fresh on every
            // call, so it reflects any adds or removes made before that call.
            PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.List.Count; i++)
            {
                CustomCollectionPropertyDescriptor<T> cpd = new CustomCollectionPropertyDescriptor<T>(this, i);
                pdc.Add(cpd);
            }
            return pdc;
        }


        public string DisplayName()
        {
            return Name;
        }


        public string Description()
        {
            return Detial;
        }
    }

}
