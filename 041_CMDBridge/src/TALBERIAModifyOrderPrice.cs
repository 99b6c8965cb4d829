/*
 * Order identifiers plus a price and an amount, held as plain fields.
 */
namespace CMDBridge
{
  public class TALBERIAModifyOrderPrice
  {
    public string CmdId;
    public string ChildCmdId;
    public int SessionNo;
    public string EntrustRef;
    public double Price;
    public double Amount;
  }
}
