/*
 * Carries the inputs for request 6117003 and packs them for sending, in the same way as
 * Req6117002. Properties are set, FunctionID names the request, and InitParams declares ten fields
 * and then appends their values in matching order. Compared with 6117002, it sends a stock code
 * and leaves out password type, batch flag, entrust number and organ property. RequestID is kept
 * on the object but not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// The properties are plain pass-throughs with no validation; whatever is set is what
	/// InitParams packs.
	/// </summary>
	public class Req6117003 : IApiReq
	{
		#region 业务参数

		//序号
		private int m_nRequestID;

		public int RequestID
		{
			get { return m_nRequestID; }
			set { m_nRequestID = value; }
		}

		//操作分支
		private int m_nOpBranchNo;
	    
		public int OpBranchNo
		{
			get { return m_nOpBranchNo; }
			set { m_nOpBranchNo = value; }
		}

        //操作员代码
		private string m_sOperatorNo;
	    
		public string OperatorNo
		{
			get { return m_sOperatorNo; }
			set { m_sOperatorNo = value; }
		}

        //操作方式
		private char m_cOpEntrustWay;
	    
		public char OpEntrustWay
		{
			get { return m_cOpEntrustWay; }
			set { m_cOpEntrustWay = value; }
		}

        //操作站点
		private string m_sOpStation;
	    
		public string OpStation
		{
			get { return m_sOpStation; }
			set { m_sOpStation = value; }
		}

        //分支机构
		private int m_nBranchNo;
	    
		public int BranchNo
		{
			get { return m_nBranchNo; }
			set { m_nBranchNo = value; }
		}

        //交易单元
		private string m_sTradeUnit;
	    
		public string TradeUnit
		{
			get { return m_sTradeUnit; }
			set { m_sTradeUnit = value; }
		}

        //交易密码
		private string m_sPassword;
	    
		public string Password
		{
			get { return m_sPassword; }
			set { m_sPassword = value; }
		}


        //用户令牌
		private string m_sUserToken;
	    
		public string UserToken
		{
			get { return m_sUserToken; }
			set { m_sUserToken = value; }
		}

        //市场代码
		private string m_sExchangeType;
	    
		public string ExchangeType
		{
			get { return m_sExchangeType; }
			set { m_sExchangeType = value; }
		}

        //证券代码
		private string m_sStockCode;
	    
		public string StockCode
		{
			get { return m_sStockCode; }
			set { m_sStockCode = value; }
		}


        //加密密码
		public byte[] Pwd
		{
			// Re-encodes Password on each read through Tool.PwdString2Byte and
			// Crypto.EncodeExCSharp, so InitParams packs the encoding of the password as it stands
			// at that call.
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));  }
		}
		#endregion

		public Req6117003()
		{
		}

		#region IApiReq成员

		public int FunctionID
		{
			get
			{
				return 6117003;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Raw type because the value packed for it is the encoded byte array from Pwd.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4); 
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// The values follow the ten AddField calls one for one; the pairing is by position, so
			// the two lists must change together.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(ExchangeType);
			packer.AddValue(StockCode);
		}

		#endregion
	}
}
