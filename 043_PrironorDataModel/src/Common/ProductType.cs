/*
 * Product category codes held as chars that mix digits and letters, for example PtSecu '6' (54)
 * and PtGold 'g' (103); the value 0 matches none of them.
 */
namespace Prironor.DataModel.Common
{
  /// <summary>
  /// ========================================================================
  /// FTI产品类别代码
  /// </summary>
  public enum ProductType
  {
    PtFutu = '1',
    PtFopt = '2',
    PtCombo = '3',
    PtSoptT = '4',
    PtFtoM = '5',
    PtSecu = '6',
    PtSopt = '7',
    PtTas = '8',
    PtGold = 'g',
    MarketPrice = 'M',
    CMEFuturesOrder = 'C'
  }
}
