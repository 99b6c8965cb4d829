/*
 * Reply to a withdraw, delivered by CCLRTradeAdapterSpi.OnRspOrderAction. It names the order by
 * number, references and session, and gives its price, amounts, status and time.
 */
namespace CMDBridge
{
  public class TALBERIAWithdrawAns
  {
    public string FundAccount;
    public string FuturesAccount;
    public int EntrustNo;
    public string EntrustReference;
    public string StpOrderRef;
    public string WithdrawReference;
    public int SessionNo;
    public string FutuExchType;
    public string ConfirmId;
    public string FutuCode;
    public sbyte ActionFlag;
    public double EntrustPrice;
    public double EntrustAmount;
    public double WithdrawAmount;
    public sbyte EntrustStatus;
    public int EntrustTime;
  }
}
