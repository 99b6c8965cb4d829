/*
 * Holds the inputs of one request and writes them into a T2 packer. Callers set the properties,
 * then call InitParams, which declares twelve typed fields and then appends one value per field in
 * the same order. FunctionID returns a fixed number, and RequestID is stored on the object but
 * never written into the packer. The password is never packed as text: only the byte array
 * returned by Pwd, computed from Password when read, is written.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Log;
using Prironor.Api.Ufx.Extend;
using System.Runtime.CompilerServices;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 场外金額基金委托预约
	/// </summary>
	public class Req369807 : IApiReq
	{
		/// <summary>
		/// Backing value for RequestID; InitParams does not pack it, so it stays on the caller's
		/// side only.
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
		
		/// <summary>
		/// Kept as the plain string set by the caller; InitParams sends only the bytes derived from
		/// it through Pwd.
		/// </summary>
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
		
		private string _ModelCode;
		/// <summary>
		///型号代码
		///</summary>
		public string ModelCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ModelCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._ModelCode = value; }
		}
		
		private string _ExchangeType;
		/// <summary>
		///交易所类型
		///</summary>
		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _ExchangeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._ExchangeType = value; }
		}
		
		private string _StockCode;
		/// <summary>
		///基金代码
		///</summary>
		public string StockCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _StockCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._StockCode = value; }
		}
		
		/// <summary>
		/// Stored as double and declared as TYPE_DOUBLE for the amount field, so the value is
		/// packed without any string formatting.
		/// </summary>
		private double _Amount;
		/// <summary>
		///金额
		///</summary>
		public double Amount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Amount; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this._Amount = value; }
		}
		/// <summary>
		/// Read-only and recomputed on every read: Password goes through Tool.PwdString2Byte and
		/// then Crypto.EncodeExCSharp, with nothing cached. A change to Password after construction
		/// therefore shows up in the next InitParams call.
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
		public Req369807()
		{
		}
		
		/// <summary>
		/// Returns the fixed number 369807 for every instance, the same digits as the class name
		/// suffix.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 369807; }
		}
	
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// All fields are declared before any value is added. Values are then matched to fields
			// by position, so the first declared field, site_no, receives OpBranchNo.
			packer.AddField("site_no", T2PackerFieldType.TYPE_INT);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING);
			// Declared as TYPE_RAW because the value packed for it is the byte array from Pwd
			// rather than a string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING);
			packer.AddField("model_code", T2PackerFieldType.TYPE_STRING);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING);
			packer.AddField("amount", T2PackerFieldType.TYPE_DOUBLE);
	
			// This order must mirror the AddField list exactly. Reordering, adding or removing a
			// call on only one side shifts every later value onto the wrong field and type.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.OperatorNo);
			// Reading Pwd here runs the password conversion at packing time, using whatever
			// Password holds at that moment.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.ModelCode);
			packer.AddValue(this.ExchangeType);
			packer.AddValue(this.StockCode);
			// Amount is added last, matching amount as the twelfth and last declared field.
			packer.AddValue(this.Amount);
		}
	
	
	}
}
