/*
 * Lets a settings class decide which of its properties a property grid shows and how they are
 * labelled. PropertyBase answers GetProperties by reflecting over the runtime type and wrapping
 * each chosen PropertyInfo in a PropertyStub. The stub reads and writes the value by reflection
 * and takes its name, description and category first from CustomAttibute, then from the standard
 * component-model attributes. The static IsEN flag, shared by every stub, selects the English
 * texts where they are set.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;

namespace Utility.Configuration
{
    /// <summary>
    /// The members are implemented explicitly, so they are reached only through an
    /// ICustomTypeDescriptor reference, which is how TypeDescriptor and a property grid call them.
    /// </summary>
    public class PropertyBase : ICustomTypeDescriptor
    {
        #region ICustomTypeDescriptor 成员
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            // No default property is reported, so a grid does not preselect one.
            return null;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // The parameterless form delegates to the filtered one with an empty filter.
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[] { });
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            ArrayList al = new ArrayList();
            Type itemType = GetType();
            PropertyInfo[] propInfos = itemType.GetProperties();
            foreach (PropertyInfo pi in propInfos)
            {
                // Keeps only properties declared on the runtime type itself, plus inherited ones
                // of type System.Drawing.Color. For example, a subclass with its own Speed, an
                // inherited Title string and an inherited BackColor Color keeps Speed and
                // BackColor and skips Title.
                if (pi.DeclaringType != itemType && pi.PropertyType.ToString() != "System.Drawing.Color")
                    continue;
                BrowsableAttribute propertyBrowsable = (BrowsableAttribute)Attribute.GetCustomAttribute(pi, typeof(BrowsableAttribute));
                if (propertyBrowsable != null)
                {
                    // A [Browsable(false)] property is dropped unless it is a Color; Color
                    // properties stay listed regardless.
                    if (propertyBrowsable.Browsable || pi.PropertyType.ToString() == "System.Drawing.Color")
                    {
                        // The attributes argument is handed to the descriptor and is not used to
                        // filter the list.
                        PropertyStub pStub = new PropertyStub(pi, attributes);
                        al.Add(pStub);
                    }
                }
                else
                {
                    PropertyStub pStub = new PropertyStub(pi, attributes);
                    al.Add(pStub);
                }
            }
            // The order follows what Type.GetProperties returned.
            PropertyDescriptor[] pdArray = (PropertyDescriptor[])al.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(pdArray);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion
    }

    //
    //  Class to create a custom property
    //
    public class PropertyStub : PropertyDescriptor
    {

        /// <summary>
        /// The wrapped property; every member reads its metadata or value from it.
        /// </summary>
        private PropertyInfo edit;
        public PropertyStub(PropertyInfo edit, Attribute[] attrs)
            : base(edit.Name, attrs)
        {
            this.edit = edit;
        }

        /// <summary>
        /// Because this is static, switching it changes the language of every stub at once, for any
        /// label read after the change.
        /// </summary>
        public static bool IsEN { get; set; }

        /// <summary>
        /// Reset is not supported, and ResetValue below does nothing to match.
        /// </summary>
        public override bool CanResetValue(
            object component) { return false; }


        public override Type ComponentType
        {
            // ReflectedType is the type the PropertyInfo was obtained from, which for PropertyBase
            // is the runtime type of the described object.
            get { return edit.ReflectedType; }
        }

        /// <summary>
        /// Returns the getter's value. When that is null, it returns the DefaultValueAttribute
        /// value if one is declared, and null otherwise. Any exception from the getter, such as one
        /// from a component of the wrong type, also yields null.
        /// </summary>
        public override object GetValue(object component)
        {
            try
            {
                object value = edit.GetValue(component, null);
                if (value != null)
                    return value;

                if (edit != null)
                {
                    DefaultValueAttribute defau = (DefaultValueAttribute)Attribute.GetCustomAttribute(edit, typeof(DefaultValueAttribute));
                    if (defau != null)
                        return defau.Value;
                    return null;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }


        public override void ResetValue(object component) { }
        public override bool IsReadOnly
        {
            // Properties without a setter show as read-only.
            get { return !edit.CanWrite; }
        }
        public override string DisplayName
        {
            get
            {
                if (edit != null)
                {
                    // The label is chosen in this order: CustomAttibute, giving the English name
                    // when IsEN is set and that name is not blank, otherwise the plain name even
                    // if it is blank; then a non-blank DisplayNameAttribute; then the property's
                    // own name.
                    CustomAttibute ca = (CustomAttibute)Attribute.GetCustomAttribute(edit, typeof(CustomAttibute));
                    if (ca != null)
                        if (IsEN && !string.IsNullOrWhiteSpace(ca.PropertyNameEN))
                            return ca.PropertyNameEN;
                        else
                            return ca.PropertyName;
                    else
                    {
                        var displayname = Attribute.GetCustomAttribute(edit, typeof(DisplayNameAttribute));
                        if (displayname != null)
                            if (!string.IsNullOrWhiteSpace((displayname as DisplayNameAttribute).DisplayName))
                                return (displayname as DisplayNameAttribute).DisplayName;
                        return edit.Name;
                    }
                }
                else
                    return base.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                if (edit != null)
                {
                    // Uses the same precedence as DisplayName, and falls back to the base
                    // descriptor's description when no attribute supplies text.
                    CustomAttibute ca = (CustomAttibute)Attribute.GetCustomAttribute(edit, typeof(CustomAttibute));
                    if (ca != null)
                        if (IsEN && !string.IsNullOrWhiteSpace(ca.PropertyDescriptionEN))
                            return ca.PropertyDescriptionEN;
                        else
                            return ca.PropertyDescription;
                    else
                    {
                        var description = Attribute.GetCustomAttribute(edit, typeof(DescriptionAttribute));
                        if (description != null)
                            if (!string.IsNullOrWhiteSpace((description as DescriptionAttribute).Description))
                                return (description as DescriptionAttribute).Description;
                        return base.Description;
                    }
                }
                else
                    return base.Description;
            }
        }

        public override string Category
        {
            get
            {
                // Unlike the name, a blank CustomAttibute category falls through, to
                // CategoryAttribute and then to a fixed default category. For example, with IsEN
                // set, a blank PropertyCategoryEN and a PropertyCategory of "Motion", the result
                // is "Motion".
                CustomAttibute ca;
                if (edit != null)
                {
                    ca = (CustomAttibute)Attribute.GetCustomAttribute(edit, typeof(CustomAttibute));
                    if (ca != null)
                    {
                        if (IsEN && !string.IsNullOrWhiteSpace(ca.PropertyCategoryEN))
                            return ca.PropertyCategoryEN;
                        if (!string.IsNullOrWhiteSpace(ca.PropertyCategory))
                            return ca.PropertyCategory;
                    }
                }
                CategoryAttribute cat = (CategoryAttribute)Attribute.GetCustomAttribute(edit, typeof(CategoryAttribute));
                if (cat != null)
                {
                    return cat.Category;
                }
                return "常规";
            }
        }


        /// <summary>
        /// Returning false tells a property grid that no value differs from its default, so none is
        /// shown in bold.
        /// </summary>
        public override bool ShouldSerializeValue(
            object component) { return false; }


        public override void SetValue(object component, object value)
        {
            // Writes straight through reflection. Unlike GetValue, exceptions from the setter or
            // from a value of the wrong type are not caught here.
            edit.SetValue(component, value, null);
        }


        public override Type PropertyType
        {
            get
            {
                return edit.PropertyType;
            }
        }
    }

}
