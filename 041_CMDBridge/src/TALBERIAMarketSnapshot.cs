/*
 * Market data record that reaches handlers through CCLRMdAdapterSpi.OnRtnMarketData and
 * CCLRTradeAdapterSpi.OnRspQryMarketData. It holds day-level prices and limits, volume and open
 * interest, and five bid and ask levels. The levels are numbered fields rather than arrays, so any
 * code that walks the depth must name each field.
 */
namespace CMDBridge
{
  public class TALBERIAMarketSnapshot
  {
    public sbyte DataType;
    public int TradingDay;
    public string ExchangeID;
    public string InstrumentID;
    public string ProductID;
    public double LastPrice;
    public double PreSettlementPrice;
    public double PreClosePrice;
    public double OpenPrice;
    public double HighestPrice;
    public double LowestPrice;
    /// <summary>
    /// Volumes, balance and open interest are doubles like the prices, so fractional values fit.
    /// </summary>
    public double TradeVolume;
    public double TradeBalance;
    public double OpenInterest;
    public double ClosePrice;
    public double SettlementPrice;
    public double UpperLimitPrice;
    public double LowerLimitPrice;
    public double TickSize;
    public double PreDelta;
    public double CurrDelta;
    public int UpdateTime;
    public double BidPrice1;
    public double BidVolume1;
    public double AskPrice1;
    public double AskVolume1;
    public double BidPrice2;
    public double BidVolume2;
    public double AskPrice2;
    public double AskVolume2;
    public double BidPrice3;
    public double BidVolume3;
    public double AskPrice3;
    public double AskVolume3;
    public double BidPrice4;
    public double BidVolume4;
    public double AskPrice4;
    public double AskVolume4;
    public double BidPrice5;
    public double BidVolume5;
    public double AskPrice5;
    public double AskVolume5;
    public double AveragePrice;
    public double PreOpenInterest;
    public sbyte InstrumentTradeStatus;
    public double MinLimitedAmount;
  }
}
