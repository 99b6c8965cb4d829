using Prironor.DataModel.Common;

namespace Prironor.CustomControls.Dialog
{
    /// <summary>
    /// Setters are internal, so only code in the same assembly can fill an order.
    /// </summary>
    public class SingleOrder
    {
        /// <summary>
        /// 下单人
        /// </summary>
        public GroupUserBase User { get; internal set; }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// 开仓方向
        /// </summary>
        public string Direction { get; internal set; }

        /// <summary>
        /// 开仓方式
        /// </summary>
        public string Offset { get; internal set; }

        /// <summary>
        /// 下单价格
        /// </summary>
        public double Price { get; internal set; }

        /// <summary>
        /// 下单量
        /// </summary>
        public int Volume { get; internal set; }
    }
}
