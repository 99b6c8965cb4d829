namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Security kinds sent as stock_type in code-information queries.
    /// </summary>
    public static class StockTypeDefine
    {
        public const string OPTIONS = "O";
    }
}
