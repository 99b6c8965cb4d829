/*
 * Builds a request that sends one row per entry in list, where every row repeats the same
 * operator, branch, account, password and issue-type values next to its own list entry. InitParams
 * first declares nine fields and then adds values row by row in that same order. The password is
 * sent as bytes through Pwd. Merge adds another request's list entries to this one or removes them
 * from it.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 快速激活发行人账户
    /// </summary>
    public class SubI33105 : IApiMcReq
    {
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 呼叫站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 客户所属机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 个人密码验证方式
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 发行人类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 列表数组
        /// </summary>
        public List <string> list { get; set; }

        public int FunctionID { get { return 620001; } }

        /// <summary>
        /// Returns the issue type as text: IssueType 3 gives "3", so two requests with the same
        /// issue type get the same key.
        /// </summary>
        public string GetKey()
        {
            return IssueType.ToString();
        }

        /// <summary>
        /// 交易密码（加密过密码）
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The values written for each row must follow these nine declarations in the same
            // order, so reordering one side shifts every value into the wrong field.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Declared raw because Pwd supplies a byte array rather than the plain Password
            // string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("issuer_enteam_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Writes one row per list entry, so an empty list sends the field declarations with no
            // rows. list must be set, because a foreach over null throws.
            foreach (var info in list)
            {
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                // Pwd runs the encoding again on each read, so it is recomputed from Password for
                // every row.
                packer.AddValue(Pwd);
                packer.AddValue(UserToken);
                packer.AddValue(FundAccount);
                packer.AddValue(IssueType);
                packer.AddValue(info);
            }
        }

        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            if (mod == ReqMergeType.MergeAdd)
            {
                foreach (var item in req.list)
                {
                    // The Contains check keeps the list free of duplicates: {"A"} merged with
                    // {"A","B"} gives {"A","B"}.
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
            }
            if (mod == ReqMergeType.MergeDel)
            {
                foreach (var item in req.list)
                {
                    // Entries that are not present are skipped: {"A","B"} minus {"A","C"} leaves
                    // {"B"}.
                    if (list.Contains(item))
                    {
                        list.Remove(item);
                    }
                }
            }
        }
    }
}
