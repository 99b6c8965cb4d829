/*
 * Command states, stored as ints: Running 0, Pause 1, Withdraw 2.
 */
namespace CMDBridge
{
    /// <summary>
    /// 命令状态
    /// </summary>
    public enum TALBERIACmdStatus : int
    {
        Running     = 0,
        Pause       = 1,
        Withdraw    = 2,
    }
    
}
