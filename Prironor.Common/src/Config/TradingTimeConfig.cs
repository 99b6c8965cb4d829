using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 交易时间段 (HHmmss)
    /// </summary>
    public class TradingTimeConfigInfo
    {
        public int BeginTime { get; set; }

        public int EndTime { get; set; }
    }

    /// <summary>
    /// 交易时间配置 (Config\TradingTime.xml): &lt;TradingTime BeginTime="93000" EndTime="113000" /&gt; elements.
    /// </summary>
    public partial class TradingTimeConfig
    {
        public const string FileName = "TradingTime.xml";

        public List<TradingTimeConfigInfo> TradingTimeConfigInfos { get; } = new List<TradingTimeConfigInfo>();

        /// <summary>
        /// A missing file gives no periods; an element whose times are not numbers is skipped.
        /// </summary>
        public static TradingTimeConfig Load(string file)
        {
            var cfg = new TradingTimeConfig();
            if (!File.Exists(file))
            {
                return cfg;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("TradingTime"))
            {
                var e = (XmlElement)node;
                int begin, end;
                if (int.TryParse(e.GetAttribute("BeginTime"), out begin) && int.TryParse(e.GetAttribute("EndTime"), out end))
                {
                    cfg.TradingTimeConfigInfos.Add(new TradingTimeConfigInfo { BeginTime = begin, EndTime = end });
                }
            }
            return cfg;
        }
    }
}
