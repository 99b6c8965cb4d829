namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 交易指令的更新请求：更新方式与更新内容（交易指令、交易日等）
    /// </summary>
    public class CmdUpdateParam
    {
        public UpdateType UpdateType;

        public object Param;
    }

    /// <summary>
    /// 交易指令及其委托的分页查询条件
    /// </summary>
    public class QryCmdAddition
    {
        public string CmdId;

        public string PositionStr;

        public int ReqNum;
    }
}
