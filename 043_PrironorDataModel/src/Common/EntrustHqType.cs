namespace Prironor.DataModel.Common
{
  public enum EntrustHqType
  {
    ClickQuote,
    DblClickQuote,
    UpAndDown,
    HQ_QDABORDER, //焦点移至下单按钮
    GridQuote, //行情表格
    DataLimit, //涨跌停价
    QuickHq, //快捷行情
    Depth //深度行情
  }
}
