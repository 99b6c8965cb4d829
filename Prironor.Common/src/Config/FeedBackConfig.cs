namespace Prironor.Common.Config
{
    /// <summary>
    /// 提示设置
    /// </summary>
    public partial class FeedBackConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 价格监控触发提示
        /// </summary>
        public bool MonitorTriggeredPrompt { get; set; } = true;
    }
}
