namespace Prironor.Api.Ufx.Response
{
    public partial class Rsp338300
    {
        private static string FieldBeginBalance() { return "begin_balance"; }
        private static string FieldBeginEquityBalance() { return "begin_equity_balance"; }
        private static string FieldBeginFutuImpawnBalance() { return "begin_futu_impawn_balance"; }
        private static string FieldBeginInImpawnBalance() { return "begin_in_impawn_balance"; }
        private static string FieldBranchNo() { return "branch_no"; }
        private static string FieldBusinessFare() { return "business_fare"; }
        private static string FieldClientRiskRate() { return "client_risk_rate"; }
        private static string FieldCurrentBalance() { return "current_balance"; }
        private static string FieldDropIncome() { return "drop_income"; }
        private static string FieldDropIncomeFloat() { return "drop_income_float"; }
        private static string FieldDynaMarketValue() { return "dyna_market_value"; }
        private static string FieldEnableBailBalance() { return "enable_bail_balance"; }
        private static string FieldEnableBalance() { return "enable_balance"; }
        private static string FieldEntrustBalance() { return "entrust_balance"; }
        private static string FieldEntrustFare() { return "entrust_fare"; }
        private static string FieldEntrustMargin() { return "entrust_margin"; }
        private static string FieldEntrustPremium() { return "entrust_premium"; }
        private static string FieldEquityBalance() { return "equity_balance"; }
        private static string FieldErrorInfo() { return "error_info"; }
        private static string FieldErrorNo() { return "error_no"; }
        private static string FieldExchHoldMargin() { return "exch_hold_margin"; }
        private static string FieldExchRiskRate() { return "exch_risk_rate"; }
        private static string FieldFetchBalance() { return "fetch_balance"; }
        private static string FieldFrozenBalance() { return "frozen_balance"; }
        private static string FieldFuSwapBalance() { return "fu_swap_balance"; }
        private static string FieldFutuImpawnBalance() { return "futu_impawn_balance"; }
        private static string FieldHoldIncome() { return "hold_income"; }
        private static string FieldHoldIncomeFloat() { return "hold_income_float"; }
        private static string FieldHoldMargin() { return "hold_margin"; }
        private static string FieldImpawnEnableBalance() { return "impawn_enable_balance"; }
        private static string FieldInBalance() { return "in_balance"; }
        private static string FieldInImpawnBalance() { return "in_impawn_balance"; }
        private static string FieldInPremium() { return "in_premium"; }
        private static string FieldIneBailBalance() { return "ine_bail_balance"; }
        private static string FieldIneDropProfit() { return "ine_drop_profit"; }
        private static string FieldIneFrozenFare() { return "ine_frozen_fare"; }
        private static string FieldIneHoldProfit() { return "ine_hold_profit"; }
        private static string FieldInePreFrozenFare() { return "ine_pre_frozen_fare"; }
        private static string FieldInePreHoldBalance() { return "ine_pre_hold_balance"; }
        private static string FieldInterestBalance() { return "interest_balance"; }
        private static string FieldMarketBalance() { return "market_balance"; }
        private static string FieldMarketValue() { return "market_value"; }
        private static string FieldMoneyType() { return "money_type"; }
        private static string FieldOutBalance() { return "out_balance"; }
        private static string FieldOutImpawnBalance() { return "out_impawn_balance"; }
        private static string FieldOutPremium() { return "out_premium"; }
        private static string FieldPreEntrustBalance() { return "pre_entrust_balance"; }
        private static string FieldPurQuotaSh() { return "pur_quota_sh"; }
        private static string FieldPurQuotaSz() { return "pur_quota_sz"; }
        private static string FieldTradeUnit() { return "trade_unit"; }
    }
}
