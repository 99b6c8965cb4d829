using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Prironor.Common.Config
{
    public partial class ConfigManager
    {
        private const string CombCodeAccountConfigName = "CombCodeAccountConfig";

        private List<CombCodeAccountConfigInfo> m_combCodeAccountConfigInfos;

        /// <summary>
        /// The saved leg accounts of a combination code (the Item elements of the CombCodeAccountConfig file under AppConfigs).
        /// </summary>
        public List<CombCodeAccountConfigInfo> GetComAccountCod(string comCode)
        {
            lock (m_lock)
            {
                return CombCodeAccountConfigInfos.Where(i => i.ComCode == comCode).ToList();
            }
        }

        /// <summary>
        /// Keeps a copy of the leg's account (one row per combination code and leg) and writes the file.
        /// </summary>
        public void SetcomCodeinfo(CombCodeAccountConfigInfo info)
        {
            lock (m_lock)
            {
                var list = CombCodeAccountConfigInfos;
                list.RemoveAll(i => i.ComCode == info.ComCode && i.Code == info.Code);
                list.Add(new CombCodeAccountConfigInfo { ComCode = info.ComCode, Code = info.Code, FundAccount = info.FundAccount, Oporate = info.Oporate });

                var doc = new XmlDocument();
                XmlElement root = doc.CreateElement(CombCodeAccountConfigName);
                doc.AppendChild(root);
                foreach (var i in list)
                {
                    XmlElement item = doc.CreateElement("Item");
                    item.SetAttribute(nameof(i.ComCode), i.ComCode ?? string.Empty);
                    item.SetAttribute(nameof(i.Code), i.Code ?? string.Empty);
                    item.SetAttribute(nameof(i.FundAccount), i.FundAccount ?? string.Empty);
                    item.SetAttribute(nameof(i.Oporate), i.Oporate ?? string.Empty);
                    root.AppendChild(item);
                }
                doc.Save(GetAppConfigsFilePath(CombCodeAccountConfigName));
            }
        }

        private List<CombCodeAccountConfigInfo> CombCodeAccountConfigInfos
        {
            get
            {
                if (m_combCodeAccountConfigInfos == null)
                {
                    m_combCodeAccountConfigInfos = LoadItems<CombCodeAccountConfigInfo>(CombCodeAccountConfigName);
                }
                return m_combCodeAccountConfigInfos;
            }
        }
    }
}
