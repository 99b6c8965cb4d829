namespace Prironor.DataModel.Common
{
  public enum LiftOrRight
  {
    /// <summary>
    /// Lift is 0, so it is the default.
    /// </summary>
    Lift,//左挂
    Right//右挂
  }
}
