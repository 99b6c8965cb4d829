/*
 * Builds the subscription for the queryable fund account topic, with issue type 10001. InitFilter
 * chooses between two filters on the same subscribe parameter. A non-empty FundAccounts list
 * becomes one FUND_ACCOUNT_LIST value with entries separated by character code 2. Otherwise the
 * subscription is narrowed by OPERATOR_NO instead. The list filter and the operator filter are
 * never set together.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 可查询资金账户话题: 10001
    /// </summary>
    public class Sub10001 : ISubscriber
    {
        /// <summary>
        /// 业务功能代码
        /// </summary>
        public int IssueType
        {
            get { return 10001; }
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
            return "FundAccountTopic"; //可查询资金账户话题
        }

        ///<inheritdoc cref="ISubscriber.InitFilter"/>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            string fundAccountStr = String.Empty;
            // A null list, like an empty one, takes the else branch, because the null-conditional
            // comparison yields false.
            if (FundAccounts?.Count > 0)
            {
                char split = (char) 2;
                foreach (var fundAccount in FundAccounts)
                {
                    fundAccountStr += fundAccount;
                    fundAccountStr += split;
                }

                // Concatenation leaves one separator after every account, so a single account X
                // becomes X,sep and trims back to X.
                fundAccountStr = fundAccountStr.TrimEnd(split);
                param.SetFilter("FUND_ACCOUNT_LIST", fundAccountStr);
            }
            else
            {
                // This branch is the fallback when no accounts were given, so OperatorNo should be
                // filled in before InitFilter is called.
                param.SetFilter("OPERATOR_NO", OperatorNo);
            }
        }
    }
}
