// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): records of the interbank (CFETS) market and of
// bond quotes, which the stand-in server does not carry. The stand-in never hands one out; the API answers
// null or "no data" for them.
namespace h5apiCharp
{
    public interface CUhqIHQCBTProductStatics
    {
        string GetTransTime();
        string GetSecurityID();
        string GetSymbol();
        double GetPreClosPrc();
        double GetPreAvgPrc();
        double GetOpenPrice();
        double GetLastPrice();
        double GetHighPrice();
        double GetLowPrice();
        double GetClosePrice();
        double GetAvgPrice();
        double GetBalance();
        double GetDif();
        double GetPreYld();
        double GetAvgPrcYld();
        double GetOpenYld();
        double GetLastYld();
        double GetHighestYld();
        double GetLowestYld();
        double GetCloseYld();
        double GetPreAvgYld();
    }

    public interface CUhqIHQCBTTopofBook
    {
        string GetTransTime();
        string GetSecurityID();
        double GetTotalAmt();
        double GetOpenPrice();
        double GetOpenYield2();
        string GetB0SettlTp();
        string GetS0SettlTp();
        double GetB0Price();
        double GetS0Price();
        double GetB0Yield2();
        double GetS0Yield2();
        double GetB0Amount();
        double GetS0Amount();
        double GetB0LeftAmt();
        double GetS0LeftAmt();
    }

    public interface CUhqIHQCBTDepthofBook
    {
        string GetTransTime();
        string GetSecurityID();
        double GetTotalAmt();
        double GetOpenPrice();
        double GetOpenYield2();
        string GetB1SettlTp();
        string GetS1SettlTp();
        double GetB1Price();
        double GetS1Price();
        double GetB1Yield2();
        double GetS1Yield2();
        double GetB1Amount();
        double GetS1Amount();
        double GetB1LeftAmt();
        double GetS1LeftAmt();
        string GetB2SettlTp();
        string GetS2SettlTp();
        double GetB2Price();
        double GetS2Price();
        double GetB2Yield2();
        double GetS2Yield2();
        double GetB2Amount();
        double GetS2Amount();
        double GetB2LeftAmt();
        double GetS2LeftAmt();
        string GetB3SettlTp();
        string GetS3SettlTp();
        double GetB3Price();
        double GetS3Price();
        double GetB3Yield2();
        double GetS3Yield2();
        double GetB3Amount();
        double GetS3Amount();
        double GetB3LeftAmt();
        double GetS3LeftAmt();
        string GetB4SettlTp();
        string GetS4SettlTp();
        double GetB4Price();
        double GetS4Price();
        double GetB4Yield2();
        double GetS4Yield2();
        double GetB4Amount();
        double GetS4Amount();
        double GetB4LeftAmt();
        double GetS4LeftAmt();
        string GetB5SettlTp();
        string GetS5SettlTp();
        double GetB5Price();
        double GetS5Price();
        double GetB5Yield2();
        double GetS5Yield2();
        double GetB5Amount();
        double GetS5Amount();
        double GetB5LeftAmt();
        double GetS5LeftAmt();
    }

