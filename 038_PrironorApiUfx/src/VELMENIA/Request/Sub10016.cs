/*
 * Subscribes to the settlement-receipt push topic, filtered to a set of fund accounts that callers
 * add to FundAccounts before InitFilter joins them into one I16 filter value.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 请求 清算交收推送(10016)
    /// </summary>
    public class Sub10016 : ISubscriber
    {
        /// <summary>
        /// 清算交收返回类型
        /// </summary>
        /// <remarks>
        /// 固定设值为 10016
        /// </remarks>
        public int IssueType { get { return 10016; } }
        /// <summary>
        /// 资金账户单号数组
        /// </summary>
        public List<string> FundAccounts;

        /// <summary>
        /// 请求主题
        /// </summary>
        public string TopicName()
        {
            return "VELMENIA.PUSH_SETTLE_RECEIPT";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            string strFundAccounts = string.Empty;
            // Accounts are joined with the 0x02 control character between entries.
            char split = '\x0002';
            foreach (string fundAccount in FundAccounts)
            {
                strFundAccounts += fundAccount;
                strFundAccounts += split.ToString();
            }
            // The trailing separator is removed, so ["A","B"] gives "A\x02B" and an empty list
            // gives an empty filter.
            strFundAccounts = strFundAccounts.TrimEnd(split);
            param.SetFilter("I16", strFundAccounts);
        }

        public Sub10016()
        {
            // Starting with an empty list lets InitFilter loop without a null check.
            FundAccounts = new List<string>();
        }
    }
}
