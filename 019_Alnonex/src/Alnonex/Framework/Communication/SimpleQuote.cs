/*
 * Adapts a native quote to ISimpleQuote, reading every field from the native object on each
 * property access rather than copying a snapshot. Two reads of the same property can therefore
 * differ if the native record changes in between. Most price fields pass through
 * Convert.ToDecimal, while status, time, count and a few other fields are returned in their native
 * types.
 */
using System;
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class SimpleQuote : ISimpleQuote
    {

        private CH5ISimpleQuote mgrSimpleQuote= null;
        internal SimpleQuote(CH5ISimpleQuote simpleQuote)
        {
            this.mgrSimpleQuote = simpleQuote;
        }

        #region ISimpleQuote 成员

        public int StockStatus
        {
            get { return this.mgrSimpleQuote.GetStockStatus(); }
        }

        public int TradeStatus
        {
            get { return this.mgrSimpleQuote.GetTradeStatus(); }
        }

        public decimal OpenPrice
        {
            // If the native getter returns a double or float, Convert.ToDecimal rounds to that
            // type's significant digits. It throws OverflowException for NaN, infinity or
            // magnitudes beyond decimal's range, and the same holds for every Convert.ToDecimal
            // price below.
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetOpenPrice()); }
        }

        public decimal HighPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetHighPrice()); }
        }

        public decimal LowPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetLowPrice()); }
        }

        public decimal LastPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetLastPrice()); }
        }

        public decimal PrevPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetPrevPrice()); }
        }

        public decimal UpPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetUpPrice()); }
        }

        public decimal DownPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetDownPrice()); }
        }

        public decimal AvgPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetAvgPrice()); }
        }

        public decimal Volume
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetAmount()); }
        }

        public long Amount
        {
            get { return Convert.ToInt64(this.mgrSimpleQuote.GetVolum()); }
        }

        public int CurrentMinute
        {
            // The minute value is read from the native GetTimes getter.
            get { return this.mgrSimpleQuote.GetTimes(); }
        }

        public int CurrentSecond
        {
            get { return this.mgrSimpleQuote.GetSecond(); }
        }

        public uint Timestamp
        {
            get { return this.mgrSimpleQuote.GetTimestamp(); }
        }

        public decimal PreJieSuanPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetPreJieSuanPrice()); }
        }

        public decimal JieSuanPrice
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetJieSuanPrice()); }
        }

        public long Position
        {
            // Position, Hand, TotalBuy and TotalSell are returned with no Convert call, so their
            // range is whatever the native getters give.
            get { return this.mgrSimpleQuote.GetPosition(); }
        }

        public int Hand
        {
            get { return this.mgrSimpleQuote.GetHand(); }
        }

        public ulong TotalBuy
        {
            get { return this.mgrSimpleQuote.GetTotalBuy(); }
        }

        public ulong TotalSell
        {
            get { return this.mgrSimpleQuote.GetTotalSell(); }
        }

        public double AutionPrice
        {
            get
            {
                // The auction price stays a double and is not converted to decimal, so a NaN or
                // infinity from native code reaches the caller instead of raising
                // OverflowException.
                return this.mgrSimpleQuote.GetAutionPrice();
            }
        }

        public uint MatchVolume
        {
            get
            {
                return this.mgrSimpleQuote.GetMatchVolume();
            }
        }

        public string Tradingphasecode
        {
            get
            {
                // The phase code string is handed back exactly as the native layer returns it,
                // with no trimming or null substitution.
                return this.mgrSimpleQuote.GetTradingphasecode();
            }
        }

        public decimal NationDebetRatio
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetNationDebetRatio()); }
        }

        public decimal IOPV
        {
            get { return Convert.ToDecimal(this.mgrSimpleQuote.GetIOPV()); }
        }
        #endregion
    }
}
