namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 查询类别: the queries CoreDataService repeats per user after trades.
    /// </summary>
    internal enum QueryKind
    {
        资金数据,
        持仓数据
    }
}
