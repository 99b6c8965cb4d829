namespace Prironor.Plugin.HQ
{
    /// <summary>
    /// 股指期权品种的行情键: 沪深300(IO)、中证1000(MO)、上证50(HO)
    /// </summary>
    public class QYFuTeServer
    {
        private static readonly QYFuTeServer m_instance = new QYFuTeServer();

        public static QYFuTeServer GetInstance()
        {
            return m_instance;
        }

        public string GetIHQKey()
        {
            return "IO";
        }

        public string GetMHQKey()
        {
            return "MO";
        }

        public string GetHHQKey()
        {
            return "HO";
        }
    }
}
