/*
 * Defines attributes that carry display text for a member in a Chinese form and an English form.
 * CustomAttibute stores up to three text pairs (name, description, category) at construction and
 * exposes them through read-only properties. UserDescription and UserDisplayName override the
 * standard component-model Description and DisplayName, so each read returns the English or
 * Chinese string according to PropertyStub.IsEN at that moment. Because the flag is checked on
 * every get, changing it switches the text shown without rebuilding any attribute.
 */
using System;
using System.ComponentModel;

namespace Utility.Configuration
{
    /// <summary>
    /// Every constructor assigns all six backing fields and fills any it is not given with an empty
    /// string, so no property returns null unless a null argument is passed in.
    /// </summary>
    public class CustomAttibute : Attribute
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Name">属性名称（Web中使用）</param>
        /// <param name="Description">描述信息（Web中使用）</param>
        /// <param name="Category">分类</param>
        public CustomAttibute(string Name, string Description,string Category,  string NameEN, string DescriptionEN,string CategoryEN)
        {
            this._Name = Name;
            this._Description = Description;
            _NameEN = NameEN;
            _DescriptionEN = DescriptionEN;
            _Category = Category;
            _CategoryEN = CategoryEN;
        }

        /// <summary>
        /// Same as the six-argument form, except that the English category is left empty.
        /// </summary>
        public CustomAttibute(string Name, string Description, string Category, string NameEN, string DescriptionEN)
        {
            this._Name = Name;
            this._Description = Description;
            _NameEN = NameEN;
            _DescriptionEN = DescriptionEN;
            _CategoryEN = "";
            _Category = Category;
        }

        /// <summary>
        /// Only the Chinese name and description are set; all English text and both categories stay
        /// empty.
        /// </summary>
        public CustomAttibute(string Name, string Description)
        {
            this._Name = Name;
            this._Description = Description;
            _NameEN = "";
            _DescriptionEN = "";
            _CategoryEN = "";
            _Category = "";
        }

        public CustomAttibute(string Name)
        {
            this._Name = Name;
            this._Description = "";
            _NameEN = "";
            _DescriptionEN = "";
            _CategoryEN = "";
            _Category = "";

        }

        #endregion

        #region 属性

        public string PropertyName
        {
            get
            {
                return _Name;
            }
        }

        public string PropertyCategory
        {
            get
            {
                return _Category;
            }
        }

        public string PropertyNameEN
        {
            get
            {
                return _NameEN;
            }
        }

        public string PropertyDescription
        {
            get
            {
                return _Description;
            }
        }

        public string PropertyDescriptionEN
        {
            get
            {
                return _DescriptionEN;
            }
        }

        public string PropertyCategoryEN
        {
            get
            {
                return _CategoryEN;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// These private fields are written only by the constructors, so an instance keeps its
        /// values once created.
        /// </summary>
        private string _Name;
        private string _Category;
        private string _NameEN;
        private string _Description;
        private string _DescriptionEN;
        private string _CategoryEN;

        #endregion
    }

    public class UserDescription : DescriptionAttribute
    {
        private string _Description;
        private string _DescriptionEN;

        public UserDescription(string Description, string DescriptionEN)
        {
            _Description = Description;
            _DescriptionEN = DescriptionEN;
        }

        public override string Description //重载Description以满足国际化要求
        {
            get
            {
                // When PropertyStub.IsEN is true the English text is returned, otherwise the
                // Chinese text; the base class's own description value is not consulted.
                if (PropertyStub.IsEN) return _DescriptionEN;
                return _Description;
            }
        }
    }

    public class UserDisplayName : DisplayNameAttribute
    {
        private string _DisplayName;
        private string _DisplayNameEN;

        public UserDisplayName(string DisplayName, string DisplayNameEN)
        {
            _DisplayName = DisplayName;
            _DisplayNameEN = DisplayNameEN;
        }

        public override string DisplayName //重载DisplayName以满足国际化要求
        {
            get
            {
                // The text is chosen the same way as in UserDescription: English when
                // PropertyStub.IsEN is true, Chinese otherwise.
                if (PropertyStub.IsEN) return _DisplayNameEN;
                return _DisplayName;
            }
        }
    }
}
