namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Numeric values are explicit, so code that stores or casts them as integers depends on 0, 1
    /// and 2 staying fixed.
    /// </summary>
    public enum EnumRoseType
    {
        /// <summary>
        /// 停牌
        /// </summary>
        None = 0,
        /// <summary>
        /// 上升
        /// </summary>
        Up = 1,
        /// <summary>
        /// 下跌
        /// </summary>
        Down = 2
    }
}
