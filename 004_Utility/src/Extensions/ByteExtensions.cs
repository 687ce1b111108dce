/*
 * Formats bytes as hex or Base64 and reads, sets, clears or toggles single bits, where index 0 is
 * the least significant bit.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace Utility.Extensions
{
    public static class ByteExtensions
    {
        public static string ToHex(this byte b)
        {
            return b.ToString("X2");
        }
        public static string ToHex(this IEnumerable<byte> bytes)
        {
            StringBuilder builder = new StringBuilder();
            // Each byte becomes two uppercase hex digits with no separator, so {0x1F, 0xA0} gives
            // "1FA0" and an empty sequence gives an empty string.
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }
            return builder.ToString();
        }
        /// <summary>
        /// Without this, the method is called as ByteExtensions.ToBase64String(bytes), not as an
        /// extension.
        /// </summary>
        public static string ToBase64String(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }
        public static bool GetBit(this byte b, int index)
        {
            return (int)(b & (byte)(1 << index)) > 0;
        }
        public static byte SetBit(this byte b, int index)
        {
            byte result = (byte)((int)b | 1 << index);
            return result;
        }
        public static byte ClearBit(this byte b, int index)
        {
            // For b = 0x0F and index 1, the mask ~0x02 gives 0x0D.
            byte result = (byte)((int)b & ~(1 << index));
            return result;
        }
        public static byte ReverseBit(this byte b, int index)
        {
            byte result = (byte)((int)b ^ 1 << index);
            return result;
        }
    }
}
