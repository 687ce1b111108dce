namespace Utility.ConvertType
{
	/// <summary>
	/// 字符串编码方式
	/// </summary>
	public enum EncodingType
	{ 
		/// <summary>
		/// Selects the text encoding used when converting between strings and bytes.
		/// </summary>
		ASCII,
		Default,
		Unicode,
		UTF32,
		UTF7,
		UTF8
	}
}
