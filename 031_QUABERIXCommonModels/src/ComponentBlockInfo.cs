/*
 * Describes a named block that can nest child blocks of the same type, forming a tree; CanSort
 * marks whether its quotes may be sorted.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class ComponentBlockInfo
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string MarketCode { get; set; }

        /// <summary>
        /// 版块下的行情是否可排序，一定要不是基差才可以排序，否则会出错
        /// </summary>
        public bool CanSort { get; set; }

        public List<ComponentBlockInfo> SubBlockInfos { get; set; }

        public ComponentBlockInfo()
        {
            // Starts empty rather than null, so callers can add children directly.
            SubBlockInfos = new List<ComponentBlockInfo>();
        }
    }
}
