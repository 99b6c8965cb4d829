/*
 * Risk notice delivered with a command through CSCMDSpi.OnRtnTradeCmdRisk: a type code, an ID and
 * text. The properties only wrap their private fields, so any value is stored, null text included.
 */
namespace CMDBridge
{
  public class TALBERIACmdRiskField
  {
    private sbyte riskType;
    private int riskId;
    private string riskContent;

    public sbyte RiskType
    {
      get
      {
        return this.riskType;
      }
      set
      {
        this.riskType = value;
      }
    }

    public int RiskID
    {
      get
      {
        return this.riskId;
      }
      set
      {
        this.riskId = value;
      }
    }

    public string RiskContent
    {
      get
      {
        return this.riskContent;
      }
      set
      {
        this.riskContent = value;
      }
    }
  }
}
