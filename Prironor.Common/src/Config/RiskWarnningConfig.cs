namespace Prironor.Common.Config
{
    /// <summary>
    /// 风险提醒设置: a warning is raised when an account's usable funds fall below the threshold.
    /// Kept per installation in the RiskWarnningConfig file under AppConfigs.
    /// </summary>
    public class RiskWarnningConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 启用可用资金提醒
        /// </summary>
        public bool EnableWarnning { get; set; }

        /// <summary>
        /// 可用资金提醒阈值
        /// </summary>
        public double EnableThreshold { get; set; }
    }
}
