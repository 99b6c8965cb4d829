// Stands in for the H5 quote API's .NET wrapper (h5apiCharp): the records it hands out for one security.
using System.Collections.Generic;

namespace h5apiCharp
{
    /// <summary>
    /// Static data of one security, one entry of a market's code table.
    /// </summary>
    public class CH5IStockInitInfo
    {
        internal int Market;
        internal int CodeType;
        internal string Code;
        internal string Name;
        internal double PrevPrice;
        internal int Status;

        public int GetMkt() { return Market; }
        public int GetCodeType() { return CodeType; }
        public string GetStockCode() { return Code; }
        public string GetStockName() { return Name; }
        public double GetPrevPrice() { return PrevPrice; }
        public int GetStockStatus() { return Status; }
    }

    /// <summary>
    /// Price and volume part of a snapshot.
    /// </summary>
    public class CH5ISimpleQuote
    {
        internal int StockStatus;
        internal int TradeStatus;
        internal double Open, High, Low, Last, Prev, Up, Down, Avg;
        internal double Volume;
        internal long Amount;
        internal double CurrentAmount;
        internal int Minutes;
        internal int Second;
        internal int InitDate;
        internal uint Timestamp;
        internal long Position;
        internal int Hand;
        internal ulong TotalBuy, TotalSell;
        internal double PreSettle, Settle, AuctionPrice, NationDebtRatio, Iopv;
        internal uint MatchVolume;
        internal string PhaseCode = string.Empty;

        public int GetStockStatus() { return StockStatus; }
        public int GetTradeStatus() { return TradeStatus; }
        public double GetOpenPrice() { return Open; }
        public double GetHighPrice() { return High; }
        public double GetLowPrice() { return Low; }
        public double GetLastPrice() { return Last; }
        public double GetPrevPrice() { return Prev; }
        public double GetUpPrice() { return Up; }
        public double GetDownPrice() { return Down; }
        public double GetAvgPrice() { return Avg; }
        public double GetVolum() { return Volume; }
        public long GetAmountInt64() { return Amount; }
        public double GetCurrentAmount() { return CurrentAmount; }
        /// <summary>Minutes since midnight of the last update.</summary>
        public int GetTimes() { return Minutes; }
        public int GetSecond() { return Second; }
        public int GetInitDate() { return InitDate; }
        /// <summary>HHmmss of the last update.</summary>
        public uint GetTimestamp() { return Timestamp; }
        public double GetPreJieSuanPrice() { return PreSettle; }
        public double GetJieSuanPrice() { return Settle; }
        public long GetPosition() { return Position; }
        public int GetHand() { return Hand; }
        public ulong GetTotalBuy() { return TotalBuy; }
        public ulong GetTotalSell() { return TotalSell; }
        public double GetAutionPrice() { return AuctionPrice; }
        public uint GetMatchVolume() { return MatchVolume; }
        public string GetTradingphasecode() { return PhaseCode; }
        public double GetNationDebetRatio() { return NationDebtRatio; }
        public double GetIOPV() { return Iopv; }
    }

    /// <summary>
    /// One price level of the book.
    /// </summary>
    public class CH5LevelInfo
    {
        internal double Price;
        internal uint Volume;
        internal int Count;

        public double GetPrice() { return Price; }
        public uint GetVolume() { return Volume; }
        public int GetCount() { return Count; }
    }

    /// <summary>
    /// One price level of the book with a 64-bit volume.
    /// </summary>
    public class CH5LevelInfoInt64
    {
        internal double Price;
        internal long Volume;
        internal int Count;

        public double GetPrice() { return Price; }
        public long GetVolume() { return Volume; }
        public int GetCount() { return Count; }
    }

    /// <summary>
    /// Bid and offer levels; level 0 is the best on each side.
    /// </summary>
    public class CH5IBidOffer
    {
        internal readonly List<CH5LevelInfoInt64> Bids = new List<CH5LevelInfoInt64>();
        internal readonly List<CH5LevelInfoInt64> Offers = new List<CH5LevelInfoInt64>();

        public int GetLevels() { return System.Math.Max(Bids.Count, Offers.Count); }
        public CH5LevelInfo GetBidInfo(int level) { return Narrow(Level(Bids, level)); }
        public CH5LevelInfo GetOfferInfo(int level) { return Narrow(Level(Offers, level)); }
        public CH5LevelInfoInt64 GetBidInfoInt64(int level) { return Level(Bids, level); }
        public CH5LevelInfoInt64 GetOfferInfoInt64(int level) { return Level(Offers, level); }

        /// <summary>
        /// A level the side does not have reads as an empty level, as the API's fixed-size book does.
        /// </summary>
        private CH5LevelInfoInt64 Level(List<CH5LevelInfoInt64> side, int level)
        {
            if (level < 0 || level >= GetLevels()) return null;
            return level < side.Count ? side[level] : new CH5LevelInfoInt64();
        }

        private static CH5LevelInfo Narrow(CH5LevelInfoInt64 l)
        {
            return l == null ? null : new CH5LevelInfo { Price = l.Price, Volume = (uint)l.Volume, Count = l.Count };
        }
    }

