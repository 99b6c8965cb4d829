namespace Prironor.Common.Config
{
    /// <summary>
    /// 界面布局设置
    /// </summary>
    public partial class CustomLayout : XmlAttributeConfig
    {
        /// <summary>
        /// 点击持仓时显示下单窗口
        /// </summary>
        public bool IsNeedShowOrder { get; set; } = true;
    }
}
