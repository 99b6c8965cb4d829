/*
 * Holds one reply record of futures contract details and fills it from a T2 unpacker. Parser reads
 * each field by its wire name and passes a default value for it. The error number and text are
 * read first, then the contract attributes, in one pass with no other shared state.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Each property mirrors a named field of the reply. Until Parser assigns a property, it keeps
    /// its CLR default: 0, null or '\0'.
    /// </summary>
    public class Rsp360412 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public string FutuName { get; set; }

        public string FutucodeType { get; set; }

        public string MoneyType { get; set; }

        /// <summary>
        /// Parser passes a space as the default when it reads char flags, so these differ from the
        /// '\0' the property holds before parsing.
        /// </summary>
        public char StopFlag { get; set; }

        public int AmountPerHand { get; set; }

        public char FutuReportUnit { get; set; }

        public char PriceUnit { get; set; }

        public double FutuPriceStep { get; set; }

        public double OpenUnit { get; set; }

        public double DropUnit { get; set; }

        public int MaxMarketAmount { get; set; }

        public int MaxLimitedAmount { get; set; }

        public int ExpireDate { get; set; }

        public int StartDeliverDate { get; set; }

        public int EndDeliverDate { get; set; }

        public string PositionStr { get; set; }

        public int MarketDate { get; set; }

        public double OpenRatio { get; set; }

        public double OpenMargin { get; set; }

        public string FoptExpiry { get; set; }

        public double FoptStrikePrice { get; set; }

        public double PreDelta { get; set; }

        public char FutuProductType { get; set; }

        public char FoptType { get; set; }

        public string UnderlyingCode { get; set; }

        public int StrikeDate { get; set; }

        public char PreferFlag { get; set; }

        public char HighSidePreferFlag { get; set; }

        public double PreDeltaValue { get; set; }

        public double MinMargin { get; set; }

        public char SpecialFutucodeFlag { get; set; }

        public char ReportFlag { get; set; }

        /// <summary>
        /// Sets properties by field name. It passes an empty string, a space or zero as the
        /// default, matching the string, char and numeric reads.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            MoneyType = unPacker.GetStr("money_type", "");
            FutuReportUnit = unPacker.GetChar("futu_report_unit", ' ');
            PriceUnit = unPacker.GetChar("price_unit", ' ');
            PreferFlag = unPacker.GetChar("prefer_flag", ' ');
            StopFlag = unPacker.GetChar("stop_flag", ' ');
            AmountPerHand = unPacker.GetInt("amount_per_hand", 0);
            // open_unit and drop_unit are read with GetInt and widened implicitly into double
            // properties, so a reply value of 5 is stored as 5.0.
            OpenUnit = unPacker.GetInt("open_unit", 0);
            DropUnit = unPacker.GetInt("drop_unit", 0);
            MaxMarketAmount = unPacker.GetInt("max_market_amount", 0);
            MaxLimitedAmount = unPacker.GetInt("max_limited_amount", 0);
            // The price step is the only value this method reads with GetDouble.
            FutuPriceStep = unPacker.GetDouble("futu_price_step", 0d);
            FutucodeType = unPacker.GetStr("futucode_type", "");
            FutuName = unPacker.GetStr("futu_name", "");
            // expire_date is stored as a plain int, with 0 passed as its default.
            ExpireDate = unPacker.GetInt("expire_date", 0);
        }
    }
}
