namespace OptionsTradingInfo
{
    /// <summary>
    /// 快速下单: the page id under which a contract is handed to the order panel; a pick of
    /// OptionlLevel 1 from it means closing the position.
    /// </summary>
    public static class PlaceOrderLightly
    {
        public static readonly string currentHandleId = "PlaceOrderLightly";
    }
}
