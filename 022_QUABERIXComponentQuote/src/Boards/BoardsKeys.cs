namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Layout field IDs of the quote board; a field ID is also the name of the row property
    /// (QuoteBoardDetailVM) its column binds to.
    /// </summary>
    public static class FieldNames
    {
        public const string INDEX = "Index";
        public const string INDEXNEW = "IndexNew";
        public const string PRODCODE = "ProdCode";
        public const string NAME = "Name";
        public const string RTC = "RTC";
        public const string PRESETTLEMENTPRICE = "PreSettlementPrice";
        public const string EXECUTEPRI = "ExercisePrice";
        public const string DISTANCE = "Distance";
    }

    /// <summary>
    /// Layout field IDs that the header editor never lets the user delete (index time, time,
    /// bid 1 and offer 1 columns).
    /// </summary>
    public static class QuaberixQuoteBoardFieldTimeID
    {
        public const string quaberixQB_IndexFieldTimeID = nameof(quaberixQB_IndexFieldTimeID);
        public const string quaberixQB_FieldTimeID = nameof(quaberixQB_FieldTimeID);
        public const string quaberixQB_BidSet = nameof(quaberixQB_BidSet);
        public const string quaberixQB_OfferSet = nameof(quaberixQB_OfferSet);
    }

    /// <summary>
    /// Snapshot field names the sort requests ask the quote source to return.
    /// </summary>
    public static class QuoteFields
    {
        public const string Name = nameof(Name);
        public const string LatestPrice = nameof(LatestPrice);
        public const string THEORETICAL_RISING = nameof(THEORETICAL_RISING);
    }

    /// <summary>
    /// Snapshot field names the board's own sorting asks for.
    /// </summary>
    public static class QuoteFieldKeys
    {
        public const string IncPresentPrice = nameof(IncPresentPrice);
        public const string Status = nameof(Status);
        public const string UsEtfOrderDvolu = nameof(UsEtfOrderDvolu);
    }

    /// <summary>
    /// Behaviour (usage analysis) event names; each name's text is the name itself.
    /// </summary>
    public static class BehaviorTypes
    {
        public const string Operation_点击 = nameof(Operation_点击);
        public const string Page_切换市场信息 = nameof(Page_切换市场信息);
    }

    /// <summary>
    /// Behaviour (usage analysis) field names; each name's text is the name itself.
    /// </summary>
    public static class BehaviorFieldTypes
    {
        public const string Control_控件功能 = nameof(Control_控件功能);
        public const string Control_使用详情 = nameof(Control_使用详情);
    }
}

namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// Key formats of the layout entities.
    /// </summary>
    public static class EntityConst
    {
        /// <summary>
        /// ID of the default (full) column pool of a category: "_Default" + category.
        /// </summary>
        public const string QuoteBoardTempIDFormat = "_Default{0}";
    }
}

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Log texts of the quote board; each text is its key.
    /// </summary>
    internal static class LocalResources
    {
        public const string ErrorGetProductList = nameof(ErrorGetProductList);
    }
}

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Market codes the underlying board picks its layouts by.
    /// </summary>
    public static class MarketCodeConst
    {
        /// <summary>Hong Kong stocks.</summary>
        public const string HKStock = QUABERIX.Common.Models.MarketCodeConstant.HongKongExchanges_M;
        /// <summary>Hong Kong futures exchange options.</summary>
        public const string HKOption = "XHKF";
        /// <summary>CBOE options.</summary>
        public const string USOption = "XCBO";
        /// <summary>Eurex options.</summary>
        public const string EUOption = "XEUR";
    }

    /// <summary>
    /// Names of the public block menus; each name's text is the name itself.
    /// </summary>
    public static class QuoteConstData
    {
        public static class PublicBlockNames
        {
            public const string MyOption = nameof(MyOption);
            public const string UnderlyingPro = nameof(UnderlyingPro);
        }
    }

    /// <summary>
    /// Index columns of the quote database the HK index board sorts and returns.
    /// </summary>
    public enum DBColumn
    {
        INDEXSYSINDID = 0,
        INDEXSHOWNAME = 1,
    }

    /// <summary>
    /// Keys of the quote component's texts (here the routed event names).
    /// </summary>
    public static class QuoteStringResources
    {
        public const string StockDoubleClickedEvent = "StockDoubleClicked";
        public const string StockClickedEvent = "StockClicked";
    }

    /// <summary>
    /// Text of a quote component key; each key's text is the key itself.
    /// </summary>
    internal static class Localization
    {
        public static string GetString(string key)
        {
            return key;
        }
    }
}

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Market (block) codes of the Shanghai boards the block rank switches between.
    /// </summary>
    public static class QuoteKeys
    {
        public const string ShangZhengMarket = QUABERIX.Common.Models.MarketCodeConstant.ShangHaiExchanges;
        public const string ShangZhengMarketA = "XSHG.ESA.M";
        public const string ShangZhengMarketB = "XSHG.ESB";
        public const string ShangHaiKeChuangMarketCode = "XSHG.ESA.KSH";
        public const string ShangZhengMarketQuZhai = "XSHG.D.CB";
    }

    /// <summary>
    /// Names of the Shanghai boards the block rank shows.
    /// </summary>
    public static class BlockName
    {
        public const string ShangZhengZonghe = "上证综合";
        public const string KeChuangBan = "科创板";
        public const string ShangZhengA = "上证A股";
        public const string ShangZhengB = "上证B股";
        public const string ShangZhengQuZhai = "上证转债";
    }

    /// <summary>
    /// Log texts of the quote boards; each text is its key.
    /// </summary>
    internal static class Constants
    {
        public const string LogErrorInfo = nameof(LogErrorInfo);
    }
}
