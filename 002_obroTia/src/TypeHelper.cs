/*
 * Maps a type name to a Type, ignoring case and surrounding spaces, and throws for names it does
 * not list.
 */
using System;

namespace obroTia
{
    public class TypeHelper
    {
        /// <summary>
        /// 类型名（如 "String"、"Int"、"DateTime"，不区分大小写）转换为类型。
        /// </summary>
        public static Type strToType(string name)
        {
            // A null name becomes empty, which matches no case and so throws ArgumentException;
            // for example, " Int32 " is trimmed and lowered to "int32", which gives int.
            switch ((name ?? "").Trim().ToLower())
            {
            case "string": return typeof(string);
            case "int": case "int32": return typeof(int);
            // Only the spellings listed here are known: "int16" gives short, but "short", "ulong"
            // and "float" fall to the default.
            case "int16": return typeof(short);
            case "int64": case "long": return typeof(long);
            case "char": return typeof(char);
            case "ushort": case "uint16": return typeof(ushort);
            case "uint": case "uint32": return typeof(uint);
            case "uint64": return typeof(ulong);
            case "double": return typeof(double);
            case "decimal": return typeof(decimal);
            case "byte": return typeof(byte);
            case "bool": return typeof(bool);
            case "datetime": return typeof(DateTime);
            default: throw new ArgumentException("未知的类型名：" + name);
            }
        }
    }
}
