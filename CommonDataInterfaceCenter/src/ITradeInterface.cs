using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Trade, quote and pricing facade of the option screens. A screen registers its
    /// subscriptions under its page id and releases them with T2Uint.
    /// </summary>
    public interface ITradeInterface
    {
        CommonErrorInfo Login(string account, string password, string serverKey);

        string GetOptionLoginPass(string account);

        void OperrateAfterLogin();

        UserBase getCurrentOptionOrStockUserBase(BusiType BusiSopt);

        void QryQuoteCommissionByUser(UserBase user);

        #region 行情
        void SubAllHistoryEtfData();

        List<StockClosePriceInfo> GetStockCloseList(string code, string exchange, int count, int minitueOrDay);

        void GetAllOptionMarketByFilter(CommonOptionMarketFilter filter);

        void GetAllSecMarket(CommonSecOptionMarketFilter filter);

        Dictionary<string, CommonMarketInfo> GetMarketData();

        Dictionary<string, CommonSecMarketInfo> GetMarketSecData();

        Dictionary<string, CommonOptionInfo> GetOptionData();

        Dictionary<string, List<string>> GetOptionDateDic();

        List<string> GetOptionType();

        Dictionary<string, string> GetRemainingDate(string subCode);

        Dictionary<string, List<CommonOptionInfo>> GetOption(string subCode);

        CommonOptionInfo GetSingleOptionInfo(string optionCode);

        CommonMarketInfo GetSingleMarketInfo(string optionCode);

        CommonSecMarketInfo GetSingleSecMarketInfo(string stockCode);
        #endregion

        #region 交易
        Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos, CommonTraceInfo commonTraceInfo, bool enableTrace, string currentHandleIdAndstrategyId);

        Dictionary<string, CommonExeciseEntrustReturn> sendExeciseEntrust(List<CommonExeciseEntrustInfo> entrustInfos);

        Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList);

        void CloseUnDealCmdByPageId(string pageId);

        List<CommonHoldInfo> GetOptionHold();

        CommonOptionHoldTableFilter GetOptionTradeHoldList(string id);

        CommonHoldTable GetOptionTradeHoldSingle(string optionCode, char OptholdType);

        CommonOptionHoldTableFilter GetOptionRightTradeHoldList(string id);

        CommonOptionEnturstTableFilter GetOptionTradeEntrustList(string id);

        CommonOptionEnturstTableFilter GetOptionRightTradeEntrustList(string id);

        CommonMergeExerciseEnturstTableFilter GetMergeExerciseEntrustList(string id);

        CommonOptionDealTableFilter GetOptionTradeDealList(string id);

        CommonOptionAssetFilter GetOptionAsset(string id);

        /// <summary>
        /// Registers a page id for the strategy notifications.
        /// </summary>
        void GetEvent(string id);

        /// <summary>
        /// Releases a page id.
        /// </summary>
        void T2Uint(string id);
        #endregion

        #region 定价
        double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend);

        double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend);

        double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend);
        #endregion
    }

    /// <summary>
    /// Trade facade of the stock account that stands beside the option account.
    /// </summary>
    public interface IStockTradeInterface
    {
        CommonOptionAssetFilter GetStockAsset(string id);

        CommonOptionHoldTableFilter GetStockTradeHoldList(string id);

        CommonHoldTable GetStockTradeHoldSingle(string stockCode);

        Dictionary<string, CommonEntrustReturn> SendEntrust(CommonEntrustInfo entrustInfo);

        Dictionary<string, CommonEntrustReturn> SendEntrustByBatch(List<CommonEntrustInfo> entrustInfos);

        Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> withdrawList);
    }
}
