/*
 * Builds the parameter set for request function 8106003 and writes it into a T2 packer. A caller
 * fills the properties, then calls InitParams, which declares 21 named, typed fields and appends
 * 21 values in the same order. The packer pairs each value with a field by position. The password
 * is never packed as text: the Pwd property converts Password to bytes and encodes it at the
 * moment it is read, and the result is sent as a raw field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
		/// <summary>
		/// 请求参数类: 8106003-期权持仓查询
		/// </summary>
    public class Req8106003 : IApiReq
    {
				/// <summary>
				/// 请求序列号(必填)
				/// </summary>
        private int _RequestID;
				/// <summary>
				/// 操作营业部(必填)
				/// </summary>
        private int _OpBranchNo;
				/// <summary>
				/// 委托方式(必填)
				/// </summary>
        private char _OpEntrustWay;
				/// <summary>
				/// 站点地址(必填)
				/// </summary>
        private string _OpStation;
				/// <summary>
				/// 操作员代码(必填)
				/// </summary>
        private string _OperatorNo;
				/// <summary>
				/// 密码(必填)
				/// </summary>
        private string _Password;
				/// <summary>
				/// 会话标志(必填)
				/// </summary>
        private string _UserToken;
				/// <summary>
				/// 营业部代码(非必填)
				/// </summary>
        private int _BranchNo;
				/// <summary>
				/// 交易单元(非必填)
				/// </summary>
        private string _TradeUnit;
				/// <summary>
				/// 交易室编码(非必填)
				/// </summary>
        private string _TraderId;
				/// <summary>
				/// 席位编码(非必填)
				/// </summary>
        private string _ProdAccount;
				/// <summary>
				/// 券商编码(非必填)
				/// </summary>
        private string _BrokerId;
				/// <summary>
				/// 访问平台类型(非必填)
				/// </summary>
        private char _AccessPlatType;
				/// <summary>
				/// 资金账号(非必填)
				/// </summary>
        private string _FundAccount;
				/// <summary>
				/// 交易所代码(非必填)
				/// </summary>
        private string _ExchangeType;
				/// <summary>
				/// 期货代码(非必填)
				/// </summary>
        private string _FutuCode;
				/// <summary>
				/// 买卖方向(非必填)
				/// </summary>
        private char _EntrustBs;
				/// <summary>
				/// 排序方向(非必填)
				/// </summary>
        private char _SortDirection;
				/// <summary>
				/// 查询模式(非必填)
				/// </summary>
        private char _QueryMode;
				/// <summary>
				/// 记录数(非必填)
				/// </summary>
        private int _RequestNum;
				/// <summary>
				/// 投机套保标志(必填)
				/// </summary>
        private char _HedgeFlag;
				/// <summary>
				/// 定位串(非必填)
				/// </summary>
        private string _PositionStr;
				/// <summary>
				/// 密码加密方式
				/// </summary>
        public byte[] Pwd {
			// Computed on every read from the current Password, with nothing cached, so changing
			// Password after a read changes the next result. The string is first turned into bytes
			// by Tool.PwdString2Byte, and those bytes are then passed through
			// Crypto.EncodeExCSharp. NoInlining keeps the JIT from inlining this getter, as it
			// does for every accessor in the class.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
		}
		/// <summary>
		/// 获取请求功能号
		/// </summary>
        public int FunctionID {
			// Returns the fixed function number 8106003 whatever the properties hold, so every
			// instance of this class names the same request.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 8106003; }
		}
				/// <summary>
				/// 请求序列号(必填)
				/// </summary>
        public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get { return _RequestID; } [MethodImpl(MethodImplOptions.NoInlining)] set { _RequestID = value; } }
				/// <summary>
				/// 操作营业部(必填)
				/// </summary>
        public int OpBranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return _OpBranchNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { _OpBranchNo = value; } }
				/// <summary>
				/// 委托方式(必填)
				/// </summary>
        public char OpEntrustWay { [MethodImpl(MethodImplOptions.NoInlining)] get { return _OpEntrustWay; } [MethodImpl(MethodImplOptions.NoInlining)] set { _OpEntrustWay = value; } }
				/// <summary>
				/// 站点地址(必填)
				/// </summary>
        public string OpStation { [MethodImpl(MethodImplOptions.NoInlining)] get { return _OpStation; } [MethodImpl(MethodImplOptions.NoInlining)] set { _OpStation = value; } }
				/// <summary>
				/// 操作员代码(必填)
				/// </summary>
        public string OperatorNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return _OperatorNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { _OperatorNo = value; } }
				/// <summary>
				/// 密码(必填)
				/// </summary>
        public string Password { [MethodImpl(MethodImplOptions.NoInlining)] get { return _Password; } [MethodImpl(MethodImplOptions.NoInlining)] set { _Password = value; } }
				/// <summary>
				/// 会话标志(必填)
				/// </summary>
        public string UserToken { [MethodImpl(MethodImplOptions.NoInlining)] get { return _UserToken; } [MethodImpl(MethodImplOptions.NoInlining)] set { _UserToken = value; } }
				/// <summary>
				/// 营业部代码(非必填)
				/// </summary>
        public int BranchNo { [MethodImpl(MethodImplOptions.NoInlining)] get { return _BranchNo; } [MethodImpl(MethodImplOptions.NoInlining)] set { _BranchNo = value; } }
				/// <summary>
				/// 交易单元(非必填)
				/// </summary>
        public string TradeUnit { [MethodImpl(MethodImplOptions.NoInlining)] get { return _TradeUnit; } [MethodImpl(MethodImplOptions.NoInlining)] set { _TradeUnit = value; } }
				/// <summary>
				/// 交易室编码(非必填)
				/// </summary>
        public string TraderId { [MethodImpl(MethodImplOptions.NoInlining)] get { return _TraderId; } [MethodImpl(MethodImplOptions.NoInlining)] set { _TraderId = value; } }
				/// <summary>
				/// 席位编码(非必填)
				/// </summary>
        public string ProdAccount { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ProdAccount; } [MethodImpl(MethodImplOptions.NoInlining)] set { _ProdAccount = value; } }
				/// <summary>
				/// 券商编码(非必填)
				/// </summary>
        public string BrokerId { [MethodImpl(MethodImplOptions.NoInlining)] get { return _BrokerId; } [MethodImpl(MethodImplOptions.NoInlining)] set { _BrokerId = value; } }
				/// <summary>
				/// 访问平台类型(非必填)
				/// </summary>
        public char AccessPlatType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _AccessPlatType; } [MethodImpl(MethodImplOptions.NoInlining)] set { _AccessPlatType = value; } }
				/// <summary>
				/// 资金账号(非必填)
				/// </summary>
        public string FundAccount { [MethodImpl(MethodImplOptions.NoInlining)] get { return _FundAccount; } [MethodImpl(MethodImplOptions.NoInlining)] set { _FundAccount = value; } }
				/// <summary>
				/// 交易所代码(非必填)
				/// </summary>
        public string ExchangeType { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ExchangeType; } [MethodImpl(MethodImplOptions.NoInlining)] set { _ExchangeType = value; } }
				/// <summary>
				/// 期货代码(非必填)
				/// </summary>
        public string FutuCode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _FutuCode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _FutuCode = value; } }
				/// <summary>
				/// 买卖方向(非必填)
				/// </summary>
        public char EntrustBs { [MethodImpl(MethodImplOptions.NoInlining)] get { return _EntrustBs; } [MethodImpl(MethodImplOptions.NoInlining)] set { _EntrustBs = value; } }
				/// <summary>
				/// 排序方向(非必填)
				/// </summary>
        public char SortDirection { [MethodImpl(MethodImplOptions.NoInlining)] get { return _SortDirection; } [MethodImpl(MethodImplOptions.NoInlining)] set { _SortDirection = value; } }
				/// <summary>
				/// 查询模式(非必填)
				/// </summary>
        public char QueryMode { [MethodImpl(MethodImplOptions.NoInlining)] get { return _QueryMode; } [MethodImpl(MethodImplOptions.NoInlining)] set { _QueryMode = value; } }
				/// <summary>
				/// 记录数(非必填)
				/// </summary>
        public int RequestNum { [MethodImpl(MethodImplOptions.NoInlining)] get { return _RequestNum; } [MethodImpl(MethodImplOptions.NoInlining)] set { _RequestNum = value; } }
				/// <summary>
				/// 投机套保标志(必填)
				/// </summary>
        public char HedgeFlag { [MethodImpl(MethodImplOptions.NoInlining)] get { return _HedgeFlag; } [MethodImpl(MethodImplOptions.NoInlining)] set { _HedgeFlag = value; } }
				/// <summary>
				/// 定位串(非必填)
				/// </summary>
        public string PositionStr { [MethodImpl(MethodImplOptions.NoInlining)] get { return _PositionStr; } [MethodImpl(MethodImplOptions.NoInlining)] set { _PositionStr = value; } }

		/// <summary>
		/// Works in two passes over the packer: first all field declarations, then all values. Each
		/// value lands in the field at the same index, so inserting, removing or reordering a line
		/// in one block without the same change in the other shifts every later value into the
		/// wrong field. Properties never set are packed with their type defaults: 0 for ints, '\0'
		/// for chars and null for strings. The t2 argument may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
			// Every field is declared with the same two trailing arguments, 16000000 and 4; only
			// the name and the type vary from line to line.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as TYPE_RAW rather than TYPE_STRING because the value appended for it is
			// the byte array from Pwd, not the Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This branch code is separate from op_branch_no above. Both are ints, so leaving this
			// one unset sends 0.
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// A char field; if AccessPlatType is never assigned, '\0' is packed here.
			packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Declared as TYPE_INT to match the int RequestNum appended at the same position in
			// the value block.
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Marked as required in its comment, yet nothing here checks it. An unset HedgeFlag is
			// packed as '\0' like any other char.
			packer.AddField("hedge_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Last declaration; its value, PositionStr, must also be the last one appended.
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// Value block begins; each AddValue below must line up index for index with the
			// declarations above, starting with op_branch_no.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			// Reading Pwd here triggers the encoding, so the password is encoded at pack time from
			// whatever Password holds at that moment, filling the raw password field.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			// Fills branch_no, the seventh field; a shift in the lines above this one would put an
			// int into a string field.
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			// Fills access_plat_type, the twelfth field. It matches its TYPE_CHAR declaration
			// because AccessPlatType is a char.
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			// EntrustBs, SortDirection and QueryMode fill three consecutive char fields in that
			// order, so swapping any two of these lines would exchange their values without a type
			// mismatch showing it.
			packer.AddValue(EntrustBs);
			packer.AddValue(SortDirection);
			packer.AddValue(QueryMode);
			// Fills request_num with an int, matching its TYPE_INT declaration.
			packer.AddValue(RequestNum);
			packer.AddValue(HedgeFlag);
			// Closes the row with the final value, matching position_str, the 21st declared field.
			packer.AddValue(PositionStr);
		}
    }

}
