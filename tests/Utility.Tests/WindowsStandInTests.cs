/*
 * Checks that UUID.NewGuid produces RFC 4122 version-1 GUIDs whose timestamps rise and never
 * repeat, and that SetDate accepts a leap-day time but refuses year 1500.
 */
using System;
using System.Linq;
using Utility.NetTime;
using Xunit;

namespace Utility.Tests
{
    /// <summary>UUID and SetDate through the Windows-function stand-in in stubs/win32.</summary>
    public class WindowsStandInTests
    {
        /// <summary>
        /// Rebuilds the 60-bit timestamp from the GUID's little-endian fields. These are time_low
        /// in bytes 0–3, time_mid in bytes 4–5, and time_hi in bytes 6–7 with the version nibble
        /// masked off by 0x0FFF.
        /// </summary>
        static ulong TimeOf(Guid g)
        {
            byte[] b = g.ToByteArray();
            ulong low = BitConverter.ToUInt32(b, 0), mid = BitConverter.ToUInt16(b, 4), high = (ulong)(BitConverter.ToUInt16(b, 6) & 0x0FFF);
            return high << 48 | mid << 32 | low;
        }

        [Fact]
        public void SequentialUuidsAreVersionOneAndGrow()
        {
            Guid[] ids = Enumerable.Range(0, 50).Select(i => UUID.NewGuid()).ToArray();
            // Character 14 of the hyphenated string is the version digit, and the top two bits of
            // byte 8 are the variant, 10 in binary.
            Assert.All(ids, g => Assert.Equal('1', g.ToString()[14]));
            Assert.All(ids, g => Assert.Equal(0x80, g.ToByteArray()[8] & 0xC0));
            for (int i = 1; i < ids.Length; i++) Assert.True(TimeOf(ids[i]) > TimeOf(ids[i - 1]));
            Assert.Equal(50, ids.Distinct().Count());
            Assert.Equal(36, TimeDouble.GetUUID.Length);
        }

        [Fact]
        public void SetDateAcceptsValidDatesOnly()
        {
            Assert.True(UpdataTime.SetDate(new DateTime(2024, 2, 29, 23, 59, 59, 999)));
            Assert.False(UpdataTime.SetDate(new DateTime(1500, 1, 1)));
        }
    }
}
