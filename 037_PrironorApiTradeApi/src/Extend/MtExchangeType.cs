using Prironor.Common.Public;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// Local exchange codes of the Speed (stock option) quote snapshots: they all belong to the SSE
    /// option market; an empty code (no exchange given) counts as that market too.
    /// </summary>
    public static class MtExchangeType
    {
        public const string MtSHOPT = GlobalConstants.SHSEOPTEX;
        public const string MtSHOPT2 = GlobalConstants.SHSEOPTEX;
        public const string MtSHOPT3 = GlobalConstants.SHSEOPTEX;
        public const string MtMtError = "";
    }
}
