/*
 * Withdraw request passed to CCLRTradeAdapterApi.ReqOrderAction with a request ID. It names the
 * order by EntrustNo, SessionNo, references and ConfirmId, and its reply comes back as
 * TALBERIAWithdrawAns.
 */
namespace CMDBridge
{
  public class TALBERIAReqWithdrawField
  {
    public int BranchNo;
    public string OperatorNo;
    public string BrokerId;
    public sbyte AccessPlatType;
    public string ProdAccount;
    public string FundAccount;
    public int EntrustNo;
    public string ExchangeType;
    public string EntrustCode;
    public string ConfirmId;
    public int SessionNo;
    public string EntrustReference;
    public string StpOrderRef;
    public string WithdrawReference;
    public sbyte ActionFlag;
    public double EntrustAmount;
    public double EntrustPrice;
    public int InitDate;
  }
}
