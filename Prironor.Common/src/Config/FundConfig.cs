using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 资金栏设置: the fund fields shown for each business type, kept in the FundConfig file under
    /// AppConfigs as &lt;Busi Type="BusiFutu"&gt;&lt;Fund Field="EnableBalance" Name="可用资金" /&gt;&lt;/Busi&gt;.
    /// A type gets one list for the whole run, so values written into it stay shown.
    /// </summary>
    public class FundConfig
    {
        private readonly ConcurrentDictionary<BusiType, List<Funds>> m_funds = new ConcurrentDictionary<BusiType, List<Funds>>();

        public List<Funds> GetFundsParm(BusiType busiType)
        {
            return m_funds.GetOrAdd(busiType, Load);
        }

        private static List<Funds> Load(BusiType busiType)
        {
            var list = new List<Funds>();
            string file = ConfigManager.GetInstance().GetAppConfigsFilePath("FundConfig");
            if (!File.Exists(file))
            {
                return list;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("Busi[@Type='" + busiType + "']/Fund"))
            {
                list.Add(new Funds { Field = node.GetAttribute("Field"), Name = node.GetAttribute("Name"), EnglishName = node.GetAttribute("EnglishName") });
            }
            return list;
        }
    }
}
