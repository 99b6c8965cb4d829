namespace Prironor.DataModel.Rsponse
{
    public static class RspRiskWarnningInfoEx
    {
        /// <summary>
        /// One warning per trader account, risk id, exchange and code.
        /// </summary>
        public static string RiskInfoKey(this RspRiskWarnningInfo rsp)
        {
            return string.Format("{0}#{1}#{2}#{3}", rsp.TraderAccount, rsp.FutuRiskId, rsp.ExchangeType, rsp.FutuCode);
        }
    }
}