    /// <summary>
    /// One candle. Time is yyyyMMdd for daily and longer periods; for intraday periods it is
    /// YYMMDDHHmm with YY counted from 1990.
    /// </summary>
    public class CH5KInfo
    {
        internal long Time;
        internal double Open, High, Low, Close, Avg;
        internal double Volume;
        internal double Amount;

        public long GetTime() { return Time; }
        public double GetOpenPrice() { return Open; }
        public double GetHighPrice() { return High; }
        public double GetLowPrice() { return Low; }
        public double GetClosePrice() { return Close; }
        public double GetAvgPrice() { return Avg; }
        public double GetTotalVolume() { return Volume; }
        public double GetTotalAmount() { return Amount; }
    }

    /// <summary>
    /// One minute of the intraday trend.
    /// </summary>
    public class CH5TrendUnit
    {
        internal int Time;
        internal double Price, Avg;
        internal double Volume, Amount;

        /// <summary>HHmm of the minute.</summary>
        public int GetTime() { return Time; }
        public double GetPrice() { return Price; }
        public double GetAvgPrice() { return Avg; }
        public double GetVolume() { return Volume; }
        public double GetAmount() { return Amount; }
    }

    /// <summary>
    /// The intraday trend of one security, one unit per minute, oldest first.
    /// </summary>
    public class CH5ISimpleTrend
    {
        internal readonly List<CH5TrendUnit> Units = new List<CH5TrendUnit>();

        public unsafe CH5TrendUnit GetTrend(int* count)
        {
            *count = Units.Count;
            return Units.Count > 0 ? Units[0] : null;
        }

        public CH5TrendUnit GetTrendByIndex(int index)
        {
            return index >= 0 && index < Units.Count ? Units[index] : null;
        }
    }

    /// <summary>
    /// The candles of one security for one period, oldest first. GetKInfo selects a window of
    /// them and GetKInfoByIndex reads inside that window.
    /// </summary>
    public class CH5IKInfo
    {
        internal readonly List<CH5KInfo> All = new List<CH5KInfo>();
        private List<CH5KInfo> window = new List<CH5KInfo>();

        /// <summary>
        /// Direction 0 reads backward: the window ends offset candles before the newest and holds
        /// at most *number candles. Any other direction reads forward from the offset-th oldest.
        /// *number comes back as the count in the window.
        /// </summary>
        public unsafe CH5KInfo GetKInfo(int kType, int direction, int offset, int* number)
        {
            int wanted = *number;
            if (offset < 0) offset = 0;
            int start, end;
            if (direction == 0)
            {
                end = System.Math.Max(0, All.Count - offset);
                start = wanted > 0 ? System.Math.Max(0, end - wanted) : 0;
            }
            else
            {
                start = System.Math.Min(offset, All.Count);
                end = wanted > 0 ? System.Math.Min(All.Count, start + wanted) : All.Count;
            }
            window = All.GetRange(start, end - start);
            *number = window.Count;
            return window.Count > 0 ? window[0] : null;
        }

        public CH5KInfo GetKInfoByIndex(int index)
        {
            return index >= 0 && index < window.Count ? window[index] : null;
        }
    }

    /// <summary>
    /// Address of one quote server.
    /// </summary>
    public class CH5tagSvrAddress
    {
        internal string Ip;
        internal ushort Port;

        public string GetIP() { return Ip; }
        public ushort GetPort() { return Port; }
    }

    /// <summary>
    /// A market's status and code table.
    /// </summary>
    public class CH5IMarketOverview
    {
        internal int MarketType;
        internal int Status;
        internal int TradeDate;
        internal int MarketTime;
        internal readonly List<CH5tagSvrAddress> Servers = new List<CH5tagSvrAddress>();
        internal readonly List<CH5IStockInitInfo> Codes = new List<CH5IStockInitInfo>();

        public int GetMarketType() { return MarketType; }
        public int GetMktStatus() { return Status; }
        public int GetTradeDate() { return TradeDate; }
        public int GetMktTime() { return MarketTime; }
        public int GetMktSvrCount() { return Servers.Count; }
        public CH5tagSvrAddress GetMktSvrInfo(int index) { return index >= 0 && index < Servers.Count ? Servers[index] : null; }
        public int GetTotalCount() { return Codes.Count; }
        public CH5IStockInitInfo GetStockInitInfo(int index) { return index >= 0 && index < Codes.Count ? Codes[index] : null; }

        /// <summary>Commodity orders: the stand-in server carries none.</summary>
        public CH5IXYJYOrder GetXYJYOrderCache() { return null; }

        /// <summary>
        /// Sum of the code table's codes and dates; changes whenever the table does.
        /// </summary>
        public int GetChecksum()
        {
            int sum = TradeDate;
            foreach (CH5IStockInitInfo c in Codes)
            {
                sum = unchecked(sum * 31 + (c.Code ?? string.Empty).GetHashCode());
            }
            return sum;
        }
    }
}
