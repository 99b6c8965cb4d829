/*
 * Minimal fill record giving the account, code, side, price, amount and time as fields.
 */
namespace CMDBridge
{
  public class TALBERIAFill
  {
    public string FundAccount;
    public string Code;
    public sbyte EntrustBs;
    public double BusinessPrice;
    public double BusinessAmount;
    public int BusinessTime;
  }
}
