/*
 * Stores one account ID string, twenty-eight double amounts and one sbyte code, each exposed
 * through a get/set property that only passes the value to or from its private field. The class
 * does no arithmetic. Totals such as Equity, AvailableBalance or RiskDegree are kept exactly as
 * assigned and are never worked out from the other fields, so nothing here keeps them consistent
 * with each other. A new instance has a null AccountID, every amount at 0.0 and CurrencyID at 0.
 */
namespace CLRHSInsTraderApi
{
    public class TALBERIAInsRspQryTradingAccountField
    {
        /// <summary>
        /// This is the only reference-type field, so it is the only member that can be null.
        /// </summary>
        private string accountIdField;
        /// <summary>
        /// The amounts are binary doubles, so decimal sums like 0.1 + 0.2 come out as
        /// 0.30000000000000004. Testing two balances for exact equality can therefore fail on
        /// rounding alone.
        /// </summary>
        private double ydBalanceField;
        private double ydPositionMarginField;
        private double ydFundEquityField;
        private double ydWarrantMortgageField;
        private double fundEquityField;
        private double optionsMarketValueField;
        private double equityField;
        private double availableBalanceField;
        private double withdrawBalanceField;
        private double marginField;
        private double frozenMarginField;
        private double exerciseFrozenMarginField;
        /// <summary>
        /// Kept as given. No code here compares it with Margin or Equity, so it can disagree with
        /// them without any error.
        /// </summary>
        private double riskDegreeField;
        private double premiumField;
        private double frozenPremiumField;
        private double commissionField;
        private double frozenCommissionField;
        /// <summary>
        /// The plain profit fields and the ByDate fields below are stored side by side. No flag
        /// here says which pair applies, so a reader has to pick one.
        /// </summary>
        private double closeProfitField;
        private double positionProfitField;
        private double closeProfitByDateField;
        private double positionProfitByDateField;
        private double depositField;
        private double withdrawField;
        private double fundMortgageField;
        private double warrantMortgageField;
        /// <summary>
        /// Frozen and unfrozen amounts are separate fields and are never netted. A caller who wants
        /// the difference must subtract UnFrozenBalance from FrozenBalance itself.
        /// </summary>
        private double frozenBalanceField;
        private double unFrozenBalanceField;
        /// <summary>
        /// The currency is held as a signed byte code (-128 to 127) rather than as a text name.
        /// Turning that code into a currency is left to the code that reads it.
        /// </summary>
        private sbyte currencyIdField;
        /// <summary>
        /// This is a separate ratio from riskDegreeField, and no code in this class links the two
        /// values.
        /// </summary>
        private double hedgeRiskDegreeField;

        public string AccountID //账户id
        {
          get{ return accountIdField; }
          set{ accountIdField = value; }
        }

        public double YdBalance //昨日余额
        {
          get{ return ydBalanceField; }
          set{ ydBalanceField = value; }
        }

        public double YdPositionMargin //昨日持仓量保证金
        {
          get{ return ydPositionMarginField; }
          set{ ydPositionMarginField = value; }
        }

        public double YdFundEquity //昨日基金市值
        {
          get{ return ydFundEquityField; }
          set{ ydFundEquityField = value; }
        }

        public double YdWarrantMortgage //昨日权证质押
        {
          get{ return ydWarrantMortgageField; }
          set{ ydWarrantMortgageField = value; }
        }

        public double FundEquity //基金市值
        {
          get{ return fundEquityField; }
          set{ fundEquityField = value; }
        }

        public double OptionsMarketValue //权利金市值
        {
          get{ return optionsMarketValueField; }
          set{ optionsMarketValueField = value; }
        }

        public double Equity //账户权益
        {
          get{ return equityField; }
          set{ equityField = value; }
        }

        public double AvailableBalance //可用资金
        {
          get{ return availableBalanceField; }
          set{ availableBalanceField = value; }
        }

        public double WithdrawBalance //可取资金
        {
          get{ return withdrawBalanceField; }
          set{ withdrawBalanceField = value; }
        }

        public double Margin //保证金
        {
          get{ return marginField; }
          set{ marginField = value; }
        }

        public double FrozenMargin //冻结保证金
        {
          get{ return frozenMarginField; }
          set{ frozenMarginField = value; }
        }

        public double ExerciseFrozenMargin //行权冻结保证金
        {
          get{ return exerciseFrozenMarginField; }
          set{ exerciseFrozenMarginField = value; }
        }

        public double RiskDegree //风险度
        {
          get{ return riskDegreeField; }
          set{ riskDegreeField = value; }
        }

        public double Premium //权利金
        {
          get{ return premiumField; }
          set{ premiumField = value; }
        }

        public double FrozenPremium //冻结权利金
        {
          get{ return frozenPremiumField; }
          set{ frozenPremiumField = value; }
        }

        public double Commission //手续费
        {
          get{ return commissionField; }
          set{ commissionField = value; }
        }

        public double FrozenCommission //冻结手续费
        {
          get{ return frozenCommissionField; }
          set{ frozenCommissionField = value; }
        }

        public double CloseProfit //平仓盈亏
        {
          get{ return closeProfitField; }
          set{ closeProfitField = value; }
        }

        public double PositionProfit //持仓盈亏
        {
          get{ return positionProfitField; }
          set{ positionProfitField = value; }
        }

        public double CloseProfitByDate //逐日盯市平仓盈亏
        {
          get{ return closeProfitByDateField; }
          set{ closeProfitByDateField = value; }
        }

        public double PositionProfitByDate //逐日盯市持仓盈亏
        {
          get{ return positionProfitByDateField; }
          set{ positionProfitByDateField = value; }
        }

        public double Deposit //入金金额
        {
          get{ return depositField; }
          set{ depositField = value; }
        }

        public double Withdraw //出金金额
        {
          get{ return withdrawField; }
          set{ withdrawField = value; }
        }

        public double FundMortgage //基金质押
        {
          get{ return fundMortgageField; }
          set{ fundMortgageField = value; }
        }

        public double WarrantMortgage //权证质押
        {
          get{ return warrantMortgageField; }
          set{ warrantMortgageField = value; }
        }

        public double FrozenBalance	//业务冻结
        {
          get{ return frozenBalanceField; }
          set{ frozenBalanceField = value; }
        }

        public double UnFrozenBalance //业务解冻
        {
          get{ return unFrozenBalanceField; }
          set{ unFrozenBalanceField = value; }
        }

        public sbyte CurrencyID//币种
        {
          get{ return currencyIdField; }
          set{ currencyIdField = value; }
        }

        public double HedgeRiskDegree //套保风险度
        {
            get { return hedgeRiskDegreeField; }
            set { hedgeRiskDegreeField = value; }
        }
    }
}
