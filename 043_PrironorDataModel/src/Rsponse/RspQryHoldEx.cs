namespace Prironor.DataModel.Rsponse
{
    public static class RspQryHoldEx
    {
        /// <summary>
        /// 持仓查询的请求名称
        /// </summary>
        public const string CmdName = "HoldQuery";

        /// <summary>
        /// One position per account, exchange, code, direction and hedge flag.
        /// </summary>
        public static string GetHoldKey(this RspQryHold hold)
        {
            return string.Format("FundAccount:{0}#ExchangeType:{1}#EntrustCode:{2}#EntrustBs:{3}#Hedge:{4}",
                hold.FundAccount, hold.ExchangeType, hold.EntrustCode, hold.EntrustBs, hold.Hedge);
        }

        /// <summary>
        /// A securities position has no direction or hedge flag, so only account, exchange and code count.
        /// </summary>
        public static string GetSecuHoldKey(this RspQryHold hold)
        {
            return string.Format("FundAccount:{0}#ExchangeType:{1}#EntrustCode:{2}", hold.FundAccount, hold.ExchangeType, hold.EntrustCode);
        }

        /// <summary>
        /// Same form as UserBaseEx.GetUserKey, so a position matches its user's key.
        /// </summary>
        public static string GetUserKey(this RspQryHold hold)
        {
            return string.Format("{0}", hold.FundAccount);
        }
    }
}
