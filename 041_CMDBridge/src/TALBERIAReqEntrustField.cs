/*
 * Request passed to CCLRTradeAdapterApi.ReqOrderInsert with a request ID: login IDs and password,
 * account, exchange and code, side and hedge codes, amount, price and reference strings.
 */
namespace CMDBridge
{
  public class TALBERIAReqEntrustField
  {
    public string MTSystemID;
    public string MTBrokerID;
    public string OperatorNo;
    public string Password;
    public string FundAccount;
    public string ExchangeType;
    public string EntrustCode;
    public sbyte EntrustBs;
    public sbyte EntrustKp;
    public double EntrustAmount;
    public double EntrustPrice;
    public sbyte Hedge;
    public string EntrustReference;
    public string StpOrderRef;
    public string TraderId;
    public string ProdAccount;
    public string CombiNo;
    public sbyte SwapOrderFlag;
    public int OrderCommand;
  }
}
