/*
 * Custom numeric format that drops trailing zeros, so 2.50 prints as "2.5".
 */
namespace Prironor.DataModel.Common
{
  public static class FormatStrings
  {
    public const string DoubleFixedPoint = "0.################";
  }
}
