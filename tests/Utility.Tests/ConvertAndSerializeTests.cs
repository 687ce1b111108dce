/*
 * Round-trips a sample object through four IObjectSerializer implementations, which xUnit feeds
 * from Serializers. It also checks deep cloning, byte and hex string conversion, bit and list
 * extension methods, enum descriptions and parsing, and time conversions. Part carries
 * Serializable, DataContract and DataMember attributes so that all four serializers can handle it.
 * Mode has one member with a Description and one without.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Utility.ConvertType;
using Utility.Extensions;
using Utility.Serialization;
using Xunit;

namespace Utility.Tests
{
    [Serializable, DataContract]
    public class Part
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public List<int> Sizes { get; set; }
    }

    public enum Mode
    {
        [Description("自动")] Auto = 1,
        Manual = 2
    }

    public class ConvertAndSerializeTests
    {
        /// <summary>
        /// Each row holds one serializer instance, and xUnit runs the theory once per row.
        /// </summary>
        public static IEnumerable<object[]> Serializers()
        {
            yield return new object[] { new ObjectXmlSerializer() };
            yield return new object[] { new ObjectBinarySerializer() };
            yield return new object[] { new ObjectJsonSerializer() };
            yield return new object[] { new ObjectDataContractSerializer() };
        }

        [Theory, MemberData(nameof(Serializers))]
        public void EachSerializerRoundTripsAnObject(IObjectSerializer serializer)
        {
            byte[] bytes = serializer.Serialize(new Part { Name = "bolt", Sizes = new List<int> { 4, 6 } });
            Part back = serializer.Deserialize<Part>(bytes);
            Assert.Equal("bolt", back.Name);
            Assert.Equal(new[] { 4, 6 }, back.Sizes);
        }

        [Fact]
        public void DeepCloneCopiesTheWholeGraph()
        {
            Part p = new Part { Name = "nut", Sizes = new List<int> { 1 } };
            // Adding to the copy's list must leave the original's list at { 1 }, so the list is
            // expected to be copied and not shared.
            Part copy = (Part)CloneHelper.DeepClone(p);
            copy.Sizes.Add(2);
            Assert.Equal("nut", copy.Name);
            Assert.Equal(new[] { 1 }, p.Sizes);
        }

        [Fact]
        public void BytesConvertToTextAndHex()
        {
            Assert.Equal("AB", ConvertBytes.BytesToString(ConvertBytes.StringToBytes("AB")));
            Assert.Equal("中文", ConvertBytes.BytesToString(ConvertBytes.StringToBytes("中文", EncodingType.UTF8), EncodingType.UTF8));
            // Hex parsing accepts a "0x" prefix, spaces and lower case. With the odd-length "ABC",
            // the trailing digit is dropped.
            Assert.Equal(new byte[] { 0x0D, 0x0A, 0xFF }, ConvertBytes.HexStrToByte("0x0D 0A ff"));
            Assert.Equal(new byte[] { 0xAB }, ConvertBytes.HexStrToByte("ABC"));
            Assert.Equal(" 0D 0A", ConvertBytes.ByteToHexStr(new byte[] { 0x0D, 0x0A }));
            // The "2" variants reverse byte order: "1234" becomes 0x34, 0x12, and converting back
            // gives "1234".
            Assert.Equal(new byte[] { 0x34, 0x12 }, ConvertBytes.HexStrToByte2("1234"));
            Assert.Equal("1234", ConvertBytes.ByteToHexStr2(new byte[] { 0x34, 0x12 }));
            Assert.Equal("12345678", ConvertBytes.ByteToHexStr21(ConvertBytes.HexStrToByte21("12345678")));
            byte[] swapped = null;
            // HexBytesHighToLow swaps each pair of bytes, and returns false for an odd count.
            Assert.True(ConvertBytes.HexBytesHighToLow(new byte[] { 1, 2, 3, 4 }, ref swapped));
            Assert.Equal(new byte[] { 2, 1, 4, 3 }, swapped);
            Assert.False(ConvertBytes.HexBytesHighToLow(new byte[] { 1 }, ref swapped));
            Assert.True(ConvertBytes.GetBitValue(0x4, 1));
            Assert.False(ConvertBytes.GetBitValue(0x4, 2));

            Assert.Equal("0aff", new byte[] { 10, 255 }.ToHex().ToLower());
            Assert.True(((byte)0x08).GetBit(3));
            // SetBit, ClearBit and ReverseBit count bits from 0: 0x01 with bit 3 set gives 0x01 |
            // 0x08 = 0x09.
            Assert.Equal(0x09, ((byte)0x01).SetBit(3));
            Assert.Equal(0x01, ((byte)0x09).ClearBit(3));
            Assert.Equal(0x00, ((byte)0x01).ReverseBit(0));
            List<int> list = new List<int>();
            Assert.True(list.IsNullOrEmpty());
            Assert.True(list.AddIfNotContains(3));
            Assert.False(list.AddIfNotContains(3));
            Assert.NotNull(typeof(ConvertBytes).Assembly.GetDirectoryPathOrNull());
        }

        [Fact]
        public void EnumsAndTimesConvert()
        {
            // An enum member without a Description falls back to its name, unless the second
            // argument is false, in which case it gives null.
            Assert.Equal("自动", EnumConvert.GetDescription<DescriptionAttribute>(Mode.Auto));
            Assert.Equal("Manual", EnumConvert.GetDescription<DescriptionAttribute>(Mode.Manual));
            Assert.Null(EnumConvert.GetDescription<DescriptionAttribute>(Mode.Manual, false));
            Assert.Equal(new Dictionary<int, string> { { 1, "Auto" }, { 2, "Manual" } }, EnumConvert.EnumToDictionary(typeof(Mode), e => e.ToString()));
            Assert.Throws<ArgumentException>(() => EnumConvert.EnumToDictionary(typeof(int), e => ""));
            Assert.Equal(Mode.Manual, EnumConvert.ConvertToEnum<Mode>("manual"));
            // ConvertToEnum ignores case ("manual"). Unknown text gives default(Mode), which is 0
            // and not a declared member.
            Assert.Equal(default(Mode), EnumConvert.ConvertToEnum<Mode>("none"));
            Assert.Equal(Mode.Auto, EnumConvert.ConvertToEnum<Mode, int>(1));

            DateTime t = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(t, TimeConverter.DoubleToTime(TimeConverter.TimeToDouble(t)));
            Assert.Equal(t, TimeDouble.ConvertDoubleDateTime(TimeDouble.ConvertDateTimeDouble(t)));
            Assert.Equal(t, TimeDouble.ConvertIntDateTime(TimeDouble.ConvertDateTimeInt(t)));
            // The half second survives the string round trip, so the string format keeps fractions
            // of a second. Text that cannot be parsed gives roughly the current time.
            Assert.Equal(t.AddSeconds(0.5), TimeConverter.StringToTime(TimeConverter.TimeToString(t.AddSeconds(0.5))));
            Assert.True((DateTime.Now - TimeConverter.StringToTime("bad")).TotalSeconds < 5);
            Assert.Contains("*.png", FileFilter.GetImageFilter);
        }
    }
}
