namespace Prironor.DataModel.Common
{
  public enum HedgeModelType
  {
    /// <summary>
    /// The codes skip '3', and Covered is '4' (52).
    /// </summary>
    None = '0',
    Hedge = '1',
    HedgeArbitrage = '2',
    Covered = '4'
  }
}
