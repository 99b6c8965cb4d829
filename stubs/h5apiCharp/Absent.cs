// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): record kinds of markets the stand-in
// server does not carry (NEEQ quotes, block trades, Hong Kong breakers, bond quotes). The stand-in
// never hands one out; the API answers null for them.
namespace h5apiCharp
{
    public interface CH5NEEQZSLevel
    {
        double GetPrice();
        ulong GetSize();
    }

    public interface CH5INEEQZSLevelQuote
    {
        uint GetTimestamp();
        int GetTimes();
        int GetSecond();
        int GetLevels();
        CH5NEEQZSLevel GetBidLevelInfo(int levelNo);
        CH5NEEQZSLevel GetOfferLevelInfo(int levelNo);
    }

    public interface CH5NEEQZSOrder
    {
        uint GetTimestamp();
        double GetPrice();
        ulong GetSize();
    }

    public interface CH5INEEQZSOrderQuote
    {
        uint GetTimestamp();
        int GetTimes();
        int GetSecond();
        int GetBidOrderCount();
        int GetOfferOrderCount();
        CH5NEEQZSOrder GetBidOrderInfo(int levelNo);
        CH5NEEQZSOrder GetOfferOrderInfo(int levelNo);
    }

    public interface CH5NEEQXYOrder
    {
        uint GetDealNO();
        uint GetStatus();
        double GetOrderPrice();
        ulong GetOrderVolume();
        uint GetOrderTime();
        uint GetSellSide();
        string GetJYDY();
        sbyte GetReserved();
    }

    public interface CH5INEEQXYOrderQuote
    {
        uint GetTimestamp();
        int GetAnsType();
        int GetOrderCount();
        CH5NEEQXYOrder GetXYOrderInfo(int index);
    }

    public interface CH5INEEQZSOrderLevelQuote
    {
        CH5INEEQZSOrderQuote GetNEEQZSOrderQuoteInfo();
        CH5INEEQZSLevelQuote GetNEEQZSLevelQuoteInfo();
    }

    public interface CH5IRealTimeByClose
    {
        uint GetRealTime();
        CH5ISimpleQuote GetSimpleQuoteInfo();
        CH5IBidOffer GetBidOffer();
    }

    public interface CH5IRealTimeByAverage
    {
        uint GetRealTime();
        CH5ISimpleQuote GetSimpleQuoteInfo();
        CH5IBidOffer GetBidOffer();
    }

    public interface PeerQuote
    {
        string GetsBuyQuoter();
        string GetsBuyOrderNo();
        int GetiBuyQuoteTime();
        double GetdBuyQty();
        double GetdBuyProfitRatio();
        double GetdBuyNetPrice();
        double GetdBuyAllPrice();
        string GetsSaleQuoter();
        string GetsSaleOrderNo();
        int GetiSaleQuoteTime();
        double GetdSaleQty();
        double GetdSaleProfitRatio();
        double GetdSaleNetPrice();
        double GetdSaleAllPrice();
        double GetdAccruedInterest();
    }

    public interface StockSource
    {
        string GetsStockCode();
        string GetsStockName();
        int GetiInitDate();
        string GetsMarketNo();
        int GetGSQDBJPEERCount();
        PeerQuote GetGSQDBJPEERHQByIndex(int index);
    }

    public interface CH5IVCMStockBreakerInfo
    {
        double GetRefPrice();
        double GetUpperPrice();
        double GetLowerPrice();
        uint GetStartTime();
        uint GetEndTime();
        uint GetTimestamp();
    }

    public interface CH5ICASStockBreakerInfo
    {
        double GetRefPrice();
        double GetUpperPrice();
        double GetLowerPrice();
        byte GetOrderyDirection();
        ulong GetOrderQuantity();
        uint GetTimestamp();
        double GetIEP();
        double GetIEV();
    }

    public interface CH5IPOSStockBreakerInfo
    {
        double GetReferencePrice();
        double GetBuyDownPrice();
        double GetBuyUpPrice();
        double GetSaleDownPrice();
        double GetSaleUpPrice();
        byte GetOrdImbDirection();
        uint GetTimeStamp();
        double GetAmount();
    }
}
