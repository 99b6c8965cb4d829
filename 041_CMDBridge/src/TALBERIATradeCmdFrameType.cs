/*
 * Two frame kinds: Local has the default value 0 and Server has 1.
 */
namespace CMDBridge
{
    public enum TALBERIATradeCmdFrameType
    {
        Local,
        Server
    }
}
