using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 查询解析异常
    /// </summary>
    public class QuoteParsingException:QuoteCode
    {
        /// <summary>
        /// 异常
        /// </summary>
        public Exception Exception
        {
            // Nothing here requires this to be set, so readers should allow for null.
            get;
            set;
        }

        /// <summary>
        /// 返回id
        /// </summary>
        public int ResultId
        {
            get;
            set;
        }

    }//c.e
}
