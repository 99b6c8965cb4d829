/*
 * Local file kinds numbered implicitly from zero in declared order, so inserting a member shifts
 * every later value.
 */
namespace QUABERIX.Common.Models
{
    /// <summary>
    /// enum FileType,对本地文件类型定义
    /// </summary>
    public enum FileType
    {
        Common,
        Findata,
        Exright,
        InfoConfig,
        Welcome,
        DynamicNews,
        SysBlock,
        UsrBlock,
        BlockCode,
        MarketMonitorConfig,
        CallAuctionTime,
        HttpSource
    }
}
