namespace Alnonex.Framework.Communication
{
    using System;

    /// <summary>
    /// One price level of the book; the 32-bit and 64-bit native levels read the same way.
    /// </summary>
    public class LevelInfo
    {
        internal LevelInfo(h5apiCharp.CH5LevelInfo level)
        {
            this.Price = Convert.ToDecimal(level.GetPrice());
            this.Volume = level.GetVolume();
            this.Count = level.GetCount();
        }

        internal LevelInfo(h5apiCharp.CH5LevelInfoInt64 level)
        {
            this.Price = Convert.ToDecimal(level.GetPrice());
            this.Volume = level.GetVolume();
            this.Count = level.GetCount();
        }

        public decimal Price { get; private set; }
        public long Volume { get; private set; }
        public int Count { get; private set; }
    }

    /// <summary>
    /// One minute of the intraday trend; DealVolume and DealAmount add up over the day.
    /// </summary>
    public class TrendUnit
    {
        internal TrendUnit(h5apiCharp.CH5TrendUnit unit)
        {
            this.Time = unit.GetTime();
            this.LastPrice = unit.GetPrice();
            this.AveragePrice = unit.GetAvgPrice();
            this.DealVolume = unit.GetVolume();
            this.DealAmount = unit.GetAmount();
        }

        public int Time { get; private set; }
        public double LastPrice { get; private set; }
        public double AveragePrice { get; private set; }
        public double DealVolume { get; private set; }
        public double DealAmount { get; private set; }
    }

    /// <summary>
    /// One candle. Time is yyyyMMdd for day and longer periods, YYMMDDHHmm (YY from 1990) for
    /// minute periods.
    /// </summary>
    public class Kline
    {
        internal Kline(h5apiCharp.CH5KInfo kline)
        {
            this.Time = kline.GetTime();
            this.OpenPrice = Convert.ToDecimal(kline.GetOpenPrice());
            this.HighPrice = Convert.ToDecimal(kline.GetHighPrice());
            this.LowPrice = Convert.ToDecimal(kline.GetLowPrice());
            this.ClosePrice = Convert.ToDecimal(kline.GetClosePrice());
            this.AvgPrice = Convert.ToDecimal(kline.GetAvgPrice());
            this.TotalVolume = Convert.ToDecimal(kline.GetTotalVolume());
            this.TotalAmount = Convert.ToDecimal(kline.GetTotalAmount());
        }

        public long Time { get; private set; }
        public decimal OpenPrice { get; private set; }
        public decimal HighPrice { get; private set; }
        public decimal LowPrice { get; private set; }
        public decimal ClosePrice { get; private set; }
        public decimal AvgPrice { get; private set; }
        public decimal TotalVolume { get; private set; }
        public decimal TotalAmount { get; private set; }
    }

    /// <summary>
    /// Address of a quote server.
    /// </summary>
    public class SvrAddress
    {
        public SvrAddress()
        {
        }

        internal SvrAddress(h5apiCharp.CH5tagSvrAddress address)
        {
            this.IP = address.GetIP();
            this.Port = address.GetPort();
        }

        public string IP { get; set; }
        public ushort Port { get; set; }
    }

    /// <summary>
    /// Result of testing one server address: its delay in milliseconds (-1 when not reached) and
    /// its load out of its total load.
    /// </summary>
    public class ConnectTestResult
    {
        public SvrAddress Address { get; internal set; }
        public ServerNetStatus Status { get; internal set; }
        public int Delay { get; internal set; }
        public int Load { get; internal set; }
        public int TotalLoad { get; internal set; }
    }

    /// <summary>
    /// One connection of the API: its addresses, the one in use and the markets it serves.
    /// </summary>
    public class ConnectInfo : IConnectInfo
    {
        private h5apiCharp.CH5IConnectInfo mgrConnectInfo = null;

        internal ConnectInfo(h5apiCharp.CH5IConnectInfo connectInfo)
        {
            this.mgrConnectInfo = connectInfo;
        }

        /// <summary>
        /// Fills svrAddress with the address; answers 0, or -1 for an unknown address id.
        /// </summary>
        public int GetConnAddress(int iAddressID, SvrAddress svrAddress)
        {
            h5apiCharp.CH5tagSvrAddress address = this.mgrConnectInfo.GetConnAddress(iAddressID);
            if (address == null || svrAddress == null)
                return -1;
            svrAddress.IP = address.GetIP();
            svrAddress.Port = address.GetPort();
            return 0;
        }

        public int GetConnectID() { return this.mgrConnectInfo.GetConnectID(); }
        public int GetCurrentAddressID() { return this.mgrConnectInfo.GetCurrentAddressID(); }
        public int GetMarket(int index) { return this.mgrConnectInfo.GetMarket(index); }
        public int GetMarketCount() { return this.mgrConnectInfo.GetMarketCount(); }
        public int GetAddressCount() { return this.mgrConnectInfo.GetAddressCount(); }
    }

    /// <summary>
    /// One price level of the NEEQ book.
    /// </summary>
    public class NEEQZSLevel
    {
        internal NEEQZSLevel(h5apiCharp.CH5NEEQZSLevel level)
        {
            this.Price = Convert.ToDecimal(level.GetPrice());
            this.Size = level.GetSize();
        }

        public decimal Price { get; private set; }
        public ulong Size { get; private set; }
    }

    /// <summary>
    /// One market maker order of the NEEQ queue.
    /// </summary>
    public class NEEQZSOrder
    {
        internal NEEQZSOrder(h5apiCharp.CH5NEEQZSOrder order)
        {
            this.Timestamp = order.GetTimestamp();
            this.Price = Convert.ToDecimal(order.GetPrice());
            this.Size = order.GetSize();
        }

        public uint Timestamp { get; private set; }
        public decimal Price { get; private set; }
        public ulong Size { get; private set; }
    }

    /// <summary>
    /// One agreement order of the NEEQ.
    /// </summary>
    public class NEEQXYOrder
    {
        internal NEEQXYOrder(h5apiCharp.CH5NEEQXYOrder order)
        {
            this.DealNO = order.GetDealNO();
            this.Status = order.GetStatus();
            this.OrderPrice = Convert.ToDecimal(order.GetOrderPrice());
            this.OrderVolume = order.GetOrderVolume();
            this.OrderTime = order.GetOrderTime();
            this.SellSide = order.GetSellSide();
            this.JYDY = order.GetJYDY();
            this.Reserved = order.GetReserved();
        }

        public uint DealNO { get; private set; }
        public uint Status { get; private set; }
        public decimal OrderPrice { get; private set; }
        public ulong OrderVolume { get; private set; }
        public uint OrderTime { get; private set; }
        public uint SellSide { get; private set; }
        public string JYDY { get; private set; }
        public sbyte Reserved { get; private set; }
    }

    /// <summary>
    /// Raised by the adapter when the API answers a call with an error code.
    /// </summary>
    public class H5Exception : Exception
    {
        public H5Exception(int errorNo, string message) : base(message)
        {
            this.ErrorNo = errorNo;
        }

        public int ErrorNo { get; private set; }
    }
}
