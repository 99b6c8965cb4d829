/*
 * Adapts a native CH5IStockInitInfo to IStockInitInfo, calling the native getter on every property
 * read instead of caching values.
 */
namespace Alnonex.Framework.Communication
{
    using System;

    internal class StockInitInfo : IStockInitInfo
    {
        private h5apiCharp.CH5IStockInitInfo mgrStockInitInfo = null;

        /// <summary>
        /// The native object is stored without a null check; with null, every property throws
        /// NullReferenceException.
        /// </summary>
        internal StockInitInfo(h5apiCharp.CH5IStockInitInfo stockInitInfo)
        {
            this.mgrStockInitInfo = stockInitInfo;
        }

        public string StockCode
        {
            get
            {
                return this.mgrStockInitInfo.GetStockCode();
            }
        }

        public string StockName
        {
            get
            {
                return this.mgrStockInitInfo.GetStockName();
            }
        }

        public decimal PrevPrice
        {
            get
            {
                // Convert.ToDecimal turns the native price into decimal and throws
                // OverflowException for a value outside decimal's range.
                return Convert.ToDecimal(this.mgrStockInitInfo.GetPrevPrice());
            }
        }

        public int StockStatus
        {
            get
            {
                return this.mgrStockInitInfo.GetStockStatus();
            }
        }

        public int CodeType
        {
            get
            {
                return this.mgrStockInitInfo.GetCodeType();
            }
        }

        public int MarketType
        {
            get
            {
                return this.mgrStockInitInfo.GetMkt();
            }
        }
    }
}
