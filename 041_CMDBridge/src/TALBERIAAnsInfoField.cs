/*
 * Request ID, error code and message, passed alongside many reply callbacks.
 */
namespace CMDBridge
{
  public class TALBERIAAnsInfoField
  {
    public int RequestID;
    public int ErrorID;
    public string ErrorMsg;
  }
}
