/*
 * Holds one fund account's money figures as settable properties, split into three groups marked
 * spot (Sopt prefix), securities (Secu) and futures (Futu), plus a shared Account string. No
 * property owns a field: each getter and setter hands a lambda naming that same property to
 * GetValue or SetValue from ViewModelBase, so all state sits in the base class. Nothing here
 * computes one figure from another or checks a range. Whoever fills the object must set related
 * figures together, in any order.
 */
namespace Prironor.DataModel.Common
{
    using HSUCF.WPF.Core;

    /// <summary>
    /// 资金结构
    /// </summary>
    public class FundStruct:ViewModelBase
    {

        #region 资金账号

        /// <summary>
        /// 资金账号
        /// </summary>
        public string Account
        {
            // The lambda is an expression that names this property, and the getter and setter here
            // pass the identical one, so both reach the same stored value. An accessor copied from
            // a neighbouring property must have its lambda changed too, or it would read or write
            // the neighbour's value.
            get { return GetValue(() => Account); }
            // There is no backing field to assign, so the value only reaches storage through
            // SetValue. Code in this class that needs Account must go through the property.
            set { SetValue(() => Account, value); }
        }

        #endregion


        #region 现货

        /// <summary>
        /// 总资产
        /// </summary>
        public double SoptTotalAsset
        {
            // Total assets are stored as given, not summed from the spot figures that follow.
            // Setting SoptFundAsset to 100 leaves SoptTotalAsset at whatever it held, so a writer
            // that changes the parts must set this too.
            get { return GetValue(() => SoptTotalAsset); }
            set { SetValue(() => SoptTotalAsset, value); }
        }

        /// <summary>
        /// 静态资金
        /// </summary>
        public double SoptFundAsset
        {
            get { return GetValue(() => SoptFundAsset); }
            set { SetValue(() => SoptFundAsset, value); }
        }

        /// <summary>
        /// 整体可用金额
        /// </summary>
        public double SoptEnableBalance
        {
            get { return GetValue(() => SoptEnableBalance); }
            set { SetValue(() => SoptEnableBalance, value); }
        }

        /// <summary>
        /// 可用保证金
        /// </summary>
        public double SoptEnableBailBalance
        {
            // Available and used margin are two independent values. Nothing here keeps them adding
            // up to any total, so a change to one is not reflected in the other.
            get { return GetValue(() => SoptEnableBailBalance); }
            set { SetValue(() => SoptEnableBailBalance, value); }
        }

        /// <summary>
        /// 已用保证金
        /// </summary>
        public double SoptUsedBailBalance
        {
            get { return GetValue(() => SoptUsedBailBalance); }
            set { SetValue(() => SoptUsedBailBalance, value); }
        }

        /// <summary>
        /// 占用保证金(含手续费)
        /// </summary>
        public double SoptCombinationBailBalance
        {
            get { return GetValue(() => SoptCombinationBailBalance); }
            set { SetValue(() => SoptCombinationBailBalance, value); }
        }

        /// <summary>
        /// 已用融资融券资金
        /// </summary>
        public double SoptUsedRestrictionBalance
        {
            get { return GetValue(() => SoptUsedRestrictionBalance); }
            set { SetValue(() => SoptUsedRestrictionBalance, value); }
        }

        /// <summary>
        /// 可用融资融券资金
        /// </summary>
        public double SoptEnableRestrictionBalance
        {
            get { return GetValue(() => SoptEnableRestrictionBalance); }
            set { SetValue(() => SoptEnableRestrictionBalance, value); }
        }

        /// <summary>
        /// 已融资股票市值
        /// </summary>
        public double SoptUsedRestrictionQuotaSH
        {
            // The SH and SZ quota pairs are separate doubles, and SoptRestrictionQuota is not
            // derived from them. A total read from it can differ from the sum of these four unless
            // the writer sets all five together.
            get { return GetValue(() => SoptUsedRestrictionQuotaSH); }
            set { SetValue(() => SoptUsedRestrictionQuotaSH, value); }
        }

        /// <summary>
        /// 可融资股票市值
        /// </summary>
        public double SoptEnableRestrictionrQuotaSH
        {
            get { return GetValue(() => SoptEnableRestrictionrQuotaSH); }
            set { SetValue(() => SoptEnableRestrictionrQuotaSH, value); }
        }

