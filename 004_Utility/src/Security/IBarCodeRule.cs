/*
 * Contract for a store of barcode rules that can be read and replaced as a list, and for checking
 * a serial number against an order.
 */
using System.Collections.Generic;
namespace Utility.Security
{
    public interface IBarCodeRule
    {
        /// <summary>
        /// 获取条码规则
        /// </summary>
        /// <returns></returns>
        List<BarCodeRuleArge> GetBarCodeStore();
        /// <summary>
        /// 设置条码规则
        /// </summary>
        /// <returns></returns>
        void SetBarCodeStore(List<BarCodeRuleArge> store);
        bool CheckSn(string sn, string order, out string ErrorMsg);
    }
}
