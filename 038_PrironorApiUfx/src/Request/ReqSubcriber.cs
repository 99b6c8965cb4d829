/*
 * Builds subscribe and unsubscribe request packets for the T2 packer, and lets queued requests of
 * the same kind be combined. Each class declares its field headers and then adds values row by
 * row. When its list is empty it writes one row taken from its own properties. Otherwise it writes
 * one row per list entry. A caller sets the properties, may fold other requests into one through
 * Merge (which adds or removes list entries), and then calls InitParams with a packer. GetKey
 * gives branch number followed by fund account as a grouping string. Values must be added in the
 * same order as the fields declared just before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Subscription request: the properties supply the per-account columns, and list supplies the
    /// entry that varies from row to row.
    /// </summary>
    public class ReqSubcriber : IApiMcReq
    {

        #region IT2Packer 成员

        public int RequestID { get; set; }
        //
        // 摘要:
        //     操作站点(dwOpBranchNo|
        //
        // 值:
        //     操作站点
        public int OpBranchNo { get; set; }

        //
        // 摘要:
        //     委托方式(dwOpEntrustWay|
        //
        // 值:
        //     委托方式
        public char OpEntrustWay { get; set; }

        //
        // 摘要:
        //     操作站点(dwOpStation)
        //
        // 值:
        //     操作站点
        public string OpStation { get; set; }

        //
        // 摘要:
        //     分支机构代码(dwBranchNo|
        //
        // 值:
        //     分支机构代码
        public int BranchNo { get; set; }

        //
        // 摘要:
        //     客户密码(szPassword|
        //     当设置“操作方式”为“委托保存密码时”要求密码强度为高，
        //
        // 值:
        //     客户密码(szPassword|
        public string Password { get; set; }

        //
        // 摘要:
        //     用户令牌(szUserToken)
        //
        // 值:
        //     用户令牌
        public string UserToken { get; set; }

        //
        // 摘要:
        //     操作员代码(szOperatorNo|
        //
        // 值:
        //     操作员代码
        public string OperatorNo { get; set; }

        //
        // 摘要:
        //     交易账号(szFundAccount|
        //
        // 值:
        //     交易账号
        public string FundAccount { get; set; }

        //
        // 摘要:
        //     请求类型(dwIssueType|
        //     10006-下单回报
        //     10008-市场状态
        //
        // 值:
        //     请求类型(dwIssueType|
        public int IssueType { get; set; }
        //
        // 摘要:
        //     请求串(szPositionStr|
        //     格式 ："内部产品序列|..."
        //
        // 值:
        //     请求串(szPositionStr|
        public string PositionStr { get; set; }
        //
        // 摘要:
        //     未发送标志(cNoReportFlag|
        //     1-不发送历史成交 0-发送历史成交
        //
        // 值:
        //     未发送标志(cNoReportFlag|
        public char NoReportFlag { get; set; }
        //维度1：交易所类型：1-上海，2-深圳
        public string ExchangeType { get; set; }



        //批次  手动置空 重要
        public List<string> list { get; set; }

        /// <summary>
        /// Fixed function number sent for this request; ReqUnSubcribe uses its own, 620002.
        /// </summary>
        public int FunctionID { get { return 620001; } }

        /// <summary>
        /// Starts with an empty list, so InitParams takes the single-row path until entries are
        /// added directly or through Merge; NoReportFlag defaults to '1' unless the caller sets it.
        /// </summary>
        public ReqSubcriber()
        {
            list = new List<string>();
            NoReportFlag = '1';
        }


        #endregion

        /// <summary>
        /// Declares fields and fills values through the packer; t2 is not read. The path depends on
        /// whether list has entries, and the two paths order the columns differently (szOperatorNo
        /// comes before szPassword only in the list path), so a change to one layout does not carry
        /// over to the other.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Empty list: a single row of thirteen fields built entirely from the properties.
            if (list.Count == 0)
            {
                //参考下发受托接口文档
                packer.AddField("dwOpBranchNo", T2PackerFieldType.TYPE_INT, 16000000, 4);    //操作站点
                packer.AddField("dwOpEntrustWay", T2PackerFieldType.TYPE_CHAR, 16000000, 4); // 委托方式
                packer.AddField("dwOpStation", T2PackerFieldType.TYPE_STRING, 16000000, 4); //操作站点
                packer.AddField("dwBranchNo", T2PackerFieldType.TYPE_INT, 16000000, 4); //分支机构代码
                packer.AddField("szPassword", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户密码
                packer.AddField("szUserToken", T2PackerFieldType.TYPE_STRING, 16000000, 4); //用户令牌
                packer.AddField("szFundAccount", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易账号
                packer.AddField("szCustomCode", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户代码
                packer.AddField("szStockAccount", T2PackerFieldType.TYPE_STRING, 16000000, 4); //证券账户
                packer.AddField("szOperatorNo", T2PackerFieldType.TYPE_STRING, 16000000, 4); //操作员代码
                packer.AddField("dwIssueType", T2PackerFieldType.TYPE_INT, 16000000, 4); //请求类型：10006-下单回报
                packer.AddField("szPositionStr", T2PackerFieldType.TYPE_STRING, 16000000, 4); //请求串
                packer.AddField("cNoReportFlag", T2PackerFieldType.TYPE_CHAR, 16000000, 4); //未发送标志：1-不发送历史成交 0-发送历史成交


                // Values are positional and match the AddField calls above one for one;
                // FundAccount is written three times to fill szFundAccount, szCustomCode and
                // szStockAccount.
                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.BranchNo);
                packer.AddValue(this.Password);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.OperatorNo);
                packer.AddValue(this.IssueType);
                packer.AddValue(this.PositionStr);
                packer.AddValue(this.NoReportFlag);
            }
            else
            {
                // List path: sixteen columns, thirteen common ones plus three chosen by IssueType
                // below.
                packer.AddField("dwOpBranchNo", T2PackerFieldType.TYPE_INT, 16000000, 4);    //操作站点
                packer.AddField("dwOpEntrustWay", T2PackerFieldType.TYPE_CHAR, 16000000, 4); // 委托方式
                packer.AddField("dwOpStation", T2PackerFieldType.TYPE_STRING, 16000000, 4); //操作站点
                packer.AddField("dwBranchNo", T2PackerFieldType.TYPE_INT, 16000000, 4); //分支机构代码
                packer.AddField("szOperatorNo", T2PackerFieldType.TYPE_STRING, 16000000, 4); //操作员代码
                packer.AddField("szPassword", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户密码
                packer.AddField("szUserToken", T2PackerFieldType.TYPE_STRING, 16000000, 4); //用户令牌
                packer.AddField("szFundAccount", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易账号
                packer.AddField("szCustomCode", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户代码
                packer.AddField("dwIssueType", T2PackerFieldType.TYPE_INT, 16000000, 4); //请求类型：10006-下单回报
                packer.AddField("szPositionStr", T2PackerFieldType.TYPE_STRING, 16000000, 4); //请求串
                packer.AddField("cNoReportFlag", T2PackerFieldType.TYPE_CHAR, 16000000, 4); //未发送标志：1-不发送历史成交 0-发送历史成交
                packer.AddField("szExchangeType", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易所代码
                // For IssueType 10003 or 33102 the trailing columns are szInstrumentID,
                // szDirection, szOrderRef; for any other type, such as 10006, they are szBSFlag,
                // szInstrumentID, szOrderRef.
                if (this.IssueType == 10003 || this.IssueType == 33102)
                {
                    packer.AddField("szInstrumentID", T2PackerFieldType.TYPE_STRING, 16000000, 4); //证券代码
                    packer.AddField("szDirection", T2PackerFieldType.TYPE_STRING, 16000000, 4); //委托方向
                    packer.AddField("szOrderRef", T2PackerFieldType.TYPE_STRING, 16000000, 4); //报单引用
                }
                else
                {
                    packer.AddField("szBSFlag", T2PackerFieldType.TYPE_STRING, 16000000, 4); //报单方向
                    packer.AddField("szInstrumentID", T2PackerFieldType.TYPE_STRING, 16000000, 4); //证券代码
                    packer.AddField("szOrderRef", T2PackerFieldType.TYPE_STRING, 16000000, 4); //报单引用
                }
                //遍历bar
                foreach (string item in list)
                {
                    // One row per list entry, and every row repeats the same property values, so
                    // only the entry tells rows apart; with list = {"A","B"} the packer receives
                    // two rows of sixteen values.
                    packer.AddValue(this.OpBranchNo);
                    packer.AddValue(this.OpEntrustWay);
                    packer.AddValue(this.OpStation);
                    packer.AddValue(this.BranchNo);
                    packer.AddValue(this.OperatorNo);
                    packer.AddValue(this.Password);
                    packer.AddValue(this.UserToken);
                    // FundAccount fills both szFundAccount and szCustomCode in this layout.
                    packer.AddValue(this.FundAccount);
                    packer.AddValue(this.FundAccount);
                    packer.AddValue(this.IssueType);
                    packer.AddValue(this.PositionStr);
                    packer.AddValue(this.NoReportFlag);
                    packer.AddValue(this.ExchangeType);
                    // The same entry string fills all three trailing columns, whichever layout was
                    // chosen above.
                    packer.AddValue(item);
                    packer.AddValue(item);
                    packer.AddValue(item);
                }
            }
        }

        /// <summary>
        /// Delegates to the virtual GetSelfKey so a subclass can supply a different key.
        /// </summary>
        public string GetKey()
        {
            return GetSelfKey();
        }
        public virtual string GetSelfKey()
        {
            // Adding an int to a string concatenates: BranchNo 12 with FundAccount "345" gives
            // "12345", and a null FundAccount gives just "12".
            return BranchNo + FundAccount;
        }
        /// <summary>
        /// Folds another request's list into this one: mode Merge adds entries not yet present,
        /// MergeDel removes entries that are present, and any other mode leaves list unchanged.
        /// None of the other request's properties are copied.
        /// </summary>
        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            //格式化传递过来的包，和集合list转换，两种类包自己都合并
            if (mod == ReqMergeType.Merge)
            {
                //遍历req集合
                foreach (string item in req.list)
                {
                    // The Contains check keeps list free of duplicates as long as entries only
                    // arrive here, so a single Remove in MergeDel is enough to drop an entry.
                    if (!this.list.Contains(item)) list.Add(item);
                }
            }


            if (mod == ReqMergeType.MergeDel)
            {
                //遍历req集合
                foreach (string item in req.list)
                {
                    // List.Remove drops the first matching entry.
                    if (this.list.Contains(item)) list.Remove(item);
                }
            }
        }
    }

    //20100922 add

    public class ReqUnSubcribe : IApiMcReq
    {
        #region IT2Packer 成员

        public int RequestID { get; set; }

        /// <summary>
        /// dwIssueType|
        /// 10009-分红派息
        /// 10010-消息
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// dwBranchNo
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }


        /// <summary>
        /// szFundAccount
        /// 交易账号
        /// </summary>
        public string FundAccount { get; set; }

        //批次  手动置空 重要
        public List<string> list { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// Fixed function number sent for unsubscribe requests.
        /// </summary>
        public int FunctionID { get { return 620002; } }

        /// <summary>
        /// An empty list selects the four-column single-row path in InitParams until entries are
        /// added.
        /// </summary>
        public ReqUnSubcribe()
        {
            list = new List<string>();
        }


        #endregion


        /// <summary>
        /// Same two-path layout as ReqSubcriber.InitParams but with fewer columns. Every column
        /// here is declared as a string field, and t2 is not read.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Empty list: one row of four values from the properties, with FundAccount filling
            // both account columns.
            if (list.Count == 0)
            {
                //参考下发受托接口文档
                packer.AddField("dwIssueType", T2PackerFieldType.TYPE_STRING, 16000000, 4); //请求类型
                packer.AddField("dwBranchNo", T2PackerFieldType.TYPE_STRING, 16000000, 4); //分支机构代码
                packer.AddField("szFundAccount", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易账号
                packer.AddField("szCustomCode", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户代码


                packer.AddValue(this.IssueType);
                packer.AddValue(this.BranchNo);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.FundAccount);
            }
            else
            {
                // BeginPack is called only on this path, before the six fields are declared.
                packer.BeginPack();

                //参考下发受托接口文档
                packer.AddField("dwIssueType", T2PackerFieldType.TYPE_STRING, 16000000, 4); //请求类型
                packer.AddField("dwBranchNo", T2PackerFieldType.TYPE_STRING, 16000000, 4); //分支机构代码
                packer.AddField("szFundAccount", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易账号
                packer.AddField("szCustomCode", T2PackerFieldType.TYPE_STRING, 16000000, 4); //客户代码
                packer.AddField("szExchangeType", T2PackerFieldType.TYPE_STRING, 16000000, 4); //交易所代码
                packer.AddField("szInstrumentID", T2PackerFieldType.TYPE_STRING, 16000000, 4); //证券代码


                //遍历bar
                foreach (string item in list)
                {
                    // One six-value row per entry, with the entry filling both szExchangeType and
                    // szInstrumentID; three entries give three rows.
                    packer.AddValue(this.IssueType);
                    packer.AddValue(this.BranchNo);
                    packer.AddValue(this.FundAccount);
                    packer.AddValue(this.FundAccount);
                    packer.AddValue(item);
                    packer.AddValue(item);
                }
            }
        }

        /// <summary>
        /// Same key rule as ReqSubcriber.GetSelfKey, written inline, so there is no virtual hook
        /// here.
        /// </summary>
        public string GetKey()
        {
            return BranchNo + FundAccount;
        }
        /// <summary>
        /// Same rules as ReqSubcriber.Merge: Merge adds missing entries, MergeDel removes present
        /// ones, and other modes do nothing.
        /// </summary>
        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            //格式化传递过来的包，和集合list转换，两种类包自己都合并
            if (mod == ReqMergeType.Merge)
            {
                //遍历req集合
                foreach (string item in req.list)
                {
                    if (!this.list.Contains(item)) list.Add(item);
                }
            }


            if (mod == ReqMergeType.MergeDel)
            {
                //遍历req集合
                foreach (string item in req.list)
                {
                    if (this.list.Contains(item)) list.Remove(item);
                }
            }
        }
    }
}
