/*
 * Describes a subscription to the customer account information topic, reporting the fixed issue
 * type 10000 and the topic name. InitFilter writes exactly one filter into the supplied subscribe
 * parameter: FUND_ACCOUNT_LIST with the accounts joined by a separator character when FundAccounts
 * has entries, or OPERATOR_NO otherwise. FundAccounts or OperatorNo must be set before InitFilter
 * runs, because the filter takes their values at that moment.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 客户账户信息话题: 10000
    /// </summary>
    public class Sub10000 : ISubscriber
    {
        /// <summary>
        /// 业务功能代码
        /// </summary>
        public int IssueType
        {
            get { return 10000; }
        }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户权限令牌
        /// </summary>
        public string UserToken { get; set; }

        ///<summary>
        /// 操作员代码
        ///</summary>
        public string OperatorNo { get; set; }

        ///<summary>
        ///资金密码
        ///</summary>
        public string Pwd => Extend.Tool.Decrypt(Password);

        /// <summary>
        /// 资金账户列表
        /// </summary>
        public List<string> FundAccounts = new List<string>();

        ///<inheritdoc cref="ISubscriber.TopicName"/>
        public string TopicName()
        {
            return "CustInfoTopic"; //客户账户信息话题
        }
    
        ///<inheritdoc cref="ISubscriber.InitFilter"/>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            string fundAccountStr = String.Empty;
            // The null-conditional makes a null list compare as false, so a null or empty
            // FundAccounts both fall through to the operator filter.
            if (FundAccounts?.Count > 0)
            {
                char split = (char)2;
                foreach (var fundAccount in FundAccounts)
                {
                    fundAccountStr += fundAccount;
                    fundAccountStr += split;
                }

                // Each account is followed by a separator, so the last one is trimmed. For
                // example, accounts A and B build A,sep,B,sep and end as A,sep,B. TrimEnd also
                // removes any extra trailing separators, such as one left by an empty last
                // account.
                fundAccountStr = fundAccountStr.TrimEnd(split);
                param.SetFilter("FUND_ACCOUNT_LIST", fundAccountStr);
            }
            else
            {
                // An unset OperatorNo is passed on as null.
                param.SetFilter("OPERATOR_NO", OperatorNo);
            }
        }
    }
}
