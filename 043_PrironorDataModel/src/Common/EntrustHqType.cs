namespace Prironor.DataModel.Common
{
  public enum EntrustHqType
  {
    ClickQuote,
    DblClickQuote,
    UpAndDown
  }
}
