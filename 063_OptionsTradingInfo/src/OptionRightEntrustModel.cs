namespace OptionsTradingInfo
{
    /// <summary>
    /// A row of the exercise page's pending exercise orders.
    /// </summary>
    public class OptionRightEntrustModel
    {
        public string OptionCode { get; set; }
    }
}
