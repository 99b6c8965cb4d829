/*
 * Defines string constants whose values equal their own names, one for each trade order parameter,
 * so callers can refer to these parameter names without repeating the literals.
 */
namespace Prironor.Plugin.Trade.Common
{
    class TradeParamXml
    {

        public const string Exchange = "Exchange";
        public const string Contract = "Contract";
        public const string FundAccount = "FundAccount";
        public const string Bs = "Bs";
        public const string EntrustPrice = "EntrustPrice";
        public const string EntrustAmount = "EntrustAmount";
        public const string Hedge = "Hedge";
        public const string SpringPrice = "SpringPrice";
        public const string WeaveType = "WeaveType";
    }
}
