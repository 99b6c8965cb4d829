using Prironor.Api.TradeApi.FutuImpl;
using Prironor.DataModel.Common;

namespace DefaultImpls
{
    /// <summary>
    /// Heli connector for server versions that have no adapter of their own: the VELMENIA
    /// implementation as it stands, without the version-specific overrides.
    /// </summary>
    internal class TradeApiDefaultImpl : ClientTradeApiUfxVELMENIAImpl
    {
        public TradeApiDefaultImpl(UserBase user, ServerConfig server)
            : base(user, server)
        {
        }
    }
}
