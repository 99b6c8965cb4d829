namespace QUABERIX.Common.Controls
{
    /// <summary>
    ///     各种控件要显示为的布局形式.
    /// </summary>
    public enum DockType
    {
        /// <summary>
        ///     正常情况，不进入折叠.
        /// </summary>
        None = 0,

        /// <summary>
        ///     下一个展开，当前折叠.
        /// </summary>
        Next = 1,

        /// <summary>
        ///     下一个折叠，当前展开.
        /// </summary>
        Prev = 2,
    }
}