    public interface CUhqIHQCBTNewMarketMaking
    {
        string GetSecurityID();
        string GetSymbol();
        string GetTransTime();
        string GetSecurityTp();
        string GetB1QuoteID();
        string GetS1QuoteID();
        string GetB1SettlTp();
        string GetS1SettlTp();
        double GetB1Price();
        double GetS1Price();
        double GetB1Yield2();
        double GetS1Yield2();
        double GetB1FullPrc();
        double GetS1FullPrc();
        double GetB1Amount();
        double GetS1Amount();
        string GetB1ClMethod();
        string GetS1ClMethod();
        string GetB1SettlDt();
        string GetS1SettlDt();
        string GetB1DelivTp();
        string GetS1DelivTp();
        string GetB1SettCur();
        string GetS1SettCur();
        double GetB1CurRate();
        double GetS1CurRate();
        string GetB1PartyID();
        string GetS1PartyID();
        string GetB1TraderID();
        string GetS1TraderID();
        string GetB2QuoteID();
        string GetS2QuoteID();
        string GetB2SettlTp();
        string GetS2SettlTp();
        double GetB2Price();
        double GetS2Price();
        double GetB2Yield2();
        double GetS2Yield2();
        double GetB2FullPrc();
        double GetS2FullPrc();
        double GetB2Amount();
        double GetS2Amount();
        string GetB2ClMethod();
        string GetS2ClMethod();
        string GetB2SettlDt();
        string GetS2SettlDt();
        string GetB2DelivTp();
        string GetS2DelivTp();
        string GetB2SettCur();
        string GetS2SettCur();
        double GetB2CurRate();
        double GetS2CurRate();
        string GetB2PartyID();
        string GetS2PartyID();
        string GetB2TraderID();
        string GetS2TraderID();
        string GetB3QuoteID();
        string GetS3QuoteID();
        string GetB3SettlTp();
        string GetS3SettlTp();
        double GetB3Price();
        double GetS3Price();
        double GetB3Yield2();
        double GetS3Yield2();
        double GetB3FullPrc();
        double GetS3FullPrc();
        double GetB3Amount();
        double GetS3Amount();
        string GetB3ClMethod();
        string GetS3ClMethod();
        string GetB3SettlDt();
        string GetS3SettlDt();
        string GetB3DelivTp();
        string GetS3DelivTp();
        string GetB3SettCur();
        string GetS3SettCur();
        double GetB3CurRate();
        double GetS3CurRate();
        string GetB3PartyID();
        string GetS3PartyID();
        string GetB3TraderID();
        string GetS3TraderID();
        string GetB4QuoteID();
        string GetS4QuoteID();
        string GetB4SettlTp();
        string GetS4SettlTp();
        double GetB4Price();
        double GetS4Price();
        double GetB4Yield2();
        double GetS4Yield2();
        double GetB4FullPrc();
        double GetS4FullPrc();
        double GetB4Amount();
        double GetS4Amount();
        string GetB4ClMethod();
        string GetS4ClMethod();
        string GetB4SettlDt();
        string GetS4SettlDt();
        string GetB4DelivTp();
        string GetS4DelivTp();
        string GetB4SettCur();
        string GetS4SettCur();
        double GetB4CurRate();
        double GetS4CurRate();
        string GetB4PartyID();
        string GetS4PartyID();
        string GetB4TraderID();
        string GetS4TraderID();
        string GetB5QuoteID();
        string GetS5QuoteID();
        string GetB5SettlTp();
        string GetS5SettlTp();
        double GetB5Price();
        double GetS5Price();
        double GetB5Yield2();
        double GetS5Yield2();
        double GetB5FullPrc();
        double GetS5FullPrc();
        double GetB5Amount();
        double GetS5Amount();
        string GetB5ClMethod();
        string GetS5ClMethod();
        string GetB5SettlDt();
        string GetS5SettlDt();
        string GetB5DelivTp();
        string GetS5DelivTp();
        string GetB5SettCur();
        string GetS5SettCur();
        double GetB5CurRate();
        double GetS5CurRate();
        string GetB5PartyID();
        string GetS5PartyID();
        string GetB5TraderID();
        string GetS5TraderID();
    }

    public interface CUhqIHQCBTWDHB
    {
        string GetSecurityID();
        string GetSettlTp();
        string GetTransTime();
        string GetB1Type();
        string GetS1Type();
        string GetB1QuoteID();
        string GetS1QuoteID();
        double GetB1Price();
        double GetS1Price1();
        double GetB1Yield2();
        double GetS1Yield2();
        double GetB1Amount();
        double GetS1Amount();
        string GetB1DelivTp();
        string GetS1DelivTp();
        string GetB1Comment();
        string GetS1Comment();
        string GetB1BrokerTp();
        string GetS1BrokerTp();
        string GetB2Type();
        string GetS2Type();
        string GetB2QuoteID();
        string GetS2QuoteID();
        double GetB2Price();
        double GetS2Price();
        double GetB2Yield2();
        double GetS2Yield2();
        double GetB2Amount();
        double GetS2Amount();
        string GetB2DelivTp();
        string GetS2DelivTp();
        string GetB2Comment();
        string GetS2Comment();
        string GetB2BrokerTp();
        string GetS2BrokerTp();
        string GetB3Type();
        string GetS3Type();
        string GetB3QuoteID();
        string GetS3QuoteID();
        double GetB3Price();
        double GetS3Price();
        double GetB3Yield2();
        double GetS3Yield2();
        double GetB3Amount();
        double GetS3Amount();
        string GetB3DelivTp();
        string GetS3DelivTp();
        string GetB3Comment();
        string GetS3Comment();
        string GetB3BrokerTp();
        string GetS3BrokerTp();
        string GetB4Type();
        string GetS4Type();
        string GetB4QuoteID();
        string GetS4QuoteID();
        double GetB4Price();
        double GetS4Price();
        double GetB4Yield2();
        double GetS4Yield2();
        double GetB4Amount();
        double GetS4Amount();
        string GetB4DelivTp();
        string GetS4DelivTp();
        string GetB4Comment();
        string GetS4Comment();
        string GetB4BrokerTp();
        string GetS4BrokerTp();
        string GetB5Type();
        string GetS5Type();
        string GetB5QuoteID();
        string GetS5QuoteID();
        double GetB5Price();
        double GetS5Price();
        double GetB5Yield2();
        double GetS5Yield2();
        double GetB5Amount();
        double GetS5Amount();
        string GetB5DelivTp();
        string GetS5DelivTp();
        string GetB5Comment();
        string GetS5Comment();
        string GetB5BrokerTp();
        string GetS5BrokerTp();
    }

