/*
 * Holds a begin time and an end time as two plain int fields.
 */
namespace CMDBridge
{
  public class CSSTSetTradingTimeField
  {
    public int BeginTime;
    public int EndTime;
  }
}
