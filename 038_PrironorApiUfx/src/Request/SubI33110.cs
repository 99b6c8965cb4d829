/*
 * Describes a subscription request with issue type 33110, sent under function 620001, that names a
 * branch and fund account together with operator and credential data. InitParams declares eight
 * fields and then appends one value for each, in the same order, ending with IssueType. GetKey
 * builds its key from BranchNo and FundAccount alone. The constructor creates an empty list and
 * sets NoReportFlag to '1' before any caller sets properties.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
    public class SubI33110 : IApiMcReq 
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
		/// Position_Str
		/// </summary>
		private string _PositionStr;
		public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._PositionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._PositionStr = value; }
        }

		/// <summary>
		/// 非申请交易类业务
		/// </summary>
		private char _NoReportFlag;
		public char NoReportFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._NoReportFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._NoReportFlag = value; }
        }

		/// <summary>
		/// Starts as the empty list created in the constructor, but the setter can replace it with
		/// any list, including null.
		/// </summary>
		private List<string> _list;
		public List<string> list
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return this._list; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { this._list = value; }
        }

		[MethodImpl(MethodImplOptions.NoInlining)] 
        public SubI33110()
        {
			#region 列表特殊初始化
            this._list = new List<string>();
			#endregion 列表特殊初始化
        // Every new instance starts with NoReportFlag set to '1', and callers change it through
        // the setter.
        this.NoReportFlag = '1';
        }

        public int FunctionID
        {
            // SubI33118 below uses the same function number, so IssueType is the value that tells
            // the two requests apart.
            [MethodImpl(MethodImplOptions.NoInlining)] get { return 620001; }
        }
        public int IssueType
        {
            // This constant is also packed as the last value, under issue_type.
            [MethodImpl(MethodImplOptions.NoInlining)] get { return 33110; }
        }

        /// <summary>
        /// Joins the decimal text of BranchNo and FundAccount with no separator. For example,
        /// BranchNo 12 and FundAccount "3456" give "123456". A null FundAccount appends nothing, so
        /// the key is then just the branch number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public string GetKey()
        {
            // 256 is only the starting capacity, and a longer key still grows the builder.
            var buffer = new System.Text.StringBuilder(256);
			buffer.Append(this.BranchNo.ToString());
			buffer.Append(this.FundAccount);
            return buffer.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
			// The declared types follow the C# types of the properties appended below: int
			// properties go to TYPE_INT, char properties to TYPE_CHAR and strings to TYPE_STRING.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Values go in the exact sequence of the declarations above. Inserting a field means
			// inserting its value at the matching position.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.Password);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.FundAccount);
			packer.AddValue(this.IssueType);
		}

        /// <summary>
        /// The body is empty, so merging another request leaves this one's list and properties as
        /// they were, whatever the mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void Merge(global::Prironor.Api.Ufx.T2Conn.IApiMcReq req, ReqMergeType mod)
        {
        }
    }
}
