/*
 * Checks serial numbers against character patterns and picks the product type whose pattern fits.
 * A pattern matches when it has the same length as the serial, the serial holds only characters
 * below code 128, and each position is equal or the pattern has % or * there. CheckProductSnOrder
 * runs CheckSn over every pattern of every stored rule in order, so BarCodeStore must be assigned
 * first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace Utility.Security
{
    public class BarCodeRule : IBarCodeRule
    {
        /// <summary>
        /// 条码校验规则
        /// </summary>
        private List<BarCodeRuleArge> barCodeStore;

        /// <summary>
        /// Example: pattern "AB%*9" accepts "ABx79", but "AC179" fails at position 2 with B
        /// expected.
        /// </summary>
        public bool CheckSn(string sn, string order, out string ErrorMsg)
        {
            ErrorMsg = "";

            // An empty pattern accepts any serial.
            if (order == "") return true;

            if (sn.Length != order.Length)
            {
                ErrorMsg = string.Format("序列号{0}长度有错误，请取消该条码的投入", sn, order);
                return false;
            }

            if (IsChinese(sn))
            {
                ErrorMsg = string.Format("序列号{0}包含非法字符", sn);
                return false;
            }

            for (int i = 0; i < order.Length; i++)
            {
                string matchArg = order.Substring(i, 1);
                string snArg = sn.Substring(i, 1);
                if (matchArg == "%" || matchArg == "*" || snArg == matchArg)
                    continue;

                ErrorMsg = string.Format("序列号{0}第{1}位错误，应该为:{2}", sn, i + 1, matchArg);
                return false;
            }

            return true;
        }

        public List<BarCodeRuleArge> BarCodeStore
        {
            get { return barCodeStore; }
            set { barCodeStore = value; }
        }

        public List<BarCodeRuleArge> GetBarCodeStore()
        {
            return BarCodeStore;
        }

        public void SetBarCodeStore(List<BarCodeRuleArge> store)
        {
            BarCodeStore = store;
        }

        public bool CheckProductSnOrder(string sn, ref string type, ref string errorMsg)
        { 
            string[] arrOrder;
            foreach (var order in BarCodeStore)
            {
                // A rule's Order may list several patterns separated by |, comma or 、; empty
                // pieces are dropped.
                arrOrder = order.Order.Split(new string[] { "|", ",", "、" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in arrOrder)
                {
                    // When nothing matches, errorMsg keeps the message from the last failed check;
                    // after a match it is empty. The first matching rule wins.
                    if (!CheckSn(sn, item, out errorMsg))
                        continue;

                    type = order.Type;
                    return true;
                }
            }
            
            return false;
        }

        bool IsChinese(string sn)
        {
            // Any character at code 128 or above counts, not only Chinese ones.
            for (int i = sn.Length - 1; i >= 0; i--)
            {
                if (Convert.ToInt32(Convert.ToChar(sn.Substring(i, 1))) >= Convert.ToInt32(Convert.ToChar(128)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Turns full-width punctuation into ASCII; note that 《》 become square brackets and 【】
        /// become braces.
        /// </summary>
        public string CheckParameterFormate(string res)
        {
            res = res.Replace("，", ",");
            res = res.Replace("？", "?");
            res = res.Replace("《", "[");
            res = res.Replace("》", "]");
            res = res.Replace("：", ":");
            res = res.Replace("“", "\"");
            res = res.Replace("”", "\"");
            res = res.Replace("’", "\'");
            res = res.Replace("；", ";");
            res = res.Replace("】", "}");
            res = res.Replace("【", "{");
            return res;
        }
    }
}
