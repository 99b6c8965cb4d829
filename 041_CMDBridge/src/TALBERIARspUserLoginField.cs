/*
 * Login reply carrying a branch ID, operator ID, user name, trading day and application info, each
 * a property over a private field with no checks. OperatorID and UserApplicationInfo match the
 * names in TALBERIAReqUserLoginField. TradingDay is an int, as in TALBERIAInitCmdField and
 * TALBERIAMarketSnapshot.
 */
namespace CMDBridge
{
  public class TALBERIARspUserLoginField
  {
    private int branchId;
    private string operatorId;
    private string userName;
    private int tradingDay;
    private string userApplicationInfo;

    public int BranchID
    {
      get
      {
        return this.branchId;
      }
      set
      {
        this.branchId = value;
      }
    }

    public string OperatorID
    {
      get
      {
        return this.operatorId;
      }
      set
      {
        this.operatorId = value;
      }
    }

    public string UserName
    {
      get
      {
        return this.userName;
      }
      set
      {
        this.userName = value;
      }
    }

    public int TradingDay
    {
      get
      {
        return this.tradingDay;
      }
      set
      {
        this.tradingDay = value;
      }
    }

    public string UserApplicationInfo
    {
      get
      {
        return this.userApplicationInfo;
      }
      set
      {
        this.userApplicationInfo = value;
      }
    }
  }
}
