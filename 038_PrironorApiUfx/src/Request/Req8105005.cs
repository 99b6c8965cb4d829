using System.Linq.Expressions;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	///       功能说明：黄金业务股指类期货下单。
	///       [系统编号]港股通交易
	///       [业务类型]交易
	///       [接口类型]BSP
	///   
	/// </summary>
	public class Req8105005 : IApiReq
	{
		///<summary>
		///请求编号
		///</summary>
		private int m_RequestID;
		/// <summary>
		///请求编号
		/// </summary>
		public int RequestID
		{
			get { return m_RequestID; }
			set { m_RequestID = value;}
		}
		///<summary>
		///分支机构号
		///</summary>
		private int m_OpBranchNo;
		/// <summary>
		///分支机构号
		/// </summary>
		public int OpBranchNo
		{
			get { return m_OpBranchNo; }
			set { m_OpBranchNo = value;}
		}
		///<summary>
		///委托方式
		///</summary>
		private char m_OpEntrustWay;
		/// <summary>
		///委托方式
		/// </summary>
		public char OpEntrustWay
		{
			get { return m_OpEntrustWay; }
			set { m_OpEntrustWay = value;}
		}
		///<summary>
		///站点地址
		///</summary>
		private string m_OpStation;
		/// <summary>
		///站点地址
		/// </summary>
		public string OpStation
		{
			get { return m_OpStation; }
			set { m_OpStation = value;}
		}
		///<summary>
		///分支机构
		///</summary>
		private int m_BranchNo;
		/// <summary>
		///分支机构
		/// </summary>
		public int BranchNo
		{
			get { return m_BranchNo; }
			set { m_BranchNo = value;}
		}
		///<summary>
		///交易单元
		///</summary>
		private string m_TradeUnit;
		/// <summary>
		///交易单元
		/// </summary>
		public string TradeUnit
		{
			get { return m_TradeUnit; }
			set { m_TradeUnit = value;}
		}
		///<summary>
		///操作员号
		///</summary>
		private string m_OperatorNo;
		/// <summary>
		///操作员号
		/// </summary>
		public string OperatorNo
		{
			get { return m_OperatorNo; }
			set { m_OperatorNo = value;}
		}
		///<summary>
		///密码
		///</summary>
		private string m_Password;
		/// <summary>
		/// 密码
		/// </summary>
		public string Password
		{
			get { return m_Password; }
			set { m_Password = value;}
		}
		///<summary>
		///密码类型
		///</summary>
		private char m_PasswordType;
		/// <summary>
		///密码类型
		/// </summary>
		public char PasswordType
		{
			get { return m_PasswordType; }
			set { m_PasswordType = value;}
		}
		///<summary>
		///验证类别
		///</summary>
		private string m_UserToken;
		/// <summary>
		///验证类别
		/// </summary>
		public string UserToken
		{
			get { return m_UserToken; }
			set { m_UserToken = value;}
		}
		///<summary>
		///交易员代码
		///</summary>
		private string m_TraderId;
		/// <summary>
		///交易员代码
		/// </summary>
		public string TraderId
		{
			get { return m_TraderId; }
			set { m_TraderId = value;}
		}
		///<summary>
		///产品账户
		///</summary>
		private string m_ProdAccount;
		/// <summary>
		///产品账户
		/// </summary>
		public string ProdAccount
		{
			get { return m_ProdAccount; }
			set { m_ProdAccount = value;}
		}
		///<summary>
		///经纪人ID
		///</summary>
		private string m_BrokerId;
		/// <summary>
		///经纪人ID
		/// </summary>
		public string BrokerId
		{
			get { return m_BrokerId; }
			set { m_BrokerId = value;}
		}
		///<summary>
		///访问平台类型
		///</summary>
		private char m_AccessPlatType;
		/// <summary>
		///访问平台类型
		/// </summary>
		public char AccessPlatType
		{
			get { return m_AccessPlatType; }
			set { m_AccessPlatType = value;}
		}
		///<summary>
		///资金账号
		///</summary>
		private string m_FundAccount;
		/// <summary>
		///资金账号
		/// </summary>
		public string FundAccount
		{
			get { return m_FundAccount; }
			set { m_FundAccount = value;}
		}
		///<summary>
		///交易市场
		///</summary>
		private string m_ExchangeType;
		/// <summary>
		///交易市场
		/// </summary>
		public string ExchangeType
		{
			get { return m_ExchangeType; }
			set { m_ExchangeType = value;}
		}
		///<summary>
		///账户性质
		///</summary>
		private char m_WeaveType;
		/// <summary>
		///账户性质
		/// </summary>
		public char WeaveType
		{
			get { return m_WeaveType; }
			set { m_WeaveType = value;}
		}
		///<summary>
		///特殊业务代码
		///</summary>
		private string m_ArbitCode;
		/// <summary>
		///特殊业务代码
		/// </summary>
		public string ArbitCode
		{
			get { return m_ArbitCode; }
			set { m_ArbitCode = value;}
		}
		///<summary>
		///期货合约号
		///</summary>
		private string m_FutuCode;
		/// <summary>
		///期货合约号
		/// </summary>
		public string FutuCode
		{
			get { return m_FutuCode; }
			set { m_FutuCode = value;}
		}
		///<summary>
		///期货对端合约
		///</summary>
		private string m_SecondCode;
		/// <summary>
		///期货对端合约
		/// </summary>
		public string SecondCode
		{
			get { return m_SecondCode; }
			set { m_SecondCode = value;}
		}
		///<summary>
		///买卖标志
		///</summary>
		private char m_EntrustBs;
		/// <summary>
		///买卖标志
		/// </summary>
		public char EntrustBs
		{
			get { return m_EntrustBs; }
			set { m_EntrustBs = value;}
		}
		///<summary>
		///方向
		///</summary>
		private char m_FuturesDirection;
		/// <summary>
		///方向
		/// </summary>
		public char FuturesDirection
		{
			get { return m_FuturesDirection; }
			set { m_FuturesDirection = value;}
		}
		///<summary>
		///投保标志
		///</summary>
		private char m_HedgeType;
		/// <summary>
		///投保标志
		/// </summary>
		public char HedgeType
		{
			get { return m_HedgeType; }
			set { m_HedgeType = value;}
		}
		///<summary>
		///单交委托价格
		///</summary>
		private double m_FutuEntrustPrice;
		/// <summary>
		///单交委托价格
		/// </summary>
		public double FutuEntrustPrice
		{
			get { return m_FutuEntrustPrice; }
			set { m_FutuEntrustPrice = value;}
		}
		/// <summary>
		///  加密后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Each read re-encrypts the current Password, so a change to Password after
			// construction is reflected the next time the message is packed.
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
		}
		/// <summary>
		///  请求功能号
		/// </summary>
		public int FunctionID
		{
			// The function number is fixed and matches the class name. It is the only thing that
			// tells the gateway this body is a futures order, so it must not be shared with
			// another request class.
			get { return 8105005; }
		}
		/// <summary>
		///  初始化
		/// </summary>
		/// <param name="packer"></param>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Fields are declared first and values added afterwards. Each AddValue fills the next
			// declared field in turn, so the two lists must stay the same length (23 each) and in
			// the same order. Inserting, removing or reordering an entry in only one list shifts
			// every later value into the wrong field and may mismatch its type.
			packer.AddField("1209", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("2100", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1850", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("0910", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("1800", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1814", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This field is raw rather than string because the password goes out as the encrypted
			// byte array from Pwd, not as text.
			packer.AddField("1300", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			// PasswordType follows the password bytes directly and is sent as a single char.
			packer.AddField("1200", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("8833", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1762", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1774", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1787", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1253", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("0880", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1886", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This char field is paired with WeaveType; the string fields on either side carry
			// ExchangeType and ArbitCode.
			packer.AddField("1830", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1842", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1834", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("1846", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// These three char fields carry EntrustBs, FuturesDirection and HedgeType in that
			// order. Swapping two of the values would keep the same types but send the wrong
			// direction or hedge flag.
			packer.AddField("1754", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1788", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("1798", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The price is the only double in the message and must stay last, paired with
			// FutuEntrustPrice.
			packer.AddField("1292", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			// RequestID and FunctionID are not written into the body. Only the 23 order fields
			// below are. Properties left unset go out with their C# defaults: 0 for ints, '\0' for
			// chars and null for strings.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// Pwd is read here, so the password is encrypted at packing time and the plain
			// Password is never added to the message.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			packer.AddValue(ExchangeType);
			packer.AddValue(WeaveType);
			packer.AddValue(ArbitCode);
			packer.AddValue(FutuCode);
			packer.AddValue(SecondCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(FutuEntrustPrice);
		}
	
	}
}
