/*
 * Converts between strings, hexadecimal text and byte arrays, and tests single bits. The text
 * conversions pick a System.Text encoding from an EncodingType value and fall back to
 * Encoding.Default for any value not listed. The hex helpers come in plain and byte-reversed
 * forms. HexStrToByte21 splits text into four-digit groups and reverses each one through
 * HexStrToByte2. ByteToHexStr21 swaps each byte pair and formats it through ByteToHexStr, so the
 * two undo each other. Every member is static and keeps no state.
 */
using System;
using System.Linq;

namespace Utility.ConvertType
{
    public class ConvertBytes
    {
        public static string BytesToString(byte[] bts, EncodingType type = EncodingType.Default)
        {
            switch (type)
            {
                case EncodingType.Default:
                    return System.Text.Encoding.Default.GetString(bts);
                case EncodingType.ASCII:
                    return System.Text.Encoding.ASCII.GetString(bts);
                case EncodingType.UTF32:
                    return System.Text.Encoding.UTF32.GetString(bts);
                case EncodingType.UTF7:
                    return System.Text.Encoding.UTF7.GetString(bts);
                case EncodingType.UTF8:
                    return System.Text.Encoding.UTF8.GetString(bts);
                case EncodingType.Unicode:
                    return System.Text.Encoding.Unicode.GetString(bts);
                default:
                    return System.Text.Encoding.Default.GetString(bts);
            }
        }

        /// <summary>
        /// Defaults to ASCII, while BytesToString defaults to Encoding.Default; the ASCII encoder
        /// writes '?' for characters outside 0–127.
        /// </summary>
        public static byte[] StringToBytes(string str, EncodingType type = EncodingType.ASCII)
        {
            switch (type)
            {
                case EncodingType.Default:
                    return System.Text.Encoding.Default.GetBytes(str);
                case EncodingType.ASCII:
                    return System.Text.Encoding.ASCII.GetBytes(str);
                case EncodingType.UTF32:
                    return System.Text.Encoding.UTF32.GetBytes(str);
                case EncodingType.UTF7:
                    return System.Text.Encoding.UTF7.GetBytes(str);
                case EncodingType.UTF8:
                    return System.Text.Encoding.UTF8.GetBytes(str);
                case EncodingType.Unicode:
                    return System.Text.Encoding.Unicode.GetBytes(str);
                default:
                    return System.Text.Encoding.Default.GetBytes(str);
            }
        }

        /// <summary>
        /// 十六进制字符串转字节数组
        /// </summary>
        /// <param name="hexString">十六进制字符串. 0D0A3132</param>
        public static byte[] HexStrToByte(string hexString)
        {
            // Removes surrounding whitespace, every "0x" or "0X" marker and all spaces, so "0x0D
            // 0x0A" and "0D0A" both give {0x0D, 0x0A}.
            hexString = hexString.Trim();
            hexString = hexString.Replace("0x", "");
            hexString = hexString.Replace("0X", "");
            hexString = hexString.Replace(" ", "");
            // The array is sized before any padding, so an odd trailing digit is dropped: "ABC"
            // gives one byte, 0xAB.
            byte[] returnBytes = new byte[hexString.Length / 2];

            try
            {
                if (hexString.Length % 2 != 0)
                {
                    hexString += " ";//空格  
                }

                for (int i = 0; i < returnBytes.Length; i++)
                    returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                return returnBytes;
            }
            catch (Exception ex)
            {
                // A pair that is not hex makes Convert.ToByte throw; the exception is logged and
                // the bytes parsed so far are returned, with later entries left at 0.
                Utility.Diagnoses.Logger.Log(ex);
                return returnBytes;
            }
        }


