/*
 * Holds one row of an option position or trade query reply and fills its properties from a T2
 * unpacker. A caller creates the object, then calls Parser on an unpacker positioned at the row,
 * which copies each field by its key into the matching property. The request and error properties
 * and the two public fields are not set by Parser, so they are filled elsewhere or keep their
 * starting values.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;


namespace Prironor.Api.Ufx.VELMENIA.Response
{
	//选项持仓查询应答
	public partial class Rsp8106002: IApiRsp
	{
		/// <summary>
		/// RequestID, ErrorNo and ErrorInfo are the members shared through IApiRsp, and Parser
		/// leaves them at their defaults of zero and null.
		/// </summary>
		public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

		// 交易员号
		public string TraderId { get; set; }
		// 生产消费通道帐号
		public string ProdAccount { get; set; }
		// 交易员帐号
		public string TraderAccount { get; set; }
		// 委托编号
		public int EntrustNo { get; set; }
		// 下盘引用
		public string PtEntrustReference { get; set; }
		// 客户端会话号
		public int PtSessionNo { get; set; }
		// 拆送股上传的最大业务序号
		public int BusinessSerialNo { get; set; }
		// 交易系统代码
		public string ExchangeType { get; set; }
		// 经纪公司内部合约编号
		public string FutuCode { get; set; }
		// 币种ID
		public string MoneyType { get; set; }
		// 期权类型
		public char FuturesDirection { get; set; }
		// 委托买卖方向
		public char EntrustBs { get; set; }
		// 套保类型
		public char HedgeType { get; set; }
		// 成交价格
		public double FutuBusinessPrice { get; set; }
		// 委托类型
		public char EntrustType { get; set; }
		// 成交时间
		public int BusinessTime { get; set; }
		// 成交数量
		public int BusinessAmount { get; set; }
		// 成交费用
		public double BusinessFare { get; set; }
		// 成交编号
		public string BusinessId { get; set; }
		// 内部成交保证金
		public double BusinessMargin { get; set; }
		// 成交金额
		public double BusinessBalance { get; set; }
		// 下盘合约组合编号
		public string PtcombiNo { get; set; }
		// 入组日期
		public int JoinInitDate { get; set; }
		// 成交日期
		public int BusinessDate { get; set; }
		// 开仓日期
		public int InitDate { get; set; }
		// 持仓串
		public string PositionStr { get; set; }
		// 结算日期
		public int CurrDate { get; set; }
		// 期权持仓单位盈亏
		public double DropIncome { get; set; }
		///期权持仓浮动盈亏
		public double DropIncomeFloat { get; set; }

        /// <summary>
		/// 委托方营业部
		/// </summary>
		public string BrokerId;

		//委托方访问交易系统平台类型
		public char AccessPlatType;

		

		/// <summary>
		/// Only BrokerId is given a starting value, so it reads as an empty string instead of null,
		/// while AccessPlatType keeps the char default of '\0'.
		/// </summary>
		public Rsp8106002()
		{

			BrokerId = String.Empty;
            
		}

		/// <summary>
		/// Reads every property with one typed getter call per field key, passing a fallback that
		/// matches the property type: an empty string, 0, a space character or 0.0.
		/// </summary>
		public void Parser(IT2UnPacker unPacker,IT2DataHandler t2  = null)
		{
            TraderId = unPacker.GetStr(_F_TRADER_ID, "");
			ProdAccount = unPacker.GetStr(_F_PROD_ACCOUNT, "");
			TraderAccount = unPacker.GetStr(_F_TRADER_ACCOUNT, "");
			EntrustNo = unPacker.GetInt(_F_ENTRUST_NO, 0);
			PtEntrustReference = unPacker.GetStr(_F_PT_ENTRUST_REFERENCE, "");
			PtSessionNo = unPacker.GetInt(_F_PT_SESSION_NO, 0);
			BusinessSerialNo = unPacker.GetInt(_F_BUSINESS_SERIAL_NO, 0);
			ExchangeType = unPacker.GetStr(_F_EXCHANGE_TYPE, "");
			FutuCode = unPacker.GetStr(_F_FUTU_CODE, "");
			MoneyType = unPacker.GetStr(_F_MONEY_TYPE, "");
			// The three char fields use a space as their fallback, not '\0', so they differ from
			// AccessPlatType, which Parser does not set.
			FuturesDirection = unPacker.GetChar(_F_FUTURES_DIRECTION, ' ');
			EntrustBs = unPacker.GetChar(_F_ENTRUST_BS, ' ');
			HedgeType = unPacker.GetChar(_F_HEDGE_TYPE, ' ');
			FutuBusinessPrice = unPacker.GetDouble(_F_FUTU_BUSINESS_PRICE, 0.0);
			EntrustType = unPacker.GetChar(_F_ENTRUST_TYPE, ' ');
			BusinessTime = unPacker.GetInt(_F_BUSINESS_TIME, 0);
			BusinessAmount = unPacker.GetInt(_F_BUSINESS_AMOUNT, 0);
			BusinessFare = unPacker.GetDouble(_F_BUSINESS_FARE, 0.0);
			BusinessId = unPacker.GetStr(_F_BUSINESS_ID, "");
			BusinessMargin = unPacker.GetDouble(_F_BUSINESS_MARGIN, 0.0);
			BusinessBalance = unPacker.GetDouble(_F_BUSINESS_BALANCE, 0.0);
			PtcombiNo = unPacker.GetStr(_F_PTCOMBI_NO, "");
			JoinInitDate = unPacker.GetInt(_F_JOIN_INIT_DATE, 0);
			BusinessDate = unPacker.GetInt(_F_BUSINESS_DATE, 0);
			InitDate = unPacker.GetInt(_F_INIT_DATE, 0);
			// PositionStr is copied as received, with an empty string as the fallback, and the
			// code does not read it further.
			PositionStr = unPacker.GetStr(_F_POSITION_STR, "");
			CurrDate = unPacker.GetInt(_F_CURR_DATE, 0);
			// The two profit and loss fields pass the integer literal 0 as their fallback, which
			// C# converts to 0.0 for the double overload.
			DropIncome = unPacker.GetDouble(_F_DROP_INCOME, 0);
			DropIncomeFloat = unPacker.GetDouble(_F_DROP_INCOME_FLOAT, 0);

		}

	}
}
