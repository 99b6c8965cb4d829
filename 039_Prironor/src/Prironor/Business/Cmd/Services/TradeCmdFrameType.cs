/*
 * Frame types with explicit values, Local as 49 and Server as 50.
 */
namespace Prironor.Business.Cmd.Services
{
    public enum TradeCmdFrameType
    {
        Local = 49,
        Server = 50
    }
}
