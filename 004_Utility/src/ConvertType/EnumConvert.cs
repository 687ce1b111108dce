/*
 * Static enum helpers: they read a description attribute from a member, turn an enum type into an
 * integer-to-text dictionary, and parse a string or another value into an enum, falling back to
 * the type's default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Utility.ConvertType
{
    public class EnumConvert
    {

        public static string GetDescription<T>(Enum value, bool nameInstead = true) where T : DescriptionAttribute
        {
            Type type = value.GetType();
            // Enum.GetName gives null for a value with no single defined name, such as an
            // undefined number or a combination of flags, and the method then returns null.
            string name = Enum.GetName(type, value);
            if (name == null)
            {
                return null;
            }
            FieldInfo field = type.GetField(name);

            T attribute = Attribute.GetCustomAttribute(field, typeof(T)) as T;
            // When the member carries no T attribute, nameInstead chooses between the member name
            // and null.
            if (attribute == null && nameInstead == true)
            {
                return name;
            }
            return attribute == null ? null : attribute.Description;
        }

        /// <summary>
        /// 将参数枚举类型中所有枚举值转换为字典,默认值从0开始
        /// 需要注意,枚举类型必须设置枚举值,不能仅定义标识
        /// </summary>
        /// <param name="enumType">要生成字典的枚举类型</param>
        /// <param name="getText">生成枚举项文本的委托方法</param>
        /// <returns>整数键值和枚举项文本的字典</returns>
        public static Dictionary<int, string> EnumToDictionary(Type enumType, Func<Enum, string> getText)
        {
            if (!enumType.IsEnum)
            {
                throw new ArgumentException("参数必须是枚举类型", "enumType");
            }
            // Convert.ToInt32 throws for values outside the int range, and two members that share
            // one value make Add throw on the duplicate key.
            Dictionary<int, string> resultDic = new Dictionary<int, string>();

            //迭代枚举对象的每个枚举值
            foreach (Enum enumValue in Enum.GetValues(enumType))
            {
                //获取值并转化为整数
                int key = Convert.ToInt32(enumValue);
                //获得枚举项的文本值
                string text = getText(enumValue);
                //添加到字典集中
                resultDic.Add(key, text);
            }
            return resultDic;
        }

        /// <summary>  
        /// 根据枚举类型和枚举类型值返回枚举实例  
        /// </summary>  
        /// <typeparam name="T">枚举类型</typeparam>  
        /// <param name="enumStr">枚举类型值</param>  
        /// <returns>枚举实例</returns>  
        public static T ConvertToEnum<T>(string enumStr) where T : struct, IComparable, IFormattable, IConvertible
        {
            T t;
            // Parsing ignores case and also accepts numeric strings; when T is not an enum or
            // parsing fails, new T(), which is zero, is returned. IsEnum is checked first, so
            // TryParse is never reached for a non-enum T.
            return typeof(T).IsEnum && Enum.TryParse(enumStr, true, out t) ? t : new T();
        }
        /// <summary>  
        /// 枚举类型转换  
        /// </summary>  
        /// <typeparam name="T">返回类型</typeparam>  
        /// <typeparam name="T1">原始类型</typeparam>  
        /// <param name="t1">原始值</param>  
        /// <returns>返回结果</returns>  
        public static T ConvertToEnum<T, T1>(T1 t1) where T : struct, IComparable, IFormattable, IConvertible
        where T1 : struct, IComparable, IFormattable, IConvertible
        {
            // This goes through ToString, so an enum source maps by member name and a number maps
            // by value: a member named Red becomes the target's Red whatever its number, while 2
            // becomes the target value 2.
            return ConvertToEnum<T>(t1.ToString());
        }  
    }
}
