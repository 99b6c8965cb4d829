/*
 * Maps one response record onto typed properties: a caller creates the object, calls Parser with
 * the unpacker, then reads the prices and amounts from the properties.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response
{
    using Comm;
    using T2Conn;

    public class Rsp8106009 : IApiRsp
    {
        /// <summary>
        /// Parser does not assign RequestID, ErrorNo or ErrorInfo, so they keep whatever value the
        /// caller gives them.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ArbitCode { get; set; }

        public string ExchangeType { get; set; }

        public double HighBuyPrice { get; set; }

        public int HighBuyAmount { get; set; }

        public double LowSellPrice { get; set; }

        public int LowSellAmount { get; set; }

        public double FutuHighPrice { get; set; }

        public double FutuLowPrice { get; set; }

        public double UplimitedPrice { get; set; }

        public double DownlimitedPrice { get; set; }

        public int TotalBuyAmount { get; set; }

        public int TotalSellAmount { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every read names its field and passes a fallback, an empty string for text and zero
            // for numbers.
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            // If a fallback is used, a price of 0.0 looks the same as a real zero price, so
            // callers cannot tell the two apart from this object alone.
            this.HighBuyPrice = unPacker.GetDouble("high_buy_price", 0.0);
            this.HighBuyAmount = unPacker.GetInt("high_buy_amount", 0);
            this.LowSellPrice = unPacker.GetDouble("low_sell_price", 0.0);
            this.LowSellAmount = unPacker.GetInt("low_sell_amount", 0);
            this.FutuHighPrice = unPacker.GetDouble("futu_high_price", 0.0);
            this.FutuLowPrice = unPacker.GetDouble("futu_low_price", 0.0);
            this.UplimitedPrice = unPacker.GetDouble("uplimited_price", 0.0);
            this.DownlimitedPrice = unPacker.GetDouble("downlimited_price", 0.0);
            // The totals are read as int, like the other amounts, while every price is read as
            // double.
            this.TotalBuyAmount = unPacker.GetInt("total_buy_amount", 0);
            this.TotalSellAmount = unPacker.GetInt("total_sell_amount", 0);
        }
    }
}
