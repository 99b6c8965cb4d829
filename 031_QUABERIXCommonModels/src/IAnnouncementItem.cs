using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// PublishDate is non-nullable, so an absent date arrives as DateTime.MinValue.
    /// </summary>
    public interface IAnnouncementItem
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        string ProdCode { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        string ProdName { get; set; }

        /// <summary>
        /// 发布日期
        /// </summary>
        DateTime PublishDate { get; set; }

        /// <summary>
        /// 媒介
        /// </summary>
        string Media { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        string InfoTitle { get; set; }

        /// <summary>
        /// Url ID
        /// </summary>
        string URLId { get; set; }

        /// <summary>
        /// 文件类型
        /// </summary>
        string FileType { get; set; }

        /// <summary>
        /// 源名称
        /// </summary>
        string SourceName { get; set; }

        /// <summary>
        /// Url
        /// </summary>
        string URL { get; set; }
    }
}
