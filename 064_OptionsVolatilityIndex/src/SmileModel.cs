namespace OptionsVolatilityIndex
{
    /// <summary>
    /// One strike of an expiry with the codes of its call and put.
    /// </summary>
    public class SmileModel
    {
        public string StrikePrice { get; set; }

        public string CallOptionCode { get; set; }

        public string PutOptionCode { get; set; }
    }

    /// <summary>
    /// A refresh interval the 3D smile offers; Time is in seconds.
    /// </summary>
    public class TimeModel
    {
        public int Time { get; set; }

        public string TimeName { get; set; }

        public override string ToString()
        {
            return TimeName;
        }
    }
}
