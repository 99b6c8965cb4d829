/*
 * Holds one response record as a flat set of typed values and fills it from a T2 unpacker. Parser
 * reads named columns from the unpacker and stores each one through the matching property setter.
 * It reads error_no and error_info first, then the security's codes, prices, trading units, flags
 * and dates. Every property is a plain get/set over a private field with no checks, so values read
 * back exactly as Parser or a caller stored them. Run Parser on an unpacker before reading the
 * properties; until then strings are null, chars are '\0' and numbers are 0.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Rsp112028
	/// </summary>
	public class Rsp112028 : IApiRsp
	{
		#region SDK字段
		/// <summary>
		/// Backing fields for the properties below. None is initialised, so before Parser runs,
		/// string fields are null, char fields are '\0' and numeric fields are 0. These differ from
		/// the "", ' ' and 0 fallbacks that Parser passes.
		/// </summary>
		private string exchangeType;
		private string stockCode;
		private string stockType;
		private string internalCode;
		private string frozenCode;
		private string moneyType;
		private string stockName;
		private string spellCode;
		private string relativeCode;
		/// <summary>
		/// Single-character codes such as this one are stored as char. Parser passes ' ' as their
		/// fallback, so a field that was never parsed holds '\0', while a parsed one may hold a
		/// space.
		/// </summary>
		private char stkcodeStatus;
		/// <summary>
		/// Counts and day numbers are int and are read with GetInt. This class cannot tell a real
		/// zero apart from its 0 fallback.
		/// </summary>
		private int bondTerm;
		/// <summary>
		/// Prices and money amounts are held as double and so carry binary rounding. An exact ==
		/// comparison against a decimal literal such as 0.01 can fail, so compare within a
		/// tolerance.
		/// </summary>
		private double defaultPrice;
		private double basePrice;
		private double lastPrice;
		private double closePrice;
		private double netValue;
		private double upPrice;
		private double downPrice;
		private double highAmount;
		private double lowAmount;
		private char trustee;
		private char overdraw;
		private char assetFlag;
		private double amountPerHand;
		private int storeUnit;
		private int reportUnit;
		private int buyUnit;
		private int sellUnit;
		private double priceStep;
		private int priceGrade;
		private char reportDirection;
		private char stockDirection;
		private double fundFrozen;
		private char fundRealBack;
		private char stockRealBack;
		private char matchType;
		private char tnType;
		private int fundBackN;
		private int stockBackN;
		private double parValue;
		private double holdAmount;
		private int marketDate;
		private char defaultpriceType;
		private char limitpriceType;
		private char basepriceType;
		private int limitValueUp;
		private int limitValueLow;
		private string buyClient;
		private string sellClient;
		private string buyHolder;
		private char enEntrustWay;
		private int eligRiskLevel;
		private double lowBalance;
		private double highBalance;
		private double cancelLowBalance;
		private double cancelHighBalance;
		private int issueDate;
		private int modifyDate;
		private char bondinvFlag;
		private char delistFlag;
		private int delistDate;
		private char stbtransType;
		private string subStockType;
		private string stkcodeCtrlstr;
		private char exdividendFlag;
		private double marketmakerAmount;
		/// <summary>
		/// errorInfo and errorNo hold the error_info and error_no columns, which Parser reads
		/// before any data column.
		/// </summary>
		private string errorInfo;
		private int errorNo;
		/// <summary>
		/// requestID, tradePlat, stbtransStatus and positionStr have no matching read in Parser.
		/// They keep 0, '\0' or null unless a caller assigns them.
		/// </summary>
		private int requestID;
		private char tradePlat;
		private char stbtransStatus;
		private string positionStr;
		#endregion

		#region SDK属性
        /// <summary>
        /// 交易所类型
        ///  上交所:1,深交所:2
        /// </summary>
        public string ExchangeType
        {
            // Stored verbatim as a string. Nothing here limits the value to the two exchange codes
            // in the summary.
            get { return exchangeType; }
            set { exchangeType = value; }
        }
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode
        {
            get { return stockCode; }
            set { stockCode = value;  }
        }
        /// <summary>
        /// 股票类型-深c上SHL
        ///  
        /// </summary>
        public string StockType
        {
            get { return stockType; }
            set { stockType = value; }
        }
        /// <summary>
        /// 证券内部代码
        ///  
        /// </summary>
        public string InternalCode
        {
            get { return internalCode; }
            set { internalCode = value; }
        }
        /// <summary>
        /// 冻结代码
        /// </summary>
        public string FrozenCode
        {
            // Kept as raw text; no lookup or validation of the freeze code happens here.
            get { return frozenCode; }
            set { frozenCode = value; }
        }
        /// <summary>
        /// 货币类型
        /// </summary>
        public string MoneyType
        {
            get { return moneyType; }
            set { moneyType = value; }
        }
        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockName
        {
            get { return stockName; }
            set { stockName = value; }
        }
        /// <summary>
        /// 拼音代码
        /// </summary>
        public string SpellCode
        {
            get { return spellCode; }
            set { spellCode = value; }
        }
        /// <summary>
        /// 关联代码
        /// </summary>
        public string RelativeCode
        {
            get { return relativeCode; }
            set { relativeCode = value; }
        }
        /// <summary>
        /// 停牌包括上市前停牌
        /// </summary>
        public char StkcodeStatus
        {
            // The raw status character is passed through; this class keeps no table of what each
            // code means.
            get { return stkcodeStatus; }
            set { stkcodeStatus = value; }
        }
        /// <summary>
        /// 发行天数
        ///  N用于计算应计利息，发行天数＝成交日－起息日＋1
        /// </summary>
        public int BondTerm
        {
            // The formula in the summary is not computed here. The value is whatever the bond_term
            // column delivers.
            get { return bondTerm; }
            set { bondTerm = value; }
        }
        /// <summary>
        /// 缺省价格
        /// </summary>
        public double DefaultPrice
        {
            get { return defaultPrice; }
            set { defaultPrice = value; }
        }
        /// <summary>
        /// 基准价
        /// </summary>
        public double BasePrice
        {
            get { return basePrice; }
            set { basePrice = value; }
        }
        /// <summary>
        /// 最近价
        /// </summary>
        public double LastPrice
        {
            get { return lastPrice; }
            set { lastPrice = value; }
        }
        /// <summary>
        /// 收盘价
        /// </summary>
        public double ClosePrice
        {
            get { return closePrice; }
            set { closePrice = value; }
        }
        /// <summary>
        /// 净值
        /// </summary>
        public double NetValue
        {
            get { return netValue; }
            set { netValue = value; }
        }
        /// <summary>
        /// 可买价上限
        /// </summary>
        public double UpPrice
        {
            // UpPrice and DownPrice are independent setters. Nothing ensures that DownPrice is at
            // or below UpPrice.
            get { return upPrice; }
            set { upPrice = value; }
        }
        /// <summary>
        /// 可卖价下限
        /// </summary>
        public double DownPrice
        {
            get { return downPrice; }
            set { downPrice = value; }
        }
        /// <summary>
        /// 每笔限量高限
        /// </summary>
        public double HighAmount
        {
            // As with the price limits, no check keeps LowAmount at or below HighAmount.
            get { return highAmount; }
            set { highAmount = value; }
        }
        /// <summary>
        /// 每笔限量低限
        /// </summary>
        public double LowAmount
        {
            get { return lowAmount; }
            set { lowAmount = value; }
        }
        /// <summary>
        /// 托管属性
        /// </summary>
        public char Trustee
        {
            get { return trustee; }
            set { trustee = value; }
        }
        /// <summary>
        /// 透支类型
        /// </summary>
        public char Overdraw
        {
            get { return overdraw; }
            set { overdraw = value; }
        }
        /// <summary>
        /// 资产停用标志
        /// </summary>
        public char AssetFlag
        {
            get { return assetFlag; }
            set { assetFlag = value; }
        }
        /// <summary>
        /// 每手证券价值
        /// </summary>
        public double AmountPerHand
        {
            get { return amountPerHand; }
            set { amountPerHand = value; }
        }
        /// <summary>
        /// 基金份额或债券为张数
        /// </summary>
        public int StoreUnit
        {
            // StoreUnit and the unit properties after it are raw ints. No check is made that any
            // of them is positive, and the class never divides by them.
            get { return storeUnit; }
            set { storeUnit = value; }
        }
        /// <summary>
        /// 申请单位
        /// </summary>
        public int ReportUnit
        {
            get { return reportUnit; }
            set { reportUnit = value; }
        }
        /// <summary>
        /// 买入单位
        /// </summary>
        public int BuyUnit
        {
            get { return buyUnit; }
            set { buyUnit = value; }
        }
        /// <summary>
        /// 卖出单位
        /// </summary>
        public int SellUnit
        {
            get { return sellUnit; }
            set { sellUnit = value; }
        }
        /// <summary>
        /// 价格档差
        /// </summary>
        public double PriceStep
        {
            // PriceStep is a double. Code that snaps a price to this step must allow for
            // floating-point remainders; for example, 0.3 is not an exact multiple of 0.1 in
            // binary.
            get { return priceStep; }
            set { priceStep = value; }
        }
        /// <summary>
        /// 价格档位
        /// </summary>
        public int PriceGrade
        {
            get { return priceGrade; }
            set { priceGrade = value; }
        }
        /// <summary>
        /// 基金申赎方向
        /// </summary>
        public char ReportDirection
        {
            get { return reportDirection; }
            set { reportDirection = value; }
        }
        /// <summary>
        /// 成份股ETF转换方向
        /// </summary>
        public char StockDirection
        {
            get { return stockDirection; }
            set { stockDirection = value; }
        }
        /// <summary>
        /// 台头冻结成本
        /// </summary>
        public double FundFrozen
        {
            get { return fundFrozen; }
            set { fundFrozen = value; }
        }
        /// <summary>
        /// 台头实时清算方式
        /// </summary>
        public char FundRealBack
        {
            get { return fundRealBack; }
            set { fundRealBack = value; }
        }
        /// <summary>
        /// 成份股实时清算方式
        /// </summary>
        public char StockRealBack
        {
            get { return stockRealBack; }
            set { stockRealBack = value; }
        }
        /// <summary>
        /// 成交方式
        /// </summary>
        public char MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }
        /// <summary>
        /// 本通知类型
        ///  D当日通知，C当废通知，T临时通知
        /// </summary>
        public char TnType
        {
            // The setter accepts any char, not only the D, C or T codes in the summary.
            get { return tnType; }
            set { tnType = value; }
        }
        /// <summary>
        /// 基金本交易日交收天数
        /// </summary>
        public int FundBackN
        {
            get { return fundBackN; }
            set { fundBackN = value; }
        }
        /// <summary>
        /// 成分股本交易日交收天数
        /// </summary>
        public int StockBackN
        {
            get { return stockBackN; }
            set { stockBackN = value; }
        }
        /// <summary>
        /// 面值
        /// </summary>
        public double ParValue
        {
            get { return parValue; }
            set { parValue = value; }
        }
        /// <summary>
        /// 可配售金额
        /// </summary>
        public double HoldAmount
        {
            get { return holdAmount; }
            set { holdAmount = value; }
        }
        /// <summary>
        /// 可买申赎期权日期
        /// </summary>
        public int MarketDate
        {
            get { return marketDate; }
            set { marketDate = value; }
        }
        /// <summary>
        /// 限价方式
        /// </summary>
        public char DefaultpriceType
        {
            get { return defaultpriceType; }
            set { defaultpriceType = value; }
        }
        /// <summary>
        /// 市价方式
        /// </summary>
        public char LimitpriceType
        {
            get { return limitpriceType; }
            set { limitpriceType = value; }
        }
        /// <summary>
        /// 基准价方式
        /// </summary>
        public char BasepriceType
        {
            get { return basepriceType; }
            set { basepriceType = value; }
        }
        /// <summary>
        /// 巨额限额上限
        /// </summary>
        public int LimitValueUp
        {
            // The two large-amount limits are int, while the balance bounds further down are
            // double.
            get { return limitValueUp; }
            set { limitValueUp = value; }
        }
        /// <summary>
        /// 巨额限额下限
        /// </summary>
        public int LimitValueLow
        {
            get { return limitValueLow; }
            set { limitValueLow = value; }
        }
        /// <summary>
        /// 买入客户
        /// </summary>
        public string BuyClient
        {
            get { return buyClient; }
            set { buyClient = value; }
        }
        /// <summary>
        /// 卖出客户
        /// </summary>
        public string SellClient
        {
            get { return sellClient; }
            set { sellClient = value; }
        }
        /// <summary>
        /// 买进价款收取户[4]
        /// </summary>
        public string BuyHolder
        {
            get { return buyHolder; }
            set { buyHolder = value; }
        }
        /// <summary>
        /// 证券交易委托方式
        /// </summary>
        public char EnEntrustWay
        {
            get { return enEntrustWay; }
            set { enEntrustWay = value; }
        }
        /// <summary>
        /// 市场风险等级
        /// </summary>
        public int EligRiskLevel
        {
            get { return eligRiskLevel; }
            set { eligRiskLevel = value; }
        }
        /// <summary>
        /// 申报下限余额
        /// </summary>
        public double LowBalance
        {
            // Like the other bound pairs, no check keeps LowBalance at or below HighBalance, or
            // CancelLowBalance at or below CancelHighBalance.
            get { return lowBalance; }
            set { lowBalance = value; }
        }
        /// <summary>
        /// 申报上限余额
        /// </summary>
        public double HighBalance
        {
            get { return highBalance; }
            set { highBalance = value; }
        }
        /// <summary>
        /// 撤单下限余额
        /// </summary>
        public double CancelLowBalance
        {
            get { return cancelLowBalance; }
            set { cancelLowBalance = value; }
        }
        /// <summary>
        /// 撤单上限余额
        /// </summary>
        public double CancelHighBalance
        {
            get { return cancelHighBalance; }
            set { cancelHighBalance = value; }
        }
        /// <summary>
        /// 新股发行日
        /// </summary>
        public int IssueDate
        {
            // Dates are kept as plain int, not DateTime; no conversion or range check is applied.
            get { return issueDate; }
            set { issueDate = value; }
        }
        /// <summary>
        /// 字段修改日期
        /// </summary>
        public int ModifyDate
        {
            get { return modifyDate; }
            set { modifyDate = value; }
        }
        /// <summary>
        /// 是否国债投资品种e
        /// </summary>
        public char BondinvFlag
        {
            get { return bondinvFlag; }
            set { bondinvFlag = value; }
        }
        /// <summary>
        /// 退市整理期标志
        /// </summary>
        public char DelistFlag
        {
            get { return delistFlag; }
            set { delistFlag = value; }
        }
        /// <summary>
        /// 退市整理期日期
        /// </summary>
        public int DelistDate
        {
            get { return delistDate; }
            set { delistDate = value; }
        }
        /// <summary>
        /// 转托管类型
        /// </summary>
        public char StbtransType
        {
            get { return stbtransType; }
            set { stbtransType = value; }
        }
        /// <summary>
        /// 子证券类别
        /// </summary>
        public string SubStockType
        {
            get { return subStockType; }
            set { subStockType = value; }
        }
        /// <summary>
        /// 股票控制字符串
        /// </summary>
        public string StkcodeCtrlstr
        {
            get { return stkcodeCtrlstr; }
            set { stkcodeCtrlstr = value; }
        }
        /// <summary>
        /// 除权除息标志
        /// </summary>
        public char ExdividendFlag
        {
            get { return exdividendFlag; }
            set { exdividendFlag = value; }
        }
        /// <summary>
        /// 做市商报价单位
        /// </summary>
        public double MarketmakerAmount
        {
            get { return marketmakerAmount; }
            set { marketmakerAmount = value; }
        }

        ///<summary>
        ///错误信息
        ///</summary>
        public string ErrorInfo
        {
            // Parser passes "" as the fallback for ErrorInfo and 0 for ErrorNo.
            get { return errorInfo; }
            set { errorInfo = value; }
        }
        ///<summary>
        ///错误码
        ///</summary>
        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }
        ///<summary>
        ///请求号
        ///</summary>
        public int RequestID
        {
            // Parser does not write this property; it holds only what a caller assigns.
            get { return requestID; }
            set { requestID = value; }
        }
        /// <summary>
        /// TradePlat
        /// </summary>
        public char TradePlat
        {
            // Like RequestID, TradePlat, StbtransStatus and PositionStr are outside Parser's
            // reads.
            get { return tradePlat; }
            set { tradePlat = value; }
        }
        /// <summary>
        /// 转托管状态
        /// </summary>
        public char StbtransStatus
        {
            get { return stbtransStatus; }
            set { stbtransStatus = value; }
        }
        /// <summary>
        /// 仓位类型
        /// </summary>
        public string PositionStr
        {
            get { return positionStr; }
            set { positionStr = value; }
        }
		#endregion

		#region SDK方法
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker">数据</param>
        /// <param name="t2">连接</param>
		public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 = null)
		{
			// The error columns are read first, but no later read depends on ErrorNo. The data
			// properties are therefore overwritten even when the reply carries a non-zero error
			// code.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			// Each line reads one column by its wire name and stores it through the property
			// setter. The name string must match the column name exactly, and the second argument
			// is the fallback handed to the unpacker for that column.
			ExchangeType = unPacker.GetStr("exchange_type", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockType = unPacker.GetStr("stock_type", "");
			InternalCode = unPacker.GetStr("internal_code", "");
			FrozenCode = unPacker.GetStr("frozen_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			StockName = unPacker.GetStr("stock_name", "");
			SpellCode = unPacker.GetStr("spell_code", "");
			RelativeCode = unPacker.GetStr("relative_code", "");
			// Char columns pass ' ' as the fallback, string columns pass "" and numeric columns
			// pass 0.
			StkcodeStatus = unPacker.GetChar("stkcode_status", ' ');
			BondTerm = unPacker.GetInt("bond_term", 0);
			// The int literal 0 passed here is widened to the double 0.0 for GetDouble's fallback.
			DefaultPrice = unPacker.GetDouble("default_price", 0);
			BasePrice = unPacker.GetDouble("base_price", 0);
			LastPrice = unPacker.GetDouble("last_price", 0);
			ClosePrice = unPacker.GetDouble("close_price", 0);
			NetValue = unPacker.GetDouble("net_value", 0);
			UpPrice = unPacker.GetDouble("up_price", 0);
			DownPrice = unPacker.GetDouble("down_price", 0);
			HighAmount = unPacker.GetDouble("high_amount", 0);
			LowAmount = unPacker.GetDouble("low_amount", 0);
			Trustee = unPacker.GetChar("trustee", ' ');
			Overdraw = unPacker.GetChar("overdraw", ' ');
			AssetFlag = unPacker.GetChar("asset_flag", ' ');
			AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
			// The four unit columns are copied as-is. A zero or negative unit is stored without
			// complaint.
			StoreUnit = unPacker.GetInt("store_unit", 0);
			ReportUnit = unPacker.GetInt("report_unit", 0);
			BuyUnit = unPacker.GetInt("buy_unit", 0);
			SellUnit = unPacker.GetInt("sell_unit", 0);
			// price_step goes through GetDouble while price_grade below goes through GetInt, so
			// only the step can hold a fraction.
			PriceStep = unPacker.GetDouble("price_step", 0);
			PriceGrade = unPacker.GetInt("price_grade", 0);
			ReportDirection = unPacker.GetChar("report_direction", ' ');
			StockDirection = unPacker.GetChar("stock_direction", ' ');
			FundFrozen = unPacker.GetDouble("fund_frozen", 0);
			FundRealBack = unPacker.GetChar("fund_real_back", ' ');
			StockRealBack = unPacker.GetChar("stock_real_back", ' ');
			MatchType = unPacker.GetChar("match_type", ' ');
			// tn_type is read as a single char with no check against the summary's codes.
			TnType = unPacker.GetChar("tn_type", ' ');
			FundBackN = unPacker.GetInt("fund_back_n", 0);
			StockBackN = unPacker.GetInt("stock_back_n", 0);
			ParValue = unPacker.GetDouble("par_value", 0);
			HoldAmount = unPacker.GetDouble("hold_amount", 0);
			// market_date and the other date columns are read with GetInt and stored unconverted.
			MarketDate = unPacker.GetInt("market_date", 0);
			// Each of these three type columns maps to the property with the same stem; for
			// example, limitprice_type goes to LimitpriceType. The mapping is by column name only.
			DefaultpriceType = unPacker.GetChar("defaultprice_type", ' ');
			LimitpriceType = unPacker.GetChar("limitprice_type", ' ');
			BasepriceType = unPacker.GetChar("baseprice_type", ' ');
			// limit_value_up and limit_value_low use GetInt, unlike the balance bounds read with
			// GetDouble below, so a fractional value cannot be stored in them.
			LimitValueUp = unPacker.GetInt("limit_value_up", 0);
			LimitValueLow = unPacker.GetInt("limit_value_low", 0);
			// The client and holder columns are plain strings with "" as the fallback.
			BuyClient = unPacker.GetStr("buy_client", "");
			SellClient = unPacker.GetStr("sell_client", "");
			BuyHolder = unPacker.GetStr("buy_holder", "");
			EnEntrustWay = unPacker.GetChar("en_entrust_way", ' ');
			EligRiskLevel = unPacker.GetInt("elig_risk_level", 0);
			// The four balance bounds are read as doubles with a 0 fallback. Parser does not
			// compare each low bound with its high bound.
			LowBalance = unPacker.GetDouble("low_balance", 0);
			HighBalance = unPacker.GetDouble("high_balance", 0);
			CancelLowBalance = unPacker.GetDouble("cancel_low_balance", 0);
			CancelHighBalance = unPacker.GetDouble("cancel_high_balance", 0);
			IssueDate = unPacker.GetInt("issue_date", 0);
			ModifyDate = unPacker.GetInt("modify_date", 0);
			BondinvFlag = unPacker.GetChar("bondinv_flag", ' ');
			DelistFlag = unPacker.GetChar("delist_flag", ' ');
			// delist_date is read whether or not delist_flag is set; no dependency between them is
			// enforced here.
			DelistDate = unPacker.GetInt("delist_date", 0);
			StbtransType = unPacker.GetChar("stbtrans_type", ' ');
			// sub_stock_type and stkcode_ctrlstr are stored as whole strings. This class does not
			// split or interpret the control string.
			SubStockType = unPacker.GetStr("sub_stock_type", "");
			StkcodeCtrlstr = unPacker.GetStr("stkcode_ctrlstr", "");
			ExdividendFlag = unPacker.GetChar("exdividend_flag", ' ');
			// marketmaker_amount is the last column read. A repeated Parser call overwrites every
			// property it reads, so a reused instance holds the latest record's values for those
			// properties. RequestID, TradePlat, StbtransStatus and PositionStr keep whatever they
			// held before.
			MarketmakerAmount = unPacker.GetDouble("marketmaker_amount", 0);
        }
		#endregion
	}
}
