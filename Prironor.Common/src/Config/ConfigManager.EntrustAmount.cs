namespace Prironor.Common.Config
{
    public partial class ConfigManager
    {
        private EntrustAmountConfig m_entrustAmountConfig;

        /// <summary>
        /// 默认委托数量设置: the Item elements of the EntrustAmountConfig file under AppConfigs.
        /// </summary>
        public EntrustAmountConfig EntrustAmountConfig
        {
            get
            {
                lock (m_lock)
                {
                    if (m_entrustAmountConfig == null)
                    {
                        m_entrustAmountConfig = new EntrustAmountConfig { EntrustAmountConfigInfos = LoadItems<EntrustAmountConfigInfo>("EntrustAmountConfig") };
                    }
                    return m_entrustAmountConfig;
                }
            }
        }
    }
}
