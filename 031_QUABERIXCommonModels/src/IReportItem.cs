using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 研究报告条目信息
    /// </summary>
    public interface IReportItem
    {
        /// <summary>
        /// 发布日期
        /// </summary>
        DateTime PublishDate { get; set; }

        /// <summary>
        /// 机构名称
        /// </summary>
        string OrgName { get; set; }

        /// <summary>
        /// 研报标题
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// 研报文章编号
        /// </summary>
        string TextId { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        string URL { get; set; }
    }
}
