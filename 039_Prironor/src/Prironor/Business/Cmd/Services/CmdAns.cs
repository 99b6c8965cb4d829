/*
 * A plain data holder pairing a numeric error code with its message text; it has no behavior.
 */
namespace Prironor.Business.Cmd.Services {
    /// <summary>
    /// 命令的结果
    /// CmdAns实例用于保存对一个命令操作的返回信息。比如在创建一个命令时，操作失败的原因。
    /// 如果操作失败，那么使用CmdAns保存失败的原因，由业务接口返回给用户。
    /// </summary>
    public class CmdAns {
        public int ErrorNo;
        public string ErrorMsg;
    }
}
