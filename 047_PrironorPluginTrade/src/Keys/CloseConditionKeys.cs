/*
 * String constants that name the fields of a close condition, so code can refer to each field key
 * through a compile-time constant rather than a repeated literal.
 */
namespace Prironor.Plugin.Trade.Keys
{
    class CloseConditionKeys
    {
        public const string FundAccount = "FundAccount";
        /// <summary>
        /// The member name and its value differ: Contract holds the text ContractCode.
        /// </summary>
        public const string Contract = "ContractCode";
        public const string Bs = "Bs";
        public const string Weavetype = "Weavetype";
        public const string Hedge = "Hedge";
        public const string EntrustPrice = "EntrustPrice";
        public const string OverTick = "OverTick";
        public const string EntrustAmount = "EntrustAmount";
        public const string CoditionType = "CoditionType";
        public const string LastExpress = "LastExpress";
        public const string TriggerTime = "TriggerTime";
        public const string AddPriceExpress = "AddPriceExpress";
        public const string AddPriceEx = "AddPriceEx";
        public const string StopLossType = "StopLossType";
        public const string LProfitPrice = "LProfitPrice";
        public const string LLossPrice = "LLossPrice";
        public const string TimeType = "TimeType";
    }
}
