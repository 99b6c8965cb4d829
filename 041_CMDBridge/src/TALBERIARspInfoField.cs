/*
 * Error code and message pair, like TALBERIAAnsInfoField but without a request ID; its properties
 * store values without checks.
 */
namespace CMDBridge
{
  public class TALBERIARspInfoField
  {
    private int errorId;
    private string errorMsg;

    public int ErrorID
    {
      get
      {
        return this.errorId;
      }
      set
      {
        this.errorId = value;
      }
    }

    public string ErrorMsg
    {
      get
      {
        return this.errorMsg;
      }
      set
      {
        this.errorMsg = value;
      }
    }
  }
}
