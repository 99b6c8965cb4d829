namespace QUABERIX.Common.Keys
{
    /// <summary>
    /// Names of template parts and resource keys shared by the QUABERIX controls; each text is
    /// the name itself.
    /// </summary>
    public static partial class Alias
    {
        /// <summary>列表部件</summary>
        public const string ItemsControl = nameof(ItemsControl);
        /// <summary>分笔成交部件</summary>
        public const string Tick = nameof(Tick);
        /// <summary>暂停/继续按钮部件</summary>
        public const string transHisPause = nameof(transHisPause);
        /// <summary>返回按钮部件</summary>
        public const string returnBtn = nameof(returnBtn);
        /// <summary>选中行背景画刷资源</summary>
        public const string LightBlueBrush = nameof(LightBlueBrush);
        /// <summary>普通行背景画刷资源</summary>
        public const string GrayBlackBrush = nameof(GrayBlackBrush);
        /// <summary>继续图标资源</summary>
        public const string Continue = nameof(Continue);
        /// <summary>暂停图标资源</summary>
        public const string Pause = nameof(Pause);
    }
}