        /// <summary>
        /// 已融券股票市值
        /// </summary>
        public double SoptUsedRestrictionQuotaSZ
        {
            get { return GetValue(() => SoptUsedRestrictionQuotaSZ); }
            set { SetValue(() => SoptUsedRestrictionQuotaSZ, value); }
        }

        /// <summary>
        /// 可融券股票市值
        /// </summary>
        public double SoptEnableRestrictionQuotaSZ
        {
            get { return GetValue(() => SoptEnableRestrictionQuotaSZ); }
            set { SetValue(() => SoptEnableRestrictionQuotaSZ, value); }
        }

        /// <summary>
        /// 融资融券总市值
        /// </summary>
        public double SoptRestrictionQuota
        {
            get { return GetValue(() => SoptRestrictionQuota); }
            set { SetValue(() => SoptRestrictionQuota, value); }
        }

        /// <summary>
        /// 持仓浮盈
        /// </summary>
        public double SoptHoldFloatIncome
        {
            get { return GetValue(() => SoptHoldFloatIncome); }
            set { SetValue(() => SoptHoldFloatIncome, value); }
        }

        /// <summary>
        /// 风险度
        /// </summary>
        public double SoptRiskDegree
        {
            // SoptRiskDegree and SoptRealRiskDegree are separate raw doubles. Per its comment,
            // SoptOptriskType picks how risk degree is shown, but this class only stores that
            // choice and never applies it.
            get { return GetValue(() => SoptRiskDegree); }
            set { SetValue(() => SoptRiskDegree, value); }
        }

        /// <summary>
        /// 实际风险度
        /// </summary>
        public double SoptRealRiskDegree
        {
            get { return GetValue(() => SoptRealRiskDegree); }
            set { SetValue(() => SoptRealRiskDegree, value); }
        }

        /// <summary>
        /// 动态市值
        /// </summary>
        public double SoptDynaMarketValue
        {
            get { return GetValue(() => SoptDynaMarketValue); }
            set { SetValue(() => SoptDynaMarketValue, value); }
        }

        /// <summary>
        /// 实际已用保证金
        /// </summary>
        public double SoptRealUsedBail
        {
            get { return GetValue(() => SoptRealUsedBail); }
            set { SetValue(() => SoptRealUsedBail, value); }
        }

        /// <summary>
        /// 风险度方式 0 - 百分比 1 - 中文
        /// </summary>
        public char SoptOptriskType
        {
            // The type is char, so the modes in the comment are the characters '0' and '1', codes
            // 48 and 49. A check such as SoptOptriskType == 0 compares against code 0 and matches
            // neither mode.
            get { return GetValue(() => SoptOptriskType); }
            set { SetValue(() => SoptOptriskType, value); }
        }

        /// <summary>
        /// 空头头寸
        /// </summary>
        public double SoptShortBalance
        {
            get { return GetValue(() => SoptShortBalance); }
            set { SetValue(() => SoptShortBalance, value); }
        }

        /// <summary>
        /// 对冲风险度
        /// </summary>
        public double SoptHedgeRiskDegree
        {
            get { return GetValue(() => SoptHedgeRiskDegree); }
            set { SetValue(() => SoptHedgeRiskDegree, value); }
        }

        /// <summary>
        /// 所有货币折合人民币后的差额(+表示盈余，-表示欠款)
        /// </summary>
        public double SoptSplitMargin
        {
            // The sign carries the meaning given above, so a display or check that takes only the
            // magnitude loses whether the account is in surplus or owes money. For example, -500
            // and 500 would look alike.
            get { return GetValue(() => SoptSplitMargin); }
            set { SetValue(() => SoptSplitMargin, value); }
        }

        /// <summary>
        /// 人民币折合风险度
        /// </summary>
        public double SoptSplitRiskDegree
        {
            get { return GetValue(() => SoptSplitRiskDegree); }
            set { SetValue(() => SoptSplitRiskDegree, value); }
        }

        /// <summary>
        /// 取款金额(可取资金)
        /// </summary>
        public double SoptFetchBalance
        {
            // Nothing here limits this to SoptEnableBalance or to zero and above, so a value of
            // -10 is stored as is.
            get { return GetValue(() => SoptFetchBalance); }
            set { SetValue(() => SoptFetchBalance, value); }
        }
        #endregion


