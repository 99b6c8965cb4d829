namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Strategy and folder actions plus back-test start and stop travel as one message type.
    /// </summary>
    public enum StrategyMessageType
    {
        Create, //新建策略
        Open, //打开策略
        Edit, //编辑策略
        Close, //关闭策略
        Delete, //删除
        DeleteFolder, //删除文件夹
        Rename, //重命名
        Locked, //锁定
        AddFolder, //增加文件夹

        StartBacktest, //开始回测
        StopBacktest, //停止回测
    }
}
