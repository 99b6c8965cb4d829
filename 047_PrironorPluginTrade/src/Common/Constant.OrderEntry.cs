namespace Prironor.Plugin.Trade
{
    public static partial class Constant
    {
        /// <summary>
        /// 深交所
        /// </summary>
        public const string ExchangeTypeSZ = ExchangeType.SZType;
    }
}
