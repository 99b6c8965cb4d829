using Prironor.Common.Config;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.HQ
{
    /// <summary>
    /// 界面语言
    /// </summary>
    public static class LangManager
    {
        public static bool IsChineseLang()
        {
            return ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.CN;
        }
    }
}
