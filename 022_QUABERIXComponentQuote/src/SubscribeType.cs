namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Values are implicit, so Unstart is 0 and is the default; inserting a member shifts every
    /// later value.
    /// </summary>
    internal enum SubscribeType
    {
        /// <summary>
        /// 未开始
        /// </summary>
        Unstart,
        /// <summary>
        /// 订阅
        /// </summary>
        Subscribe,
        /// <summary>
        /// 退订
        /// </summary>
        Unsubscribe,
        /// <summary>
        /// 暂停
        /// </summary>
        Suspend
    }
}
