/*
 * Holds one response record of stock position data and fills it from a T2 unpacker. Parser copies
 * fields out of the unpacker by key: error status, account and exchange identifiers, share
 * quantities, prices and balances, and delisting details. It never sets RequestID and BranchNo.
 * They keep whatever values they held before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp333104 : IApiRsp
	{
		/// <summary>
		/// Parser does not assign this property, so it keeps any value set by the caller; a fresh
		/// instance holds 0.
		/// </summary>
		public int RequestID
		{
			get;
			set;
		}

		public int ErrorNo
		{
			get;
			set;
		}

		public string ErrorInfo
		{
			get;
			set;
		}

		/// <summary>
		/// Like RequestID, this is not read from the unpacker in Parser.
		/// </summary>
		public int BranchNo
		{
			get;
			set;
		}

		public string PtinvestAccount
		{
			get;
			set;
		}

		public string TradeUnit
		{
			get;
			set;
		}

		public string ExchangeType
		{
			get;
			set;
		}

		public string StockCode
		{
			get;
			set;
		}

		public string StockName
		{
			get;
			set;
		}

		public string StockType
		{
			get;
			set;
		}

		public int HoldAmount
		{
			get;
			set;
		}

		public int CurrentAmount
		{
			get;
			set;
		}

		public int EnableAmount
		{
			get;
			set;
		}

		public int RealBuyAmount
		{
			get;
			set;
		}

		public int RealSellAmount
		{
			get;
			set;
		}

		public int UncomeBuyAmount
		{
			get;
			set;
		}

		public int UncomeSellAmount
		{
			get;
			set;
		}

		public int EntrustSellAmount
		{
			get;
			set;
		}

		public double LastPrice
		{
			get;
			set;
		}

		public double CostPrice
		{
			get;
			set;
		}

		public double KeepCostPrice
		{
			get;
			set;
		}

		public double IncomeBalance
		{
			get;
			set;
		}

		/// <summary>
		/// A single-character flag; Parser passes a space as its fallback, not '\0'.
		/// </summary>
		public char HandFlag
		{
			get;
			set;
		}

		public double MarketValue
		{
			get;
			set;
		}

		public double AvBuyPrice
		{
			get;
			set;
		}

		public double AvIncomeBalance
		{
			get;
			set;
		}

		public double CostBalance
		{
			get;
			set;
		}

		public char DelistFlag
		{
			get;
			set;
		}

		/// <summary>
		/// Kept as a plain int exactly as unpacked; Parser passes 0 as its fallback.
		/// </summary>
		public int DelistDate
		{
			get;
			set;
		}

		public double ParValue
		{
			get;
			set;
		}

		public int FrozenAmount
		{
			get;
			set;
		}

		public double ProfitRatio
		{
			get;
			set;
		}

		/// <summary>
		/// Read as a raw string and stored unchanged.
		/// </summary>
		public string PositionStr
		{
			get;
			set;
		}

		public double IncomeBalanceNofare
		{
			get;
			set;
		}

		/// <summary>
		/// Each property is filled by a typed getter: GetInt, GetStr, GetDouble or GetChar. The
		/// getter takes the field key and a fallback matching the property type: 0, 0.0, an empty
		/// string or a space.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// The error fields are read but not checked, so every other field is still parsed when
			// error_no is nonzero.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			TradeUnit = unPacker.GetStr("trade_unit", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockName = unPacker.GetStr("stock_name", "");
			StockType = unPacker.GetStr("stock_type", "");
			HoldAmount = unPacker.GetInt("hold_amount", 0);
			CurrentAmount = unPacker.GetInt("current_amount", 0);
			EnableAmount = unPacker.GetInt("enable_amount", 0);
			RealBuyAmount = unPacker.GetInt("real_buy_amount", 0);
			RealSellAmount = unPacker.GetInt("real_sell_amount", 0);
			UncomeBuyAmount = unPacker.GetInt("uncome_buy_amount", 0);
			UncomeSellAmount = unPacker.GetInt("uncome_sell_amount", 0);
			EntrustSellAmount = unPacker.GetInt("entrust_sell_amount", 0);
			LastPrice = unPacker.GetDouble("last_price", 0.0);
			CostPrice = unPacker.GetDouble("cost_price", 0.0);
			KeepCostPrice = unPacker.GetDouble("keep_cost_price", 0.0);
			IncomeBalance = unPacker.GetDouble("income_balance", 0.0);
			HandFlag = unPacker.GetChar("hand_flag", ' ');
			MarketValue = unPacker.GetDouble("market_value", 0.0);
			AvBuyPrice = unPacker.GetDouble("av_buy_price", 0.0);
			AvIncomeBalance = unPacker.GetDouble("av_income_balance", 0.0);
			CostBalance = unPacker.GetDouble("cost_balance", 0.0);
			PositionStr = unPacker.GetStr("position_str", "");
			DelistFlag = unPacker.GetChar("delist_flag", ' ');
			DelistDate = unPacker.GetInt("delist_date", 0);
			ParValue = unPacker.GetDouble("par_value", 0.0);
			IncomeBalanceNofare = unPacker.GetDouble("income_balance_nofare", 0.0);
			// The quantity fields are all unpacked as int, so they hold whole numbers only.
			FrozenAmount = unPacker.GetInt("frozen_amount", 0);
			ProfitRatio = unPacker.GetDouble("profit_ratio", 0.0);
		}
	}
}
