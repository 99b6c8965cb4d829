using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 自选行情设置: the codes of the quote board's watchlist, in the order shown.
    /// </summary>
    public class SelfHqConfig
    {
        public List<SelfHqInfo> SelfHqList { get; set; } = new List<SelfHqInfo>();
    }
}