    public interface CUhqIHQCBTSumscopeTwoWayQuote
    {
        string GetSecurityID();
        string GetSymbol();
        string GetQuoteTime();
        double GetBidSize();
        double GetOfferSize();
        double GetBidYield();
        double GetOfferYield();
        double GetBidNetPrice();
        double GetOfferNetPrice();
        string GetBidComment();
        string GetOfferComment();
        string GetBrokerType();
        double GetBidNetPrice1();
        double GetOfferNetPrice1();
        double GetBidSize1();
        double GetOfferSize1();
        double GetBidNetPrice2();
        double GetOfferNetPrice2();
        double GetBidSize2();
        double GetOfferSize2();
        double GetBidNetPrice3();
        double GetOfferNetPrice3();
        double GetBidSize3();
        double GetOfferSize3();
        double GetBidNetPrice4();
        double GetOfferNetPrice4();
        double GetBidSize4();
        double GetOfferSize4();
        double GetBidNetPrice5();
        double GetOfferNetPrice5();
        double GetBidSize5();
        double GetOfferSize5();
        string GetBidBrokerType1();
        string GetBidBrokerType2();
        string GetBidBrokerType3();
        string GetBidBrokerType4();
        string GetBidBrokerType5();
        string GetOfferBrokerType1();
        string GetOfferBrokerType2();
        string GetOfferBrokerType3();
        string GetOfferBrokerType4();
        string GetOfferBrokerType5();
        double GetBidYield1();
        double GetOfferYield1();
        double GetBidYield2();
        double GetOfferYield2();
        double GetBidYield3();
        double GetOfferYield3();
        double GetBidYield4();
        double GetOfferYield4();
        double GetBidYield5();
        double GetOfferYield5();
        double GetBidNetPrice6();
        double GetOfferNetPrice6();
        double GetBidSize6();
        double GetOfferSize6();
        string GetBidBrokerType6();
        string GetOfferBrokerType6();
        double GetBidYield6();
        double GetOfferYield6();
    }

    public interface CUhqIHQCBTMarketMaking
    {
        string GetBLegDType();
        double GetBLegOrdQty();
        double GetBLegPrice();
        double GetBLegPrin();
        double GetBLegTPrcpl();
        string GetBLegType();
        double GetBlegYield();
        string GetBPartyID();
        string GetBPartyNm();
        string GetBTrdName();
        string GetID();
        string GetQStatus();
        string GetQuoteTime();
        string GetSecurityID();
        string GetSide();
        string GetSLegDType();
        double GetSLegOrdQty();
        double GetSLegPrice();
        double GetSLegPrin();
        double GetSLegTPrcpl();
        string GetSLegType();
        double GetSlegYield();
        string GetSymbol();
        string GetTransTime();
    }

    public interface CUhqIHQCBTMarketOrder
    {
        string GetExecID();
        string GetExecType();
        double GetLastQty();
        double GetPrice();
        string GetSecurityID();
        string GetSide();
        string GetSymbol();
        string GetTradeDate();
        string GetTradeTime();
        string GetTradeType();
        string GetTransTime();
        string GetTrMethod();
        double GetYld2();
    }

