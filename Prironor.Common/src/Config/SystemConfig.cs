using Prironor.Common.Utilities;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public partial class SystemConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 界面语言
        /// </summary>
        public MtLanguage Language { get; set; } = MtLanguage.CN;

        /// <summary>
        /// 过滤异常行情, and the number of out-of-line snapshots tolerated before one is let through.
        /// </summary>
        public bool FilterMarketData { get; set; }

        public int Tolerance { get; set; } = 3;

        public void SaveSystemSetting()
        {
            Save(ConfigManager.GetInstance().GetAppConfigsFilePath("SystemConfig"), "System");
        }
    }
}
