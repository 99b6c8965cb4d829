namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 指令运行状态, with the codes of CmdRunStatus: running, paused (not running), stopped (done).
    /// </summary>
    public enum CmdStatus
    {
        Running = '0', //运行中
        Idle = '1', //未运行
        Finish = '2' //已完成
    }
}
