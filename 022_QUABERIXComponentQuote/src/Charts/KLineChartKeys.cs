using ModulusFE;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Topics of the K-line chart's hot keys: the texts its constructor registers them under.
    /// </summary>
    internal static class KeysTopic
    {
        /// <summary>Ctrl+V: 个股灵动</summary>
        public const string QUOTE_INDIVIDUAL = "87406";

        /// <summary>Ctrl+B: 向后复权</summary>
        public const string QUOTE_BACK_REPAIR = "87464";

        /// <summary>Ctrl+R: 向前复权</summary>
        public const string QUOTE_FORE_REPAIR = "45210";

        /// <summary>Alt+1..9: 显示窗口数</summary>
        public const string QUOTE_WINDOWS_NUM1 = "87524";

        /// <summary>Tab: 显示/隐藏主图指标</summary>
        public const string QUOTE_HIDE_MAIN_INDICATORS = "87560";
    }

    /// <summary>
    /// Keys of the behaviour records the charts write (see BehaviorAnalysisManager).
    /// </summary>
    internal static class ModuleAdaptor
    {
        public const string OperationType = "operationName";
        public const string SecondaryOperationType = "operationExtend";
        public const string ComponentName = "operationItem";
        public const string CodeOrThemeID = "extendValue";
    }

    /// <summary>
    /// Texts of the K-line chart's axes.
    /// </summary>
    internal static class ResourceStrings
    {
        public const string HandleCTZ_Wan = "万";
        public const string HandleCTZ_Yi = "亿";
    }

    /// <summary>
    /// Formulas of the volume panel's indicators.
    /// </summary>
    internal static class IndicatorHandle
    {
        /// <summary>成交量</summary>
        public const string TitleAmountHandle = "VOL";

        /// <summary>成交额</summary>
        public const string TitleBalanceHandle = "AMO";
    }

    /// <summary>
    /// The default volume bars of the price panel: their formula and colour resources.
    /// </summary>
    internal static class ApplyDefaultVolColorLocation
    {
        public const string Location = "VOL";
        public const string UpColorKey = "TextUpBrush";
        public const string DownColorKey = "TextDownBrush";
    }

    /// <summary>
    /// Drawings saved by the K-line chart.
    /// </summary>
    internal static class LineEntryModelExtensions
    {
        /// <summary>The saved drawing is this drawing of the chart (same key).</summary>
        public static bool IsMatch(this LineEntryModel model, LineEntry line)
        {
            return model != null && line != null && model.Key == line.Key;
        }
    }
}

/// <summary>
/// Hidden strings of the K-line chart: each hands back the text of its key.
/// </summary>
internal static class HTXaUWJ1MlLXw93WhWes
{
    public const string l5Y271liaaY = nameof(l5Y271liaaY);
    public const string lRYeG0VevnH = nameof(lRYeG0VevnH);
    public const string BKixU = nameof(BKixU);
    public const string RcMOUiuq8p = nameof(RcMOUiuq8p);
    public const string DTOwq = nameof(DTOwq);
    public const string GN40E = nameof(GN40E);
    public const string S1TMq = nameof(S1TMq);
}

/// <summary>
/// Hidden strings of the K-line chart's title: each hands back the text of its key.
/// </summary>
internal static class PE4Jt1US0w5
{
    public const string GSKKEpkQCgNr = nameof(GSKKEpkQCgNr);
}
