namespace QUABERIX.Component.Quote
{
    public static partial class UserContext
    {
        private static readonly QuotationManager _quotationManager = new QuotationManager();
        private static readonly HSProtoAdapter _hsProtoAdapter = new HSProtoAdapter(_quotationManager);

        /// <summary>
        /// 期权T型报价的查询
        /// </summary>
        public static HSProtoAdapter HSProtoAdapter => _hsProtoAdapter;

        /// <summary>
        /// 已查询到的期权T型报价
        /// </summary>
        public static QuotationManager QuotationManager => _quotationManager;
    }
}
