/*
 * Connection details passed to CCLRTradeAdapterApi.UserConnection and GetUserConnectionSessionID:
 * system and broker IDs, operator ID, password, a session ID and a maximum order reference. Each
 * property only reads or writes its private field, so nulls and any int pass through. SessionID is
 * an int, like the nSessionID that CCLRTradeAdapterSpi.OnUserConnected receives.
 */
namespace CMDBridge
{
  public class TALBERIAUserInfoField
  {
    private string mtSystemId;
    private string mtBrokerId;
    private string operatorId;
    private string password;
    private int sessionId;
    private string maxOrderRef;

    public string MTSystemID
    {
      get
      {
        return this.mtSystemId;
      }
      set
      {
        this.mtSystemId = value;
      }
    }

    public string MTBrokerID
    {
      get
      {
        return this.mtBrokerId;
      }
      set
      {
        this.mtBrokerId = value;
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

    public string Password
    {
      get
      {
        return this.password;
      }
      set
      {
        this.password = value;
      }
    }

    public int SessionID
    {
      get
      {
        return this.sessionId;
      }
      set
      {
        this.sessionId = value;
      }
    }

    public string MaxOrderRef
    {
      get
      {
        return this.maxOrderRef;
      }
      set
      {
        this.maxOrderRef = value;
      }
    }
  }
}
