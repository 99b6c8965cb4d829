using System;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// 套期保值开仓委托
	/// </summary>
	public class Req8105001 : IApiReq
	{
		#region 变量定义
		/// <summary>
		/// 唯一标识 通讯级唯一ID 请求序列号:用来唯一定位请求，系统不进行检验，服务委托返回的时候会被返回。
		/// </summary>
		private Int32 requestID;
		/// <summary>
		/// 营业部  营业部代码
		/// </summary>
		private Int32 opBranchNo;
		/// <summary>
		/// 委托方式   	1
		/// 0 证券委托 
		/// 1 因特网委托
		/// 2 电话委托
		/// 3 驻地委托
		/// 其他_<i>其他</i> 
		/// </summary>
		private Char opEntrustWay;
		/// <summary>
		/// 站点地址
		/// </summary>
		private String opStation;
		/// <summary>
		/// 主办方营业部
		/// </summary>
		private Int32 branchNo;
		/// <summary>
		/// 资金账户 对应股东代码为必输项
		/// </summary>
		private String traderAccount;
		/// <summary>
		/// 操作员代码 操作员代码
		/// </summary>
		private String operatorNo;
		/// <summary>
		/// 操作密码 加密执行
		/// </summary>
		private String password;
		/// <summary>
		/// 密码方式      	1
		/// 1的时候代表加密
		/// </summary>
		private char passwordType;
		/// <summary>
		/// 资金账户 资金账户
		/// </summary>
		private String userToken;
		/// <summary>
		/// 交易账号
		/// </summary>
		private String traderId;
		/// <summary>
		/// 交易所类型 交易所类型3
		/// </summary>
		private String exchangeType;
		/// <summary>
		/// 期货代码
		/// </summary>
		private String futuCode;
		/// <summary>
		/// 买卖方向
		/// </summary>
		private char entrustBs;
		/// <summary>
		/// 期货交易方向
		/// </summary>
		private char futuresDirection;
		/// <summary>
		/// 套保类型
		/// </summary>
		private char hedgeType;
		/// <summary>
		/// 期货委托价格 期货的个股委托价格
		/// </summary>
		private Double futuEntrustPrice;
		#endregion
		#region 请求属性
		/// <summary>
		/// 唯一标识 通讯级唯一ID 请求序列号:用来唯一定位请求，系统不进行检验，服务委托返回的时候会被返回。
		/// </summary>
		public Int32 RequestID
		{
			// RequestID is not packed in InitParams either, so it never reaches the message
			// through this class.
			get { return requestID; }
			set { requestID = value; }
		}
		/// <summary>
		/// 营业部  营业部代码
		/// </summary>
		public Int32 OpBranchNo
		{
			get { return opBranchNo; }
			set { opBranchNo = value; }
		}
		/// <summary>
		/// 委托方式   	1
		/// 0 证券委托 
		/// 1 因特网委托
		/// 2 电话委托
		/// 3 驻地委托
		/// 其他_<i>其他</i> 
		/// </summary>
		public Char OpEntrustWay
		{
			get { return opEntrustWay; }
			set { opEntrustWay = value; }
		}
		/// <summary>
		/// 站点地址
		/// </summary>
		public String OpStation
		{
			get { return opStation; }
			set { opStation = value; }
		}
		/// <summary>
		/// 主办方营业部
		/// </summary>
		public Int32 BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		/// <summary>
		/// 资金账户 对应股东代码为必输项
		/// </summary>
		public String TraderAccount
		{
			get { return traderAccount; }
			set { traderAccount = value; }
		}
		/// <summary>
		/// 操作员代码 操作员代码
		/// </summary>
		public String OperatorNo
		{
			get { return operatorNo; }
			set { operatorNo = value; }
		}
		/// <summary>
		/// 操作密码 加密执行
		/// </summary>
		public String Password
		{
			get { return password; }
			set { password = value; }
		}
		/// <summary>
		/// 密码方式      	1
		/// 1的时候代表加密
		/// </summary>
		public char PasswordType
		{
			get { return passwordType; }
			set { passwordType = value; }
		}
		/// <summary>
		/// 资金账户 资金账户
		/// </summary>
		public String UserToken
		{
			get { return userToken; }
			set { userToken = value; }
		}
		/// <summary>
		/// 交易账号
		/// </summary>
		public String TraderId
		{
			get { return traderId; }
			set { traderId = value; }
		}
		/// <summary>
		/// 交易所类型 交易所类型3
		/// </summary>
		public String ExchangeType
		{
			get { return exchangeType; }
			set { exchangeType = value; }
		}
		/// <summary>
		/// 期货代码
		/// </summary>
		public String FutuCode
		{
			get { return futuCode; }
			set { futuCode = value; }
		}
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char EntrustBs
		{
			get { return entrustBs; }
			set { entrustBs = value; }
		}
		/// <summary>
		/// 期货交易方向
		/// </summary>
		public char FuturesDirection
		{
			get { return futuresDirection; }
			set { futuresDirection = value; }
		}
		/// <summary>
		/// 套保类型
		/// </summary>
		public char HedgeType
		{
			get { return hedgeType; }
			set { hedgeType = value; }
		}
		/// <summary>
		/// 期货委托价格 期货的个股委托价格
		/// </summary>
		public Double FutuEntrustPrice
		{
			get { return futuEntrustPrice; }
			set { futuEntrustPrice = value; }
		}
		#endregion
		#region 扩展属性
		/// <summary>
		/// 密码转换为加密后的字符数组 【系统自动生成】
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				// Each read encrypts Password afresh and returns a new array; only this encoded
				// form is written to the raw field.
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}
		#endregion
		#region IRequest 成员

		/// <summary>
		/// 请求功能号
		/// </summary>
		public int FunctionID
		{
			// Function number for the hedging open-position order; the gateway reads the packed
			// fields against the layout tied to this number.
			get { return 8105001; }
		}

		/// <summary>
		/// 初始化发送参数
		/// </summary>
		/// <param name="packer"></param>
		/// <param name="t2"></param>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{ 
			// Sixteen fields are declared here and sixteen values follow, matched purely by
			// position. The order differs from Req8021008: 734 follows 242, and 263 comes before
			// 310, so field lists cannot be copied between the two classes unchanged.
			packer.AddField("1021", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1902", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1156", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("242", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Field 734 is filled from TraderAccount, which sits between BranchNo and OperatorNo
			// in the value order below.
			packer.AddField("734", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("2080", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Raw type because the value comes from the encrypted Pwd bytes, not a string.
			packer.AddField("1972", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("1950", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("263", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("310", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("204", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("498", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Three char fields in a row (279, 8065, 8131) take EntrustBs, FuturesDirection and
			// HedgeType in that order. Being the same type, a swap between them would still pack,
			// only with the values in the wrong fields.
			packer.AddField("279", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("8065", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("8131", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Only double field; the price is packed as FutuEntrustPrice holds it, with no
			// rounding done here.
			packer.AddField("7508", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			
			packer.AddValue(OpBranchNo); //前端委托场地 前端委托场地
			packer.AddValue(OpEntrustWay); //委托方式
			packer.AddValue(OpStation); //与交易所通讯的节点信息 与交易所通讯的节点信息
			packer.AddValue(BranchNo); //主办方营业部
			packer.AddValue(TraderAccount); //资金账户 对应股东代码为必输项
			packer.AddValue(OperatorNo); //操作员代码 操作员代码
			// Password must already be set, since this read runs the encryption during packing.
			packer.AddValue(Pwd); //操作密码 加密执行
			packer.AddValue(PasswordType); //密码方式
			// UserToken precedes TraderId here, the reverse of Req8021008; the order must follow
			// fields 263 then 310 as declared above.
			packer.AddValue(UserToken); //资金账户 资金账户
			packer.AddValue(TraderId); //交易账号
			packer.AddValue(ExchangeType); //交易所类型 交易所类型3
			packer.AddValue(FutuCode); //期货代码
			packer.AddValue(EntrustBs); //买卖方向
			packer.AddValue(FuturesDirection); //期货交易方向
			packer.AddValue(HedgeType); //套保类型
			packer.AddValue(FutuEntrustPrice); //期货委托价格 期货的个股委托价格
			
		}
		#endregion
	}
}
