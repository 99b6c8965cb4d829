/*
 * Describes a subscription request with issue type 33118, sent under function 620001. Each entry
 * of its list fills con_material_stock_no in one packed set of values. InitParams declares eleven
 * fields and then, for every entry, appends the shared operator, branch, credential and account
 * values, followed by the entry, '*' and "00000000". Merge grows or shrinks the list from another
 * request's list depending on the mode. GetKey returns only the issue type, so every instance
 * gives the same key.
 */
using System;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{

    public class SubI33118 : IApiMcReq 
    {
		/// <summary>
		/// 请求ID
		/// </summary>
		private int _RequestID;
		public int RequestID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._RequestID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._RequestID = value; }
        }

		/// <summary>
		/// 操作机构
		/// </summary>
		private int _OpBranchNo;
		public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._OpBranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._OpBranchNo = value; }
        }

		/// <summary>
		/// 委托方式
		/// </summary>
		private char _OpEntrustWay;
		public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._OpEntrustWay; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._OpEntrustWay = value; }
        }

		/// <summary>
		/// 操作站点
		/// </summary>
		private string _OpStation;
		public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._OpStation; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._OpStation = value; }
        }

		/// <summary>
		/// 分支机构
		/// </summary>
		private int _BranchNo;
		public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._BranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._BranchNo = value; }
        }

		/// <summary>
		/// 资金帐号(13位)
		/// </summary>
		private string _FundAccount;
		public string FundAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._FundAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._FundAccount = value; }
        }

		/// <summary>
		/// 交易密码
		/// </summary>
		private string _Password;
		public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._Password; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._Password = value; }
        }

		/// <summary>
		/// 身份校验码
		/// </summary>
		private string _UserToken;
		public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._UserToken; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._UserToken = value; }
        }

        public int IssueType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return 33118; }
        }
		/// <summary>
		/// The constructor does not create this list, so a list must be assigned before InitParams
		/// or Merge enumerates or updates it.
		/// </summary>
		private List<string> _list;
		public List<string> list
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._list; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._list = value; }
        }

        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return 620001; }
        }

		[MethodImpl(MethodImplOptions.NoInlining)] 
        public SubI33118()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public string GetKey()
        {
            // The result is "33118" for every instance, because IssueType is constant and nothing
            // else is appended.
            var buffer = new System.Text.StringBuilder(256);
			buffer.Append(this.IssueType.ToString());
            return buffer.ToString();
        }

        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get
            {
                // Recomputed on every read. Password is passed to PwdString2Byte, and that result
                // is passed to EncodeExCSharp. InitParams reads this once per list entry.
                return global::Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(global::Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(this.Password));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Declared raw because the value appended for it is the byte array from Pwd, not the
			// Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// These three fields take the per-entry value and two fixed values. They are declared
			// after issue_type, matching the order of the appends in the loop.
			packer.AddField("con_material_stock_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("second_stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// An empty list leaves all eleven fields declared but appends no values. With two
			// entries, two sets of eleven values are appended that differ only in the
			// con_material_stock_no value.
			foreach (var tmp in this.list)
			{
				packer.AddValue(this.OpBranchNo);
				packer.AddValue(this.OpEntrustWay);
				packer.AddValue(this.OpStation);
				packer.AddValue(this.BranchNo);
				packer.AddValue(this.Pwd);
				packer.AddValue(this.UserToken);
				packer.AddValue(this.FundAccount);
				packer.AddValue(this.IssueType);
				packer.AddValue(tmp);
				// money_type and second_stock_account get the same fixed values in every set, '*'
				// and "00000000".
				packer.AddValue('*');
				packer.AddValue("00000000");
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void Merge(global::Prironor.Api.Ufx.T2Conn.IApiMcReq req, ReqMergeType mod)
        {
			// In Default mode, each entry of req.list that is not already present is appended. For
			// example, [A, B] merged with [B, C] becomes [A, B, C]. If req.list holds [C, C], C is
			// added once, because the second C is found by Contains.
			if (mod == T2Conn.ReqMergeType.Default)
			{
				foreach (var item in req.list)
				{
					if (!this.list.Contains(item))
					{
					    this.list.Add(item);
					}
				}
			}
			// In MergeDel mode, each entry of req.list found here is removed. For example, [A, B,
			// C] with req.list [B, D] becomes [A, C]. A mode that is neither Default nor MergeDel
			// changes nothing.
			if (mod == T2Conn.ReqMergeType.MergeDel)
			{
				foreach (var item in req.list)
				{
					if (this.list.Contains(item))
					{
					    this.list.Remove(item);
					}
				}
			}
        }
    }
}