        public static byte[] HexStrToByte21(string hexString)
        {
            System.Collections.Generic.List<byte> bts = new System.Collections.Generic.List<byte>();
            int i = 0;
            while (i < hexString.Length)
            {
                // A trailing group shorter than four digits is dropped, and each full group is
                // reversed, so "12345678" gives {0x34, 0x12, 0x78, 0x56}.
                if (hexString.Length < i + 4)
                {
                    break;
                }
                string str = hexString.Substring(i, 4);
                bts.AddRange(HexStrToByte2(str).ToList());
                i += 4;
            }
            return bts.ToArray();
        }


        public static string ByteToHexStr21(byte[] bytes)
        {
            string returnStr = "";
            int i = 0;
            while (i < bytes.Length)
            {
                // An odd final byte has no partner and is skipped.
                if (i + 1 >= bytes.Length)
                {
                    break;
                }
                // Writing the pair swapped and then formatting it turns {0x34, 0x12} into "1234",
                // which is the inverse of HexStrToByte21.
                byte[] bts = new byte[2];
                bts[1] = bytes[i];
                bts[0] = bytes[i + 1];
                // ByteToHexStr puts a space before each byte, so the spaces are removed to give
                // continuous digits.
                returnStr += ByteToHexStr(bts).Replace(" ", "");
                i += 2;
            }

            return returnStr;
        }
        /// <summary>
        /// 十六进制字符串转字节数组,按字节倒序生成新字节数组(09 06显示为 06 09)
        /// </summary>
        /// <param name="hexString">十六进制字符串. 0D0A3132</param>
        public static byte[] HexStrToByte2(string hexString)
        {
            hexString = hexString.Trim();
            hexString = hexString.Replace("0x", "");
            hexString = hexString.Replace("0X", "");
            hexString = hexString.Replace(" ", "");
            // Unlike HexStrToByte, the padding comes before sizing, and there is no catch, so a
            // digit that is not hex throws to the caller.
            if (hexString.Length % 2 != 0) hexString += " ";//空格  
            byte[] returnBytes = new byte[hexString.Length / 2];

            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[returnBytes.Length - i - 1] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
        /// <summary>
        /// 按字节倒序生成新字节数组
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexStr2(byte[] bytes)
        {
            string returnStr = "";
            if (bytes != null)
            {
                // Walks backwards, so {0x06, 0x09} gives "0906", undoing HexStrToByte2; null gives
                // an empty string.
                for (int i = bytes.Length - 1; i >= 0; i--)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }
        /// <summary>
        /// 字节数组转16进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexStr(byte[] bytes)
        {
            // The seed is empty and each byte is prefixed by a space, so {0x0D, 0x0A} gives " 0D
            // 0A" with a leading space; null or empty input gives "".
            return bytes == null ? "" : bytes.Aggregate("", (b, c) => b + " " + c.ToString("X2"));
        }
        /// <summary>
        /// 字节数组转化为数组，两个字节互相交换位置
        /// </summary>
        /// <param name="bts"></param>
        /// <param name="rtnBts"></param>
        /// <returns></returns>
        public static bool HexBytesHighToLow(byte[] bts, ref byte[] rtnBts)
        {
            // On odd length this returns false and leaves rtnBts unchanged; otherwise {1, 2, 3, 4}
            // becomes {2, 1, 4, 3} in a new array.
            if (bts.Length % 2 != 0)
            {
                return false;
            }
            byte[] rBts = new byte[bts.Length];
            for (int i = 0; i < bts.Length / 2; i++)
            {
                rBts[i * 2] = bts[i * 2 + 1];
                rBts[i * 2 + 1] = bts[i * 2];
            }
            rtnBts = rBts;
            return true;
        }
        /// <summary>
        /// 获取 data 下标对应的 bit 是否为0
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bitIndex"></param>
        /// <returns></returns>
        public static bool GetBitValue(uint data, int bitIndex)
        {
            uint flag = 1;
            flag <<= bitIndex;
            // Returns true when the bit is clear: for data 5 (binary 101), index 1 gives true and
            // index 0 gives false. C# masks a uint shift count to its low five bits, so index 32
            // tests bit 0.
            return (flag & data) == flag ? false : true;
        }
    }
}
