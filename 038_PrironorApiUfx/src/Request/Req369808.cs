/*
 * Holds the inputs of one request and writes them into a T2 packer using the same two-step
 * pattern: InitParams first declares nine typed fields, then appends nine values in matching
 * order. The last field is prod_account. FunctionID returns a fixed number, and RequestID stays on
 * the object without being packed. The password is sent only as the bytes produced by Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 港股通资金划拨
	/// </summary>
	public class Req369808 : IApiReq
	{
		/// <summary>
		/// Backing value for RequestID, which InitParams never writes into the packer.
		/// </summary>
		private int _RequestID;
		/// <summary>
		///请求编号
		///</summary>
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _RequestID; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._RequestID = value; }
		}
		
		private int _OpBranchNo;
		/// <summary>
		///发起操作分支号
		///</summary>
		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _OpBranchNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._OpBranchNo = value; }
		}
		
		private char _OpEntrustWay;
		/// <summary>
		///发起委托方式
		///</summary>
		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _OpEntrustWay; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._OpEntrustWay = value; }
		}
		
		private string _OpStation;
		/// <summary>
		///发起站点
		///</summary>
		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _OpStation; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._OpStation = value; }
		}
		
		private int _BranchNo;
		/// <summary>
		///营业部标号
		///</summary>
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _BranchNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._BranchNo = value; }
		}
		
		private string _OperatorNo;
		/// <summary>
		///操作员号
		///</summary>
		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _OperatorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._OperatorNo = value; }
		}
		
		private string _Password;
		/// <summary>
		///客户密码
		///</summary>
		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Password; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._Password = value; }
		}
		
		private char _PasswordType;
		/// <summary>
		///密码类型
		///</summary>
		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _PasswordType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._PasswordType = value; }
		}
		
		private string _UserToken;
		/// <summary>
		///用户令牌
		///</summary>
		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _UserToken; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._UserToken = value; }
		}
		
		/// <summary>
		/// Sent as the final string field; the packer receives whatever reference is stored here.
		/// </summary>
		private string _ProdAccount;
		/// <summary>
		///产品账户
		///</summary>
		public string ProdAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ProdAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._ProdAccount = value; }
		}
		/// <summary>
		/// Recomputed on every read by passing Password through Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp; no result is kept between reads.
		/// </summary>
		public byte[] Pwd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
			}
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req369808()
		{
		}
		
		/// <summary>
		/// Always returns 369808, matching the digits in the class name.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 369808; }
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Fields are declared first and values are later matched to them purely by position,
			// so site_no here is filled with OpBranchNo.
			packer.AddField("site_no", T2PackerFieldType.TYPE_INT);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING);
			// TYPE_RAW because the value supplied for password is the byte array from Pwd.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING);
	
			// Must follow the same order as the AddField calls above. A single missing or swapped
			// call misaligns every value after it.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.OperatorNo);
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			// ProdAccount is added last, lining up with prod_account as the ninth declared field.
			packer.AddValue(this.ProdAccount);
		}
	
	
	}
}
