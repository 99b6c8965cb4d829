namespace Prironor.DataModel.Common
{
    /// <summary>
    /// MT自定义策略状态 (the table DataDictionary.MtDictNoStrategyStatus)
    /// </summary>
    public enum MtStrategyStatus
    {
        Wait = '0', //等待
        Run = '1', //运行
        AllRead = '2', //读取完毕
        Gather = '3', //汇总
        Close = '4', //关闭
        Backup = '5', //备份
        BackupState = '6', //备份状态
        BackupDis = '7', //备份断开
        Test = '8', //测试
        Fulcan = '9', //断开
        Error = 'E' //错误
    }
}
