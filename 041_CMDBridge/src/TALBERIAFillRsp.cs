/*
 * Fill update pushed through CCLRTradeAdapterSpi.OnRtnTrade as plain public fields. Besides the
 * fill's own BusinessId, price, amount and time, it holds order fields that TALBERIAEntrustRsp
 * also has, such as EntrustNo, EntrustReference, the amounts and the status, so a handler can pair
 * fills with order updates.
 */
namespace CMDBridge
{
  public class TALBERIAFillRsp
  {
    public int EntrustNo;
    public string FuturesAccount;
    public string FutuExchType;
    public string BusinessId;
    public string FutuCode;
    public sbyte EntrustBs;
    public sbyte FuturesDirection;
    public double FutuBusinessPrice;
    public double BusinessAmount;
    public sbyte HedgeType;
    public string BrokerId;
    public sbyte AccessPlatType;
    public string FundAccount;
    public string OperatorNo;
    public double EntrustAmount;
    public double TotalBusinessAmount;
    public double WithdrawAmount;
    public double FutuEntrustPrice;
    public sbyte EntrustStatus;
    public int BranchNo;
    public sbyte EntrustType;
    public double AmountPerHand;
    public sbyte ForcedropReason;
    public int InitDate;
    public int BusinessTime;
    public string ConfirmId;
    public double FutuEntrustPrice2;
    public string ArbitCode;
    public string EntrustReference;
    public string StpOrderRef;
    public int SessionID;
    public string PositionStr;
  }
}
