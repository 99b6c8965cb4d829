using System;
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 查询昨名数据实体
    /// </summary>
    public class QuotePreNameModel
    {
        /// <summary>
        /// 头数据
        /// </summary>
        public head head { get; set; }
        /// <summary>
        /// 结果
        /// </summary>
        public resultset resultset { get; set; }
    }

    /// <summary>
    /// Lower-case type and property names are kept as they stand; renaming them changes the member
    /// names that any name-based mapping of the reply sees.
    /// </summary>
    public class head
    {
        /// <summary>
        /// 数据版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 上次最后数据时间
        /// </summary>
        public Int64 lastTime { get; set; }
        /// <summary>
        /// 数据号
        /// 
        /// 同一个数据号，只接受一次，数据号必须递增
        /// </summary>
        public Int64 dataNo { get; set; }
    }

    /// <summary>
    /// rowCount and columnCount are set apart from content, so nothing here makes rowCount match
    /// content.Count, and content may be null or empty.
    /// </summary>
    public class resultset
    {
        /// <summary>
        /// 内容
        /// </summary>
        public List<content> content { get; set; }
        /// <summary>
        /// 数据行数
        /// </summary>
        public int rowCount { get; set; }
        /// <summary>
        /// 数据列数
        /// </summary>
        public int columnCount { get; set; }
        /// <summary>
        /// The error fields have no documented meaning here; they are kept as the reply gives them,
        /// as strings, while operCode alone is an int, so a missing operCode reads as 0.
        /// </summary>
        public string error { get; set; }
        public string errorInfo { get; set; }
        public string errorNo { get; set; }
        public string operInfo { get; set; }
        public int operCode { get; set; }
    }
    /// <summary>
    /// A security with no former names may carry a null or empty OldNameInfo list, and nothing here
    /// rules out duplicate names.
    /// </summary>
    public class content
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public string SecuCode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string CurNameAbbr { get; set; }
        /// <summary>
        /// 旧名称
        /// </summary>
        public List<OldNameInfo> OldNameInfo { get; set; }
    }

    /// <summary>
    /// 旧名称
    /// </summary>
    public class OldNameInfo
    {
        /// <summary>
        /// 旧名称
        /// </summary>
        public string OldNameAbbr { get; set; }
    }

    /// <summary>
    /// 请求接口消息
    /// </summary>
    public class RequestMessage
    {
        /// <summary>
        /// 请求状态
        /// </summary>
        public StatusEnum RequestStatus { get; set; }

        /// <summary>
        /// Carries the detail text that goes with RequestStatus; it may be null even when the
        /// status is Error or NoAuth.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 返回code
        /// </summary>
        public enum StatusEnum
        {
            /// <summary>
            /// 无异常
            /// </summary>
            Success=0,
            /// <summary>
            /// 系统异常
            /// </summary>
            Error=1,
            /// <summary>
            /// 无权限
            /// </summary>
            NoAuth=2,
        }
    }

}
