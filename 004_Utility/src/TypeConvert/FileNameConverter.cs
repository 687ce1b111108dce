using System.ComponentModel;

namespace Utility.TypeConvert
{
    /// <summary>
    /// Supporting standard values makes the property grid offer a drop-down of the three names.
    /// Exclusivity is not overridden, so other typed text is still accepted.
    /// </summary>
    public class FileNameConverter : StringConverter
    {
        /// <summary>
        /// 標準値のコレクションをサポートするかどうかを示す値を返します。
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>
        /// 常に true。
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        /// <summary>
        /// 標準値のコレクションを返します。
        /// </summary>
        /// <param name="context">コンテキスト情報</param>
        /// <returns>
        /// ファイル名の候補のコレクション
        /// </returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new string[] { "sampleDummy1", "sampleDummy2", "sampleDummy3" });
        }
    }
}
