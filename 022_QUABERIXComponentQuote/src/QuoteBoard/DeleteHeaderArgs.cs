using System;

namespace QUABERIX.Component.Quote.QuoteBoard
{
    /// <summary>
    /// 删除头部参数
    /// </summary>
    public class DeleteHeaderArgs : EventArgs
    {
        /// <summary>
        /// 编辑对象
        /// </summary>
        public HeaderModel HeaderItem {get;set;}
    }
}
