/*
 * Holds one account balance reply and fills it from a T2 unpacker. A caller creates the object and
 * calls Parser on an unpacker holding the reply. Parser copies the error code and message, the
 * currency and the balance amounts by field name, giving a fallback value for each one.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp332254 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int BranchNo { get; set; }
        public string PtinvestAccount { get; set; }
        public string TradeUnit { get; set; }
        public string MoneyType { get; set; }

        public double TotalAsset { get; set; }
        public double SumIncome { get; set; }
        public double MarketValue { get; set; }

        public double CurrentBalance { get; set; }
        public double EnableBalance { get; set; }
        public double FrozenBalance { get; set; }
        public double UnfrozenBalance { get; set; }
        public double FundBalance { get; set; }

        public string PositionStr { get; set; }
        public double EntrustBuyBalance { get; set; }
        public double FetchBalance { get; set; }
        public double RealBuyBalance { get; set; }

        /// <summary>
        /// Each field is looked up by name, with 0 or an empty string passed as the fallback, so a
        /// zero balance and an absent field can end up looking the same.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Parser does not stop on a nonzero ErrorNo; the balance fields are read either way.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            MoneyType = unPacker.GetStr("money_type", "");

            CurrentBalance = unPacker.GetDouble("current_balance", 0);
            EnableBalance = unPacker.GetDouble("enable_balance", 0);
            FetchBalance = unPacker.GetDouble("fetch_balance", 0);
            FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
            UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
            FundBalance = unPacker.GetDouble("fund_balance", 0);
            EntrustBuyBalance = unPacker.GetDouble("entrust_buy_balance", 0);
            RealBuyBalance = unPacker.GetDouble("real_buy_balance", 0);
        }
    }
}
