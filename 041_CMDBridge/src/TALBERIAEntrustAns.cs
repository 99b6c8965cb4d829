/*
 * Reply to an order insert, delivered by CCLRTradeAdapterSpi.OnRspOrderInsert, giving the order's
 * number and references, side codes, price, volume, status and insert time as plain fields.
 */
namespace CMDBridge
{
  public class TALBERIAEntrustAns
  {
    public int EntrustNo;
    public int SessionID;
    public string OrderRef;
    public string StpOrderRef;
    public string FundAccount;
    public string EntrustCode;
    public string ExchangeID;
    public sbyte Bs;
    public sbyte OffsetFlag;
    public sbyte Hedge;
    public double Price;
    public double Volume;
    public sbyte OrderStatus;
    public int InsertTime;
    public sbyte SwapOrderFlag;
    public int OrderCommand;
    public sbyte OrderErrorType;
  }
}
