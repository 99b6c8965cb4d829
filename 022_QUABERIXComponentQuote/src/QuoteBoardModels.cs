using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    // Row and field models of the quote boards. The lists the detail views step through
    // (CurrentQuoteListProvider) take the product of each row; the boards add the rest.

    /// <summary>
    /// 报价表一行
    /// </summary>
    public partial class QuoteBoardDetailVM : ViewModelBase
    {
        public string ProdCode { get; set; }

        public string MarketCode { get; set; }
    }

    /// <summary>
    /// 简易报价板一行
    /// </summary>
    public partial class QuaberixQuoteSimpleBoardVM : ViewModelBase
    {
        public string StockCode { get; set; }

        public string StockName { get; set; }

        public string MarketCode { get; set; }
    }

    /// <summary>
    /// 报价表字段
    /// </summary>
    public partial class QuoteBoardFieldParam
    {
    }

    /// <summary>
    /// 宿主提供的自定义报价表字段
    /// </summary>
    public partial class QuoteBoardCustomFieldParam
    {
    }

    /// <summary>
    /// 宿主提供的自定义字段取值
    /// </summary>
    public partial class QuoteBoardColumnDataModel
    {
    }
}
