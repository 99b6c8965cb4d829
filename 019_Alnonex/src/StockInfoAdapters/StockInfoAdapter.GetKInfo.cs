namespace StockInfoAdapters
{
    using Alnonex.Framework.Communication;

    unsafe partial class StockInfoAdapter
    {
        /// <summary>
        /// Same subscribe pattern as the other getters, for candles of kType: deriction 0 reads back
        /// from the newest candle, offset candles before it, at most number of them. number comes
        /// back as the count the API answered. Pushes go through OnStockReceived.
        /// </summary>
        public IKInfo GetKInfo(KType kType, int deriction, int offset, ref int number, RecvStockInfo callback, int param)
        {
            this.kInfo = null;
            this.stockCallback = null;
            h5apiCharp.CH5IKInfo source = null;
            int count = number;

            if (callback != null)
            {
                this.stockCallback = new RecvStockInfo(callback);
                h5apiCharp.H5_RECV_FUNCTIONDelegate recvFunction = new h5apiCharp.H5_RECV_FUNCTIONDelegate(this.OnStockReceived);
                source = h5StockInfo.GetKInfo((int)kType, deriction, offset, &count, recvFunction, param);
            }
            else
            {
                source = h5StockInfo.GetKInfo((int)kType, deriction, offset, &count, null, param);
            }
            number = count;

            if (source != null)
            {
                this.kInfo = new KInfo(source, kType);
            }
            return this.kInfo;
        }
    }
}
