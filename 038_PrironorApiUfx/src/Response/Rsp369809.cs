/*
 * Holds one stock holding record for a combi: identity fields (branch, combi, product account,
 * market, money type, stock code), quantities as int, prices, balances and ratios as double, dates
 * as int, and the shared error code and text. Parser reads a subset of these by key from an
 * IT2UnPacker in a single pass and writes each value through its setter. Properties that Parser
 * does not assign keep C# defaults (null, '\0' or 0) unless a caller sets them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.Response
{
    public class Rsp369809:IApiRsp
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp369809()
		{
		}

		private int requestID;
		/// <summary>
		/// 委托批号
		/// </summary>
		public int RequestID
		{
			get { return requestID; }
			set { requestID = value; }
		}
		private int errorNo;
		/// <summary>
		/// 错误代码
		/// </summary>
		public int ErrorNo
		{
			get { return errorNo; }
			set { errorNo = value; }
		}
		private string errorInfo;
		/// <summary>
		/// 错误描述
		/// </summary>
		public string ErrorInfo
		{
			get { return errorInfo; }
			set { errorInfo = value; }
		}
		private int branchNo;
		/// <summary>
		/// 交易网点
		/// </summary>
		public int BranchNo
		{
			get { return branchNo; }
			set { branchNo = value; }
		}
		private string combiNo;
		/// <summary>
		/// 组合编号
		/// </summary>
		public string CombiNo
		{
			get { return combiNo; }
			set { combiNo = value; }
		}
		private string prodAccount;
		/// <summary>
		/// 产品账号
		/// </summary>
		public string ProdAccount
		{
			get { return prodAccount; }
			set { prodAccount = value; }
		}
		/// <summary>
		/// A single char, not a string. Parser's fallback here is a space ' ', so after parsing
		/// this can hold ' ', while a char property Parser never assigns still holds '\0'.
		/// </summary>
		private char combiAssetKind;
		/// <summary>
		/// 组合资产类别
		/// </summary>
		public char CombiAssetKind
		{
			get { return combiAssetKind; }
			set { combiAssetKind = value; }
		}
		private string exchangeType;
		/// <summary>
		/// 交易市场编号
		/// </summary>
		public string ExchangeType
		{
			get { return exchangeType; }
			set { exchangeType = value; }
		}
		/// <summary>
		/// Read from the money_type key with an empty-string fallback.
		/// </summary>
		private string moneyType;
		public string MoneyType
		{
			get { return moneyType; }
			set { moneyType = value; }
		}
		private string stockCodeReset;
		/// <summary>
		/// 交易代码
		/// </summary>
		public string StockCodeReset
		{
			get { return stockCodeReset; }
			set { stockCodeReset = value; }
		}
		private string codeName;
		/// <summary>
		/// 股票名称
		/// </summary>
		public string CodeName
		{
			get { return codeName; }
			set { codeName = value; }
		}
		/// <summary>
		/// Parser does not read this char, so it stays '\0' after parsing unless a caller sets it.
		/// </summary>
		private char entrustBs;
		/// <summary>
		/// 成本均价方向
		/// </summary>
		public char EntrustBs
		{
			get { return entrustBs; }
			set { entrustBs = value; }
		}

		/// <summary>
		/// Quantities are int, so a value above int.MaxValue (2,147,483,647) cannot be stored here.
		/// </summary>
		private int currentAmount;
		/// <summary>
		/// 当前成交数量
		/// </summary>
		public int CurrentAmount
		{
			get { return currentAmount; }
			set { currentAmount = value; }
		}
		private int holdAmount;
		/// <summary>
		/// 持有数量
		/// </summary>
		public int HoldAmount
		{
			get { return holdAmount; }
			set { holdAmount = value; }
		}
		/// <summary>
		/// Parser reads current_amount and hold_amount but not this value, so EnableAmount stays 0
		/// after parsing.
		/// </summary>
		private int enableAmount;
		/// <summary>
		/// 可用数量
		/// </summary>
		public int EnableAmount
		{
			get { return enableAmount; }
			set { enableAmount = value; }
		}
		/// <summary>
		/// Prices and balances are double. CostPrice and IncomeBalance get a fallback of 0 in
		/// Parser, so a 0 can mean either a missing key or a real zero.
		/// </summary>
		private double costPrice;
		/// <summary>
		/// 成本均价
		/// </summary>
		public double CostPrice
		{
			get { return costPrice; }
			set { costPrice = value; }
		}
		private double lastPrice;
		/// <summary>
		/// 最新价
		/// </summary>
		public double LastPrice
		{
			get { return lastPrice; }
			set { lastPrice = value; }
		}
		private double incomeBalance;
		/// <summary>
		/// 浮动盈亏
		/// </summary>
		public double IncomeBalance
		{
			get { return incomeBalance; }
			set { incomeBalance = value; }
		}
		private double marketValue;
		/// <summary>
		/// 参考市值
		/// </summary>
		public double MarketValue
		{
			get { return marketValue; }
			set { marketValue = value; }
		}
		private double holdMargin;
		/// <summary>
		/// 参考维持担保比例
		/// </summary>
		public double HoldMargin
		{
			get { return holdMargin; }
			set { holdMargin = value; }
		}
		/// <summary>
		/// Filled from update_date as an int, with 0 as the fallback.
		/// </summary>
		private int updateDate;
		/// <summary>
		/// 参考市值更新日期
		/// </summary>
		public int UpdateDate
		{
			get { return updateDate; }
			set { updateDate = value; }
		}
		/// <summary>
		/// Filled from the establish_data key, the same key Rsp369808 reads into EstablishDate.
		/// </summary>
		private int establishData;
		/// <summary>
		/// 成分股建立日期
		/// </summary>
		public int EstablishData
		{
			get { return establishData; }
			set { establishData = value; }
		}
		private double templateRatio;
		/// <summary>
		/// 成分股模板占比
		/// </summary>
		public double TemplateRatio
		{
			get { return templateRatio; }
			set { templateRatio = value; }
		}
		private double realRatio;
		/// <summary>
		/// 成分股实际占比
		/// </summary>
		public double RealRatio
		{
			get { return realRatio; }
			set { realRatio = value; }
		}
		/// <summary>
		/// Read as a plain string from position_str with an empty-string fallback; Parser does not
		/// interpret it further.
		/// </summary>
		private string positionStr;
		/// <summary>
		/// 成分股位置
		/// </summary>
		public string PositionStr
		{
			get { return positionStr; }
			set { positionStr = value; }
		}


        /// <summary>
        /// Each call passes a snake_case key and a fallback. Most keys follow the property name,
        /// for example StockCodeReset from stock_code_reset, and EstablishData from establish_data.
        /// GetChar, GetInt and GetDouble match the declared property types, so changing a
        /// property's type also means changing the getter used here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorInfo = unPacker.GetStr("error_info", "");
			ErrorNo = unPacker.GetInt("error_no", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			CombiNo = unPacker.GetStr("combi_no", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			CombiAssetKind = unPacker.GetChar("combi_asset_kind", ' ');
			ExchangeType = unPacker.GetStr("exchange_type", "");
			MoneyType = unPacker.GetStr("money_type", "");
			StockCodeReset = unPacker.GetStr("stock_code_reset", "");
			CurrentAmount = unPacker.GetInt("current_amount", 0);
			HoldAmount = unPacker.GetInt("hold_amount", 0);
			CostPrice = unPacker.GetDouble("cost_price", 0);
			IncomeBalance = unPacker.GetDouble("income_balance", 0);
			UpdateDate = unPacker.GetInt("update_date", 0);
			EstablishData = unPacker.GetInt("establish_data", 0);
			PositionStr = unPacker.GetStr("position_str", "");
		}
    }
}
