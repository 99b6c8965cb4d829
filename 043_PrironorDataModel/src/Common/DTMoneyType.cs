/*
 * Currency codes kept as one-character strings rather than an enum, so they compare with ordinary
 * string equality. Codes mix digits with upper- and lower-case letters.
 */
namespace Prironor.DataModel.Common
{
  /// <summary>
  /// 币种代码
  /// </summary>
  public static class DTMoneyType
  {
    public const string RMB = "0";
    public const string USD = "1";
    public const string HKD = "2";
    public const string SZ_HKD = "3";
    public const string AUD = "6";
    public const string CAD = "E";
    public const string GBP = "Q";
    public const string DKK = "k";
    public const string MOP = "o";
    public const string SEK = "r";
    public const string SGD = "t";
    public const string THB = "v";
    public const string IDR = "s";
    public const string MYR = "f";
    public const string PHP = "l";
    public const string EUR = "M";
    /// <summary>
    /// "W" is JPY but "w" is TWD, and "M" and "k" differ the same way, so comparisons have to stay
    /// case-sensitive.
    /// </summary>
    public const string JPY = "W";
    public const string TWD = "w";
  }
}
