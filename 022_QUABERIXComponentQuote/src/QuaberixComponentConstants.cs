namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Behaviour-record event and field names of the quote components; each text is the name itself.
    /// </summary>
    internal static partial class QuaberixComponentConstants
    {
        public const string ExportButtonClick = nameof(ExportButtonClick);
        public const string ExportButtonClickHandBook = nameof(ExportButtonClickHandBook);
        public const string ExportButtonClickFileName = nameof(ExportButtonClickFileName);
        public const string ExportButtonClickStockCode = nameof(ExportButtonClickStockCode);
    }
}