        #region 证券
        /// <summary>
        /// 交易所股东代码
        /// </summary>
        public string SecuPtinvestAccount
        {
            // The exchange holder code is a separate string from Account, and the class does not
            // tie one to the other. Both must be set for the same account by whoever fills the
            // object.
            get { return GetValue(() => SecuPtinvestAccount); }
            set { SetValue(() => SecuPtinvestAccount, value); }
        }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string SecuTradeUnit
        {
            get { return GetValue(() => SecuTradeUnit); }
            set { SetValue(() => SecuTradeUnit, value); }
        }

        /// <summary>
        /// 币种
        /// </summary>
        public string SecuMoneyType
        {
            // Securities and futures each carry their own currency string, so this class does not
            // bind amounts in the Secu and Futu groups to one currency. Adding, say,
            // SecuEnableBalance to FutuEnableBalance assumes both codes match.
            get { return GetValue(() => SecuMoneyType); }
            set { SetValue(() => SecuMoneyType, value); }
        }

        /// <summary>
        /// 总资产
        /// </summary>
        public double SecuTotalAsset
        {
            get { return GetValue(() => SecuTotalAsset); }
            set { SetValue(() => SecuTotalAsset, value); }
        }

        /// <summary>
        /// 总市值
        /// </summary>
        public double SecuMarketValue
        {
            get { return GetValue(() => SecuMarketValue); }
            set { SetValue(() => SecuMarketValue, value); }
        }

        /// <summary>
        /// 当前余额
        /// </summary>
        public double SecuCurrentBalance
        {
            get { return GetValue(() => SecuCurrentBalance); }
            set { SetValue(() => SecuCurrentBalance, value); }
        }

        /// <summary>
        /// 可用金额
        /// </summary>
        public double SecuEnableBalance
        {
            // SecuEnableBalance, SecuCurrentBalance and SecuFrozenBalance are stored
            // independently, with no relation enforced among them. For example, current 1000,
            // available 800 and frozen 150 are all accepted together.
            get { return GetValue(() => SecuEnableBalance); }
            set { SetValue(() => SecuEnableBalance, value); }
        }

        /// <summary>
        /// 冻结资金
        /// </summary>
        public double SecuFrozenBalance
        {
            get { return GetValue(() => SecuFrozenBalance); }
            set { SetValue(() => SecuFrozenBalance, value); }
        }

        /// <summary>
        /// 累计交易金额
        /// </summary>
        public double SecuSumIncome
        {
            get { return GetValue(() => SecuSumIncome); }
            set { SetValue(() => SecuSumIncome, value); }
        }

        /// <summary>
        /// 待入账金额[预留]
        /// </summary>
        public double SecuUnfrozenBalance
        {
            get { return GetValue(() => SecuUnfrozenBalance); }
            set { SetValue(() => SecuUnfrozenBalance, value); }
        }

        /// <summary>
        /// 今日出入金额
        /// </summary>
        public double SecuFundBalance
        {
            get { return GetValue(() => SecuFundBalance); }
            set { SetValue(() => SecuFundBalance, value); }
        }

        /// <summary>
        /// 资金仓位（结果形式如：20% 小于 1 的real值）
        /// </summary>
        public string SecuPositionStr
        {
            // The position is kept as text, not a number, so sorting or comparing it needs parsing
            // first. As ordinal strings, "9%" sorts after "20%" because '9' is greater than '2'.
            get { return GetValue(() => SecuPositionStr); }
            set { SetValue(() => SecuPositionStr, value); }
        }
        #endregion


        #region 期货

        /// <summary>
        /// 交易单元
        /// </summary>
        public string FutuTradeUnit
        {
            // FutuTradeUnit is distinct from SecuTradeUnit. The futures and securities trading
            // units are set and read separately, and nothing copies one into the other.
            get { return GetValue(() => FutuTradeUnit); }
            set { SetValue(() => FutuTradeUnit, value); }
        }

        /// <summary>
        /// 币种
        /// </summary>
        public string FutuMoneyType
        {
            get { return GetValue(() => FutuMoneyType); }
            set { SetValue(() => FutuMoneyType, value); }
        }

