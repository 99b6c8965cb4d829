/*
 * Lazily builds one shared BlockDisplayOper the first time DisplaySettings is read, applying
 * ConfigPath when it is set and then loading the file. Abbreviation lookups are answered from that
 * cached instance.
 */
namespace QUABERIX.Component.Quote
{
    public static class BlockDisplayContext
    {
        private static BlockDisplayOper _displaySettings;

        /// <summary>
        /// Read only when the cached instance is first created, so a value set after the first
        /// DisplaySettings access has no effect.
        /// </summary>
        public static string ConfigPath;

        public static BlockDisplayOper DisplaySettings
        {
            get
            {
                if (_displaySettings == null)
                {
                    _displaySettings = new BlockDisplayOper();
                    if (!string.IsNullOrEmpty(ConfigPath))
                    {
                        _displaySettings.SetBlockDisplayOperConfigPath(ConfigPath);
                    }
                    _displaySettings.LoadData();
                }
                return _displaySettings;
            }
        }

        /// <summary>
        /// 根据类型获取板块的缩写格式
        /// </summary>
        /// <param name="BlockHqTypeCode"></param>
        /// <returns></returns>
        public static string GetBlockType(string BlockHqTypeCode)
        {
            // Lookup order is the exact subtype key, then the "*" entry, then the fixed "ut". For
            // example, an unmapped code returns the "*" entry's abbreviation when the file defines
            // one.
            if (DisplaySettings.BlockAbbrs.ContainsKey(BlockHqTypeCode))
            {
                return DisplaySettings.BlockAbbrs[BlockHqTypeCode];
            }
            if (DisplaySettings.BlockAbbrs.ContainsKey("*"))
            {
                return DisplaySettings.BlockAbbrs["*"];
            }
            return "ut";
        }
    }
}
