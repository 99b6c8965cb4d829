/*
 * Order update pushed through CCLRTradeAdapterSpi.OnRtnOrder as plain public fields with no logic.
 * It carries the order's account, exchange and code identifiers, side and hedge codes, the
 * entrusted, executed and withdrawn amounts, price, status and an error message. It also carries
 * reference strings that appear in TALBERIAReqEntrustField and TALBERIAReqWithdrawField, namely
 * EntrustReference, StpOrderRef and WithdrawReference.
 */
namespace CMDBridge
{
  public class TALBERIAEntrustRsp
  {
    public int EntrustNo;
    public string FuturesAccount;
    public string FutuExchType;
    public string FutuCode;
    public sbyte EntrustBs;
    public sbyte FuturesDirection;
    public sbyte HedgeType;
    public string BrokerId;
    public sbyte AccessPlatType;
    public string ProdAccount;
    public string FundAccount;
    public string OperatorNo;
    public double EntrustAmount;
    public double TotalBusinessAmount;
    public double WithdrawAmount;
    public double FutuEntrustPrice;
    public sbyte EntrustStatus;
    public int BranchNo;
    public double AmountPerHand;
    public sbyte ForcedropReason;
    public int InitDate;
    public int EntrustTime;
    public string ConfirmId;
    public double FutuEntrustPrice2;
    public string ArbitCode;
    public string EntrustReference;
    public string StpOrderRef;
    public string ErrorMessage;
    public string PositionStr;
    public int SessionID;
    public string SecondCode;
    public sbyte WeaveType;
    public string WithdrawReference;
    public sbyte TimeCondition;
    public sbyte SwapOrderFlag;
    public int OrderCommand;
  }
}
