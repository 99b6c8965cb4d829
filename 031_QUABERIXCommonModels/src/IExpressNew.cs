using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// A news item can carry both a link and inline contents; External separates outside items from
    /// local ones. SecuName and GilCode share the same summary text but are separate fields. Author
    /// is a list, so several authors are allowed and it may be null or empty. PublishDate is text
    /// and needs parsing before sorting.
    /// </summary>
    public interface IExpressNew
    {
        /// <summary>
        /// 信息来源
        /// </summary>
        string InfoSource { get; set; }

        /// <summary>
        /// 信息编码
        /// </summary>
        string SourceCode { get; set; }

        /// <summary>
        /// 发布日期
        /// </summary>
        string PublishDate { get; set; }

        /// <summary>
        /// 描述 
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        string Url { get; set; }

        /// <summary>
        ///内容
        /// </summary>
        string Contents { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        string SecuName { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        string GilCode { get; set; }

        /// <summary>
        /// 配置
        /// </summary>
        bool Right { get; set; }

        /// <summary>
        /// 唯一标示
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 新闻标题
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// 新闻作者
        /// </summary>
        List<string> Author { get; set; }

        /// <summary>
        /// 是否是外部信息
        /// </summary>
        bool External { get;set; }
    }
}
