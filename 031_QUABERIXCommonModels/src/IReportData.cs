namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 研报内容
    /// </summary>
    public interface IReportData
    {
        /// <summary>
        /// 内容
        /// </summary>
        string Content { get; set; }
        /// <summary>
        /// 发布日期
        /// </summary>
        string PublishDate { get; set; }
        /// <summary>
        /// 机构名称
        /// </summary>
        string OrgName { get; set; }
        /// <summary>
        /// 研报标题
        /// </summary>
        string Title { get; set; }
        /// <summary>
        /// 作者
        /// </summary>
        string Author { get; set; }
    }
}
