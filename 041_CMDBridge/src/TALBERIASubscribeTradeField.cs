/*
 * One entry of the list given to CCLRMdAdapterApi.SubscribeTrade or UnSubscribeTrade, naming a
 * branch number and a fund account.
 */
namespace CMDBridge
{
  public class TALBERIASubscribeTradeField
  {
    private int branchNo;
    private string fundAccount;

    public int BranchNo
    {
      get
      {
        return this.branchNo;
      }
      set
      {
        this.branchNo = value;
      }
    }

    public string FundAccount
    {
      get
      {
        return this.fundAccount;
      }
      set
      {
        this.fundAccount = value;
      }
    }
  }
}
