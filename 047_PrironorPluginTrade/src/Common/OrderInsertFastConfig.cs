using Prironor.Common.Config;
using Prironor.DataModel.Common;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 快速下单卡片: the cards of the order console (View/OrderConsole) last left open, one file
    /// per main account under AppConfigs.
    /// </summary>
    public static class OrderInsertFastConfig
    {
        private static string GetFile(string mainAccount)
        {
            return ConfigManager.GetInstance().GetAppConfigsFilePath("OrderInsertFast_" + mainAccount);
        }

        /// <summary>
        /// The saved cards of the account; an empty list when there are none.
        /// </summary>
        public static List<CardInfo> Load(string mainAccount)
        {
            string file = GetFile(mainAccount);
            if (!File.Exists(file))
            {
                return new List<CardInfo>();
            }
            using (FileStream fs = File.OpenRead(file))
            {
                return (List<CardInfo>)new XmlSerializer(typeof(List<CardInfo>)).Deserialize(fs) ?? new List<CardInfo>();
            }
        }

        public static void Save(string mainAccount, List<CardInfo> cards)
        {
            using (FileStream fs = File.Create(GetFile(mainAccount)))
            {
                new XmlSerializer(typeof(List<CardInfo>)).Serialize(fs, cards ?? new List<CardInfo>());
            }
        }
    }
}
