/*
 * Wraps an enum type T with conversions between members, names and int values, and does arithmetic
 * by turning members into ints, adding or subtracting, and converting back. Every Add and Sub goes
 * through the enumToValue and valueToEnum pair. The name and iteration methods read Enum.GetNames
 * and Enum.GetValues for T. The struct constraint does not limit T to enums, so a non-enum T fails
 * at its first Enum call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace obroTia
{
    public class enumHelper<T> where T:struct
    {

        public enumHelper()
        {
    
        }

        public T Add(T data1,T data2) {
            try
            {
                // Example: with Red = 1 and Green = 2, Add(Red, Green) gives 3. ToObject does not
                // check that 3 is a defined member, so an undefined value comes back as an unnamed
                // T.
                int tmp = enumToValue(data1) + enumToValue(data2);
                return valueToEnum(tmp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public T Add(T data1, int data2)
        {
            try
            {
                int tmp = enumToValue(data1) + data2;
                return valueToEnum(tmp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public T Sub(T data1, T data2)
        {
            try
            {
                int tmp = enumToValue(data1) - enumToValue(data2);
                return valueToEnum(tmp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public T Sub(T data1, int data2)
        {
            try
            {
                int tmp = enumToValue(data1) - data2;
                return valueToEnum(tmp);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回元素的总数
        /// </summary>
        public int getEnumCount() {

            // Names are counted, so two names that share one value count twice.
            return this.getNames().Count;
        }


        /// <summary>
        /// 返回枚举元素列表的字符串
        /// </summary>
        public string getEnumItemString() {

            return CSVHelper.createCSVRow(Enum.GetNames(typeof(T)).ToList());
        }

        /// <summary>
        /// 返回枚举元素列表的字符串数组
        /// </summary>
        public string[] getEnumItemArray()
        {
            return Enum.GetNames(typeof(T));
        }


        /// <summary>
        /// 将元素转换为字符串表示
        /// </summary>
        public string valueToString(T data) {
           return Enum.GetName(typeof(T),data);
        }

        /// <summary>
        /// 返回枚举中的所有值
        /// </summary>
        public List<string> getNames() {
            return Enum.GetNames(typeof(T)).ToList();
        }
       
        /// <summary>
        /// 枚举元素转换为整形
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public int enumToValue(T data)
        {

            // For an int-based enum, GetHashCode returns the underlying value itself, and the
            // arithmetic depends on that.
            return data.GetHashCode();
        }


        /// <summary>
        /// 将字符串转换为泛型枚举元素
        /// </summary>
        public T stringToEnum(string v)
        {
            try {
                // Enum.Parse is case-sensitive here and also accepts a numeric string such as "2";
                // an unknown name throws ArgumentException.
                return (T)Enum.Parse(typeof(T), v);
            } catch (Exception ex) {
                throw ex;
            }

        }

        /// <summary>
        /// 多用于将DataTable或DataRow赋值给普通DataTable时，从中获取枚举值。
        /// </summary>
        public int stringToValue(string v)
        {
         
            // The parsed member is unboxed as int, so T's underlying type must be int, or the cast
            // throws InvalidCastException.
            return (int)Enum.Parse(typeof(T),v);
        }


        /// <summary>
        /// 将整形值转换为枚举元素
        /// </summary>
        public T valueToEnum(int v) {
            try {

                return (T)Enum.ToObject(typeof(T), v);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 将整形值转换为枚举字符串
        /// </summary>
        public string valueToString(int v){
            // Returns null when no member has the value v.
            return Enum.GetName(typeof(T), v);
        }

        /// <summary>
        /// 以字符串形式遍历，已有的枚举元素
        /// </summary>
        /// <param name="act"></param>
        public void forEachEnumItem(Action<string> act) {
            // GetValues returns members ordered by value rather than by declaration, and each is
            // unboxed as int, which needs an int-based T.
            foreach (var item in Enum.GetValues(typeof(T))) {
                act(this.valueToString((int)item));
            }
        }

        /// <summary>
        /// 以T类型形式遍历，已有的枚举元素
        /// </summary>
        /// <param name="act"></param>
        public void forEachEnumItemT(Action<T> act)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                // Each value goes to int and back through valueToEnum, which gives the same member
                // as item.
                act(this.valueToEnum((int)item));
            }
        }




    }


}
