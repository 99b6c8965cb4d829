/*
 * Plain record of a user, strategy and command ID with an update action code, a request count and
 * a position string. Each property only reads or writes its private field with no checks, so null
 * strings and any numeric value pass through unchanged.
 */
namespace CMDBridge
{
  public class CSSTCmdDBField
  {
    private string userId;
    private string strategyId;
    private string cmdId;
    private sbyte updateTradeCmdAction;
    /// <summary>
    /// ReqNum and PositionStr match the names of fields in CSSTReqQryCmdField and
    /// CSSTReqQryCmdOrderField.
    /// </summary>
    private int reqNum;
    private string positionStr;

    public string UserID
    {
      get
      {
        return this.userId;
      }
      set
      {
        this.userId = value;
      }
    }

    public string StrategyID
    {
      get
      {
        return this.strategyId;
      }
      set
      {
        this.strategyId = value;
      }
    }

    public string CmdID
    {
      get
      {
        return this.cmdId;
      }
      set
      {
        this.cmdId = value;
      }
    }

    public sbyte UpdateTradeCmdAction
    {
      get
      {
        return this.updateTradeCmdAction;
      }
      set
      {
        this.updateTradeCmdAction = value;
      }
    }

    public int ReqNum
    {
      get
      {
        return this.reqNum;
      }
      set
      {
        this.reqNum = value;
      }
    }

    public string PositionStr
    {
      get
      {
        return this.positionStr;
      }
      set
      {
        this.positionStr = value;
      }
    }
  }
}
