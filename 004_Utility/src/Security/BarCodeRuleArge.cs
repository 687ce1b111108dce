using System;

namespace Utility.Security
{
    /// <summary>
    /// 条码规则：一个产品类型及其序列号掩码。
    /// </summary>
    [Serializable]
    public class BarCodeRuleArge
    {
        /// <summary>
        /// 序列号掩码，多个掩码以 |、, 或 、 分隔；% 与 * 匹配任意一位
        /// </summary>
        public string Order { get; set; }

        /// <summary>
        /// 掩码匹配时 CheckProductSnOrder 返回的产品类型
        /// </summary>
        public string Type { get; set; }
    }
}
