using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// 语言资源: the display texts of Lang\Strings.txt.
    /// </summary>
    public partial class LangResService
    {
        private static readonly LangResService m_instance = new LangResService();

        public static LangResService GetInstance()
        {
            return m_instance;
        }

        public string GetString(string key)
        {
            return ResourceUtility.LoadString(key);
        }
    }
}
