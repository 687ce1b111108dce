/*
 * Converts between "address:port" text and PGIPEndPoint for TypeDescriptor-based editing. Being an
 * ExpandableObjectConverter, it also lets IPAddress and Port show as sub-properties. ConvertFrom
 * parses and range-checks the text, and ConvertTo formats it back.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;

namespace Utility.TypeConvert
{
    public class IPEndPointConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// コンバーターを使用して指定された型のオブジェクトを変換できるかどうかを示す値を返します。
        /// </summary>
        /// <param name="context">ITypeDescriptorContext型情報の形式コンテキスト</param>
        /// <param name="sourceType">Typeオブジェクト</param>
        /// <returns>
        /// 常に true。
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        /// <summary>
        /// コンバーターを使用して指定された型にオブジェクトを変換できるかどうかを示す値を返します。
        /// </summary>
        /// <param name="context">ITypeDescriptorContext型情報の形式コンテキスト</param>
        /// <param name="destinationType">Typeオブジェクト</param>
        /// <returns>
        /// 常に true。
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return true;
        }

        /// <summary>
        /// 「IPアドレス:ポート番号」形式の文字列をPGIPEndPointに変換します。
        /// </summary>
        /// <param name="context">ITypeDescriptorContext型情報の形式コンテキスト</param>
        /// <param name="culture">カルチャ情報</param>
        /// <param name="value">変換する文字列。ポート番号は最小値0～最大値65535</param>
        /// <returns>
        /// 変換されたPGIPEndPoint
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Input with no colon makes strs[1] throw IndexOutOfRangeException, and a value that
            // is not a string throws InvalidCastException at the cast.
            string[] strs = ((string)value).Split(':');
            // Parsing rejects malformed addresses, and the stored value is the parsed address's
            // ToString form, not the raw input.
            IPAddress iPAddress = IPAddress.Parse(strs[0]);
            int port = Convert.ToInt32(strs[1]);

            if (port < 0 || port > 65535)
            {
                throw new Exception(string.Format("0から65535の範囲で指定してください：{0}", port));
            }

            return new PGIPEndPoint() { IPAddress = iPAddress.ToString(), Port = port };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            try
            {
                PGIPEndPoint endPoint = (PGIPEndPoint)value;
                return string.Format("{0}:{1}", endPoint.IPAddress, endPoint.Port);
            }
            catch (Exception)
            {
                // Any value that is not a PGIPEndPoint, including null, is shown as "?" instead of
                // throwing.
                return "?";
            }
        }
    }
}