        /// <summary>
        /// 当前余额
        /// </summary>
        public double FutuCurrentBalance
        {
            get { return GetValue(() => FutuCurrentBalance); }
            set { SetValue(() => FutuCurrentBalance, value); }
        }

        /// <summary>
        /// 可用金额
        /// </summary>
        public double FutuEnableBalance
        {
            get { return GetValue(() => FutuEnableBalance); }
            set { SetValue(() => FutuEnableBalance, value); }
        }

        /// <summary>
        /// 冻结资金
        /// </summary>
        public double FutuFrozenBalance
        {
            get { return GetValue(() => FutuFrozenBalance); }
            set { SetValue(() => FutuFrozenBalance, value); }
        }

        /// <summary>
        /// 解冻金额
        /// </summary>
        public double FutuUnfrozenBalance
        {
            get { return GetValue(() => FutuUnfrozenBalance); }
            set { SetValue(() => FutuUnfrozenBalance, value); }
        }

        /// <summary>
        /// 委托金额[预留]
        /// </summary>
        public double FutuEntrustBalance
        {
            get { return GetValue(() => FutuEntrustBalance); }
            set { SetValue(() => FutuEntrustBalance, value); }
        }

        /// <summary>
        /// 持仓收益
        /// </summary>
        public double FutuHoldIncome
        {
            get { return GetValue(() => FutuHoldIncome); }
            set { SetValue(() => FutuHoldIncome, value); }
        }

        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        public double FutuHoldIncomeFloat
        {
            get { return GetValue(() => FutuHoldIncomeFloat); }
            set { SetValue(() => FutuHoldIncomeFloat, value); }
        }

        /// <summary>
        /// 日初权益
        /// </summary>
        public double FutuBeginEquityBalance
        {
            // Start-of-day and current equity are both stored, but the day's change is not
            // computed here. With 1000 at the start and 1050 now, the reader must work out the
            // difference of 50.
            get { return GetValue(() => FutuBeginEquityBalance); }
            set { SetValue(() => FutuBeginEquityBalance, value); }
        }

        /// <summary>
        /// 当前权益
        /// </summary>
        public double FutuEquityBalance
        {
            get { return GetValue(() => FutuEquityBalance); }
            set { SetValue(() => FutuEquityBalance, value); }
        }

        /// <summary>
        /// 平仓手续费
        /// </summary>
        public double FutuDropIncome
        {
            get { return GetValue(() => FutuDropIncome); }
            set { SetValue(() => FutuDropIncome, value); }
        }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double FutuDropIncomeFloat
        {
            get { return GetValue(() => FutuDropIncomeFloat); }
            set { SetValue(() => FutuDropIncomeFloat, value); }
        }

        /// <summary>
        /// 手续费
        /// </summary>
        public double FutuBusinessFare
        {
            get { return GetValue(() => FutuBusinessFare); }
            set { SetValue(() => FutuBusinessFare, value); }
        }

        /// <summary>
        /// 所有持仓的保证金
        /// </summary>
        public double FutuHoldMargin
        {
            // Each margin figure pairs with a risk rate: client with FutuHoldMargin and exchange
            // with FutuExchHoldMargin. The rates are stored as given, not divided out from margin
            // and equity, so they only stay consistent if set along with those amounts.
            get { return GetValue(() => FutuHoldMargin); }
            set { SetValue(() => FutuHoldMargin, value); }
        }

        /// <summary>
        /// 客户风险率
        /// </summary>
        public double FutuClientRiskRate
        {
            get { return GetValue(() => FutuClientRiskRate); }
            set { SetValue(() => FutuClientRiskRate, value); }
        }

        /// <summary>
        /// 交易所占用保证金
        /// </summary>
        public double FutuExchHoldMargin
        {
            get { return GetValue(() => FutuExchHoldMargin); }
            set { SetValue(() => FutuExchHoldMargin, value); }
        }

        /// <summary>
        /// 交易所风险率
        /// </summary>
        public double FutuExchRiskRate
        {
            // This property ends the futures group. A new figure follows the same pattern: a
            // property whose getter and setter both pass a lambda naming that new property.
            get { return GetValue(() => FutuExchRiskRate); }
            set { SetValue(() => FutuExchRiskRate, value); }
        }

        #endregion
    }
}
