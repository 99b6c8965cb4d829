namespace QUABERIX.Engine.BackTesting.Fly
{
    using System;
    using QUABERIX.Core.Python;

    /// <summary>
    /// 回测交易订单交易信息
    /// </summary>
    public class FlyOrderInfo : OrderInfo
    {
        /// <summary>
        /// 委托单ID
        /// </summary>
        [PyProperty("order_id")]
        public override string OrderId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [PyProperty("create_time"), PyDateTime("yyyy-MM-ddTHH:mm:ss.fffZ")]
        public override DateTime CreateTime { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        [PyProperty("order_direction")]
        public override string OrderDirection { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        [PyProperty("order_amount")]
        public override double OrderAmount { get; set; }

        /// <summary>
        /// 佣金
        /// </summary>
        [PyProperty("commission")]
        public override double Commission { get; set; }

        /// <summary>
        /// 委托单状态
        /// </summary>
        [PyProperty("order_status")]
        public override int OrderStatus { get; set; }
    }
}
