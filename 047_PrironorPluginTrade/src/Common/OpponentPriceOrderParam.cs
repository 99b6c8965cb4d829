using System;
using System.Collections.Concurrent;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 对手价委托param
    /// </summary>
    public class OpponentPriceOrderParam
    {
        /// <summary>
        /// 委托插入时间
        /// </summary>
        public DateTime InsertTime { get; set; }

        /// <summary>
        /// 委托提交key
        /// </summary>
        public BusinessOrderKey BusinessOrderKey;

        /// <summary>
        /// 查询单笔委托返回
        /// </summary>
        public RspQryOrder RspQryOrder;
    }
}
