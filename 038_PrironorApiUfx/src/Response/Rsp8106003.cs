/*
 * Holds one row of a position response as typed properties and fills them from an unpacker,
 * looking up each value by its lowercase, underscore-separated field name. Parser reads the fields
 * in a fixed order. For each property it calls the unpacker getter that matches the property's
 * type: integer, string, single character or double. The request identifier and the two error
 * properties belong to the response interface, but Parser never assigns them.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp8106003 : T2Conn.IApiRsp
	{
		/// <summary>
		/// Parser leaves these three untouched, so they stay at 0, 0 and null unless something else
		/// sets them.
		/// </summary>
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int BranchNo { get; set; }
		public string TradeUnit { get; set; }
		public string TraderId { get; set; }
		public string ProdAccount { get; set; }
		public string BrokerId { get; set; }
		public char AccessPlatType { get; set; }
		public string FundAccount { get; set; }
		public string ExchangeType { get; set; }
		public string FutuCode { get; set; }
		public string MoneyType { get; set; }
		public char EntrustBs { get; set; }
		public int BeginAmount { get; set; }
		public int EnableAmount { get; set; }
		public int RealEnableAmount { get; set; }
		public double HoldIncomeFloat { get; set; }
		public double HoldIncome { get; set; }
		public double HoldMargin { get; set; }
		public double AveragePrice { get; set; }
		public double FutuLastPrice { get; set; }
		public char HedgeType { get; set; }
		public int RealAmount { get; set; }
		public double RealOpenBalance { get; set; }
		public double OldOpenBalance { get; set; }
		public double RealCurrentAmount { get; set; }
		public int OldCurrentAmount { get; set; }
		public double TodayArbitCurrentAmount { get; set; }
		public double OldArbitCurrentAmount { get; set; }
		public double TodayArbitEnableAmount { get; set; }
		public double OldArbitEnableAmount { get; set; }
		public double OldEnableAmount { get; set; }
		public double MaintainMargin { get; set; }
		public double DropUncomeIncome { get; set; }
		public string PositionStr { get; set; }

		/// <summary>
		/// Each call overwrites every parsed property. If one instance is reused for several rows,
		/// it keeps only the last row's values. Every read passes a second argument that matches
		/// the property's type: 0, an empty string or a space.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			BranchNo = unPacker.GetInt("branch_no", 0);
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			// Character fields pass a space, not '\0', as their second argument.
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// These counts are read with GetInt. Changing a property's type to double also means
			// switching its getter to GetDouble.
			BeginAmount = unPacker.GetInt("begin_amount", 0);
			EnableAmount = unPacker.GetInt("enable_amount", 0);
			RealEnableAmount = unPacker.GetInt("real_enable_amount", 0);
			HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
			HoldIncome = unPacker.GetDouble("hold_income", 0);
			HoldMargin = unPacker.GetDouble("hold_margin", 0);
			AveragePrice = unPacker.GetDouble("average_price", 0);
			FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			RealAmount = unPacker.GetInt("real_amount", 0);
			RealOpenBalance = unPacker.GetDouble("real_open_balance", 0);
			OldOpenBalance = unPacker.GetDouble("old_open_balance", 0);
			RealCurrentAmount = unPacker.GetDouble("real_current_amount", 0);
			// OldCurrentAmount is read with GetInt, unlike the neighbouring current and arbitrage
			// amounts read with GetDouble. Each getter matches the declared type of its property.
			OldCurrentAmount = unPacker.GetInt("old_current_amount", 0);
			TodayArbitCurrentAmount = unPacker.GetDouble("today_arbit_current_amount", 0);
			OldArbitCurrentAmount = unPacker.GetDouble("old_arbit_current_amount", 0);
			TodayArbitEnableAmount = unPacker.GetDouble("today_arbit_enable_amount", 0);
			OldArbitEnableAmount = unPacker.GetDouble("old_arbit_enable_amount", 0);
			OldEnableAmount = unPacker.GetDouble("old_enable_amount", 0);
			MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
			DropUncomeIncome = unPacker.GetDouble("drop_uncome_income", 0);
			// PositionStr is read last as a string, with an empty string as its second argument.
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
