/*
 * Holds one account-funds response record and fills it from a T2 unpacker. The caller creates the
 * object, then calls Parser, which reads each value by its field id and passes an empty string or
 * zero as the default argument. Several properties read a field id whose name differs from the
 * property's own, so the mapping in Parser, not the names, decides what each property holds.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    public class Rsp8106000 : IApiRsp
    {
        public int RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回消息
        /// </summary>
        public string ErrorInfo { get; set; }
        public string TraderAccount { get; set; }
        public string TraderId { get; set; }
        public string MoneyType { get; set; }
        public double CurrentBalance { get; set; }
        public double EnableBalance { get; set; }
        public double FrozenBalance { get; set; }
        public double UnfrozenBalance { get; set; }
        public double EntrustBalance { get; set; }
        public double HoldIncome { get; set; }
        public double HoldIncomeFloat { get; set; }
        public double BeginEquityBalance { get; set; }
        public double EquityBalance { get; set; }
        public double DropIncome { get; set; }
        public double DropIncomeFloat { get; set; }
        public double BusinessFare { get; set; }
        public double HoldMargin { get; set; }
        public double ClientRiskRate { get; set; }
        public double PreEntrustBalance { get; set; }
        public double FetchBalance { get; set; }
        public double OutPremium { get; set; }
        public double InPremium { get; set; }
        public double DynaMarketValue { get; set; }
        public double MarketBalance { get; set; }
        public double InBalance { get; set; }
        public double OutBalance { get; set; }
        public double FutuImpawnBalance { get; set; }
        public double BeginFutuImpawnBalance { get; set; }
        /// <summary>
        /// A plain field, not a property. The constructor sets it to an empty string and Parser
        /// never assigns it, so it stays empty unless a caller sets it.
        /// </summary>
        public string BrokerId;
        public double EntrustMargin { get; set; }
        public double EntrustFare { get; set; }
        public double EntrustPremium { get; set; }
        /// <summary>
        /// Parser never assigns this field, so it keeps the char default '\0' unless a caller sets
        /// it.
        /// </summary>
        public char AccessPlatType;

        public Rsp8106000()
        {
            this.BrokerId = string.Empty;
        }

        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.TraderAccount = unPacker.GetStr(Fid.TRADER_ACCOUNT, "");
            // TraderId is read from the branch number field id.
            this.TraderId = unPacker.GetStr(Fid.BRANCH_NO, "");
            this.MoneyType = unPacker.GetStr(Fid.MONEY_TYPE, "");
            // The balance reads are offset by one name: CurrentBalance takes BALANCE,
            // EnableBalance takes CURRENT_BALANCE, and EntrustBalance below takes
            // PRE_ENABLE_BALANCE.
            this.CurrentBalance = unPacker.GetDouble(Fid.BALANCE, (double)0);
            this.EnableBalance = unPacker.GetDouble(Fid.CURRENT_BALANCE, (double)0);
            this.FrozenBalance = unPacker.GetDouble(Fid.FROZEN_BALANCE, (double)0);
            this.UnfrozenBalance = unPacker.GetDouble(Fid.UNFROZEN_BALANCE, (double)0);
            this.EntrustBalance = unPacker.GetDouble(Fid.PRE_ENABLE_BALANCE, (double)0);
            this.HoldIncome = unPacker.GetDouble(Fid.CLOSE_PROFIT, (double)0);
            this.HoldIncomeFloat = unPacker.GetDouble(Fid.CLOSE_PROFIT_FLOAT, (double)0);
            this.BeginEquityBalance = unPacker.GetDouble(Fid.INIT_EQUITY, (double)0);
            this.EquityBalance = unPacker.GetDouble(Fid.EQUITY, (double)0);
            this.DropIncome = unPacker.GetDouble(Fid.CLOSE_YK, (double)0);
            this.DropIncomeFloat = unPacker.GetDouble(Fid.CLOSE_YK_FLOAT, (double)0);
            this.BusinessFare = unPacker.GetDouble(Fid.FARE1, (double)0);
            this.HoldMargin = unPacker.GetDouble(Fid.MARGIN, (double)0);
            this.ClientRiskRate = unPacker.GetDouble(Fid.RISK_RATIO, (double)0);
            this.PreEntrustBalance = unPacker.GetDouble(Fid.PRE_BALANCE, (double)0);
            this.FetchBalance = unPacker.GetDouble(Fid.FETCH_BALANCE, (double)0);
            // EntrustMargin, EntrustPremium and EntrustFare take ENTRUST_BALANCE, ENTRUST_YK and
            // ENTRUST_FARE.
            this.EntrustMargin = unPacker.GetDouble(Fid.ENTRUST_BALANCE, (double)0);
            this.EntrustPremium = unPacker.GetDouble(Fid.ENTRUST_YK, (double)0);
            this.EntrustFare = unPacker.GetDouble(Fid.ENTRUST_FARE, (double)0);
            // OutPremium reads the FARE2 field and InPremium reads INCOME_BALANCE.
            this.OutPremium = unPacker.GetDouble(Fid.FARE2, (double)0);
            this.InPremium = unPacker.GetDouble(Fid.INCOME_BALANCE, (double)0);
            this.DynaMarketValue = unPacker.GetDouble(Fid.MARKET_VALUE, (double)0);
            this.MarketBalance = unPacker.GetDouble(Fid.ASSET_BALANCE, (double)0);
            // InBalance and OutBalance come from the yesterday and today fetch-balance ids.
            this.InBalance = unPacker.GetDouble(Fid.YESTERDAY_FETCH_BALANCE, (double)0);
            this.OutBalance = unPacker.GetDouble(Fid.TODAY_FETCH_BALANCE, (double)0);
            this.FutuImpawnBalance = unPacker.GetDouble(Fid.IMPAWN_BALANCE, (double)0);
            // This read must stay after the FutuImpawnBalance read, because its default is that
            // already-parsed value. If IMPAWN_BALANCE gave 5000 and the unpacker falls back to the
            // default for INIT_IMPAWN_BALANCE, BeginFutuImpawnBalance also becomes 5000. If this
            // read ran first, the default would be 0.
            this.BeginFutuImpawnBalance = unPacker.GetDouble(Fid.INIT_IMPAWN_BALANCE, (double)this.FutuImpawnBalance);
        }
    }
}
