/*
 * Plain public fields with no logic; CSCMDSpi delivers this record through OnRspQryCmdOrder and
 * OnRtnCmdOrder.
 */
namespace CMDBridge
{
  /// <summary>
  /// Child order of a command, filled from the native order record by
  /// CCLRTools.STOrderFieldToTALBERIAEntrust.
  /// </summary>
  public class CSSTCmdOrderField
  {
    public string CmdId;
    public string ChildCmdId;
    public int EntrustNo;
    public int SessionNo;
    public string EntrustReference;
    public string ConfirmNo;
    public string FundAccount;
    public string ExchangeType;
    public string Code;
    public sbyte EntrustBs;
    public double EntrustPrice;
    /// <summary>
    /// These amounts are doubles, while that conversion reads them as native ints, so values filled
    /// that way are whole numbers.
    /// </summary>
    public double EntrustAmount;
    public double BusinessAmount;
    public double WithdrawAmount;
    public sbyte FuturesDirection;
    /// <summary>
    /// HedgeType, InitDate and ErrorMsg are not set by that conversion and keep their defaults.
    /// </summary>
    public sbyte HedgeType;
    public sbyte EntrustStatus;
    public int InitDate;
    public int EntrustTime;
    public string ErrorMsg;
    public string PositionStr;
  }
}
