namespace Prironor.Common.Config
{
    public partial class ConfigManager
    {
        private SettingDataGridConfig m_settingDataGridConfig;

        /// <summary>
        /// 账号设置
        /// </summary>
        public AccountConfig AccountConfig { get; } = new AccountConfig();

        /// <summary>
        /// 数据格列设置, read from its AppConfigs file on first use and written back with the
        /// other settings on every Save.
        /// </summary>
        public SettingDataGridConfig SettingDataGridConfig
        {
            get
            {
                lock (m_lock)
                {
                    if (m_settingDataGridConfig == null)
                    {
                        m_settingDataGridConfig = SettingDataGridConfig.Load(GetAppConfigsFilePath(SettingDataGridConfig.FileName));
                        ConfigChangeNofity += o => m_settingDataGridConfig.Save(GetAppConfigsFilePath(SettingDataGridConfig.FileName));
                    }
                    return m_settingDataGridConfig;
                }
            }
        }
    }
}
