namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情事件类型: what a QuaberixQuoteEventArgs reports
    /// </summary>
    public enum QuaberixQuoteEventType
    {
        /// <summary>选中了一个品种代码</summary>
        Code = 0,

        /// <summary>键盘精灵中回车选中品种 (a code picked in the keyboard wizard)</summary>
        KeyboardEnter = Code,
    }

    public partial class QuaberixQuoteEventArgs
    {
        /// <summary>
        /// 事件类型
        /// </summary>
        public QuaberixQuoteEventType Type { get; set; }
    }
}
