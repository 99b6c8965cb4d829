namespace Prironor.Plugin.Trade.Engine
{
    /// <summary>
    /// Option combination strategies; a combined position's strategy id is the member's number as
    /// text (for BC, "2").
    /// </summary>
    public enum OptionStragyType
    {
        /// <summary>跨期价差</summary>
        BE = 1,
        /// <summary>认购价差</summary>
        BC = 2,
        /// <summary>认沽价差</summary>
        BP = 3,
        /// <summary>跨式</summary>
        BDK = 4,
        /// <summary>认购牛市价差</summary>
        BBC = 5,
        /// <summary>认沽牛市价差</summary>
        BBP = 6,
    }
}