    public interface CUhqIHQCBTBrokerOrder
    {
        string GetSecurityID();
        string GetSymbol();
        string GetTradeTime();
        double GetLastPrice();
        string GetSettlType();
        string GetBrokerType();
    }

    public interface H5BondGscjSnapshot
    {
        string GetsStockCode();
        string GetsStockName();
        string GetsMarketNo();
        int GetiTimeStamp();
        string GetsCodeType();
        int GetiInitDate();
        double GetdYesterdayClosePrice();
        double GetdYesterdayWeightedAvgPrice();
        double GetdOpenPrice();
        double GetdHighPrice();
        double GetdLowPrice();
        double GetdLastPrice();
        double GetdWeightedAvgPrice();
        double GetdTotalQty();
        double GetdTotalAmount();
        double GetdTotalNum();
        double GetdYesterdayCloseYield();
        double GetdYesterdayWeightedAvgYield();
        double GetdOpenYield();
        double GetdHighYield();
        double GetdLowYield();
        double GetdLastYield();
        double GetdWeightedAvgYield();
    }

    public interface H5BondQdbjSnapshot
    {
        string GetsStockCode();
        string GetsStockName();
        string GetsMarketNo();
        string GetsBuyOrderNo();
        int GetiBuyQuoteTime();
        string GetsBuyQuoter();
        string GetsSaleOrderNo();
        int GetiSaleQuoteTime();
        string GetsSaleQuoter();
        int GetiInitDate();
        double GetdBuyNetPrice();
        double GetdBuyQty();
        double GetdBuyAllPrice();
        double GetdBuyProfitRatio();
        double GetdSaleNetPrice();
        double GetdSaleQty();
        double GetdSaleAllPrice();
        double GetdSaleProfitRatio();
        double GetdAccruedInterest();
        string GetsRecordStatus();
    }

    public interface CUhqINewBondHq
    {
        string GetRecordNo();
        string GetReportSeat();
        string GetReportCode();
        string GetOrdType();
        string GetQuoteID();
        string GetMemberID();
        string GetInvestorType();
        string GetInvestorID();
        string GetInvestorName();
        string GetTraderCode();
        int GetSettlPeriod();
        int GetSettlType();
        string GetMemo();
        string GetSecondaryOrderID();
        int GetBidTransType();
        string GetTradeDate();
        string GetExecType();
        double GetEntrustPrice();
        double GetEntrustAmount();
        string GetSide();
        string GetTransactDate();
        string GetTransactTime();
        string GetMDStreamID();
        int GetBidExecInstType();
        double GetLowLimitPrice();
        double GetHighLimitPrice();
        double GetMinQty();
    }

    public interface CUhqINewBondTransHq
    {
        string GetRecordNo();
        string GetReportCode();
        int GetBidApplSeqNum();
        int GetOfferApplSeqNum();
        int GetSettlPeriod();
        int GetSettlType();
        string GetSecondaryOrderID();
        string GetExecType();
        double GetLastPrice();
        double GetLastAmount();
        string GetSide();
        string GetTransactDate();
        string GetTransactTime();
        string GetMDStreamID();
        int GetBidExecInstType();
        double GetMarginPrice();
    }

    /// <summary>One pushed interbank record: its market and code and the record of its theme.</summary>
    public interface CUhqYhjStockInfo
    {
        int GetMkt();
        string GetStockCode();
        string GetStockName();
        CUhqIHQCBTMarketMaking GetHQCBTMarketMaking();
        CUhqIHQCBTMarketOrder GetHQCBTMarketOrder();
        CUhqIHQCBTBrokerOrder GetHQCBTBrokerOrder();
        CUhqIHQCBTProductStatics GetHQCBTProductStatics();
        CUhqIHQCBTTopofBook GetHQCBTTopofBook();
        CUhqIHQCBTDepthofBook GetHQCBTDepthofBook();
        CUhqIHQCBTNewMarketMaking GetHQCBTNewMarketMaking();
        CUhqIHQCBTWDHB GetHQCBTWDHB();
        CUhqIHQCBTSumscopeTwoWayQuote GetHQCBTSumscopeTwoWayQuote();
    }

    /// <summary>A batch of interbank records of one theme.</summary>
    public interface CUhqIYhjRealTimeEX
    {
        int GetHQCBTMarketMakingCount();
        CUhqIHQCBTMarketMaking GetHQCBTMarketMaking(int index);
        int GetHQCBTMarketOrderCount();
        CUhqIHQCBTMarketOrder GetHQCBTMarketOrder(int index);
        int GetHQCBTBrokerOrderCount();
        CUhqIHQCBTBrokerOrder GetHQCBTBrokerOrder(int index);
        int GetHQCBTProductStaticsCount();
        CUhqIHQCBTProductStatics GetHQCBTProductStatics(int index);
        int GetHQCBTTopofBookCount();
        CUhqIHQCBTTopofBook GetHQCBTTopofBook(int index);
        int GetHQCBTDepthofBookCount();
        CUhqIHQCBTDepthofBook GetHQCBTDepthofBook(int index);
        int GetHQCBTNewMarketMakingCount();
        CUhqIHQCBTNewMarketMaking GetHQCBTNewMarketMaking(int index);
        int GetHQCBTWDHBCount();
        CUhqIHQCBTWDHB GetHQCBTWDHB(int index);
        int GetHQCBTSumscopeTwoWayQuoteCount();
        CUhqIHQCBTSumscopeTwoWayQuote GetHQCBTSumscopeTwoWayQuote(int index);
    }

    public interface GsCjHqList
    {
        int GetGsCjHqListCount();
        H5BondGscjSnapshot GetGsCjHqList(int index);
    }

    public interface GsQdbjHqList
    {
        int GetGsQdbjHqListCount();
        H5BondQdbjSnapshot GetGsQdbjHqList(int index);
    }

    public interface CUhqINewBondHqList : System.IDisposable
    {
        int GetNewBondHqCount();
        CUhqINewBondHq GetNewBondHqByIndex(int index);
    }

    public interface CUhqINewBondTransHqList : System.IDisposable
    {
        int GetCount();
        CUhqINewBondTransHq GetElemByIndex(int index);
    }

    public interface CUhqIRemainAmountHq
    {
        int GetMarketNo();
        double GetThresholdAmount();
        double GetPosAmt();
        int GetAmountStatus();
        string GetTradeStatus();
    }

    /// <summary>Shanghai post-close fixed-price quote.</summary>
    public interface CUhqISHPHDJHQ
    {
        double GetBusinessAmount();
        double GetBusinessBalance();
        double GetClosePrice();
        double GetBuyVolume();
        double GetSellVolume();
        string GetTradingPhaseCode();
        string GetAbsoluteTimeStamp();
        int GetInitDate();
    }

    /// <summary>Shenzhen post-close quote.</summary>
    public interface CUhqISzSpjPHDJHQ
    {
        double GetPrevClosePx();
        double GetNumTrades();
        double GetTotalVolumeTrade();
        double GetReferPrice();
        double GetBuyAmount();
        double GetSaleAmount();
        string GetTradingPhaseCode();
        string GetAbsoluteTimeStamp();
        int GetInitDate();
    }

    /// <summary>Shenzhen post-close quote.</summary>
    public interface CUhqISzCjlPHDJHQ
    {
        double GetPrevClosePx();
        double GetNumTrades();
        double GetTotalVolumeTrade();
        double GetReferPrice();
        double GetBuyAmount();
        double GetSaleAmount();
        string GetTradingPhaseCode();
        string GetAbsoluteTimeStamp();
        int GetInitDate();
    }

    /// <summary>Shenzhen post-close quote.</summary>
    public interface CUhqISzPHDJHQ
    {
        double GetPrevClosePx();
        double GetNumTrades();
        double GetTotalVolumeTrade();
        double GetTotalValueTrade();
        double GetReferPrice();
        double GetBuyAmount();
        double GetSaleAmount();
        string GetTradingPhaseCode();
        string GetAbsoluteTimeStamp();
        int GetInitDate();
    }

    /// <summary>Commodity (agreement) orders of a market.</summary>
    public interface CH5IXYJYOrder
    {
        int GetXYZROrderCount();
        CH5IXYJYOrderUnit GetXYZROrderByIndex(int index);
    }

    public interface CH5IXYJYOrderUnit
    {
        string GetReportCode();
        string GetRecordNo();
        string GetReportSeat();
        double GetEntrustPrice();
        double GetEntrustAmount();
        string GetTransactDate();
        string GetTransactTime();
        string GetSide();
        string GetContactInfo();
        string GetTransType();
        string GetConfirmID();
        string GetBulkunderweightFlag();
        string GetExecType();
    }
}
