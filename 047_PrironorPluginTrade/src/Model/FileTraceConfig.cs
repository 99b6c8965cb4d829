using System.IO;
using System.Xml.Serialization;
using Prironor.Common.Config;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 抄单配置: the copy-trading settings, source file name and follower accounts, kept as
    /// FileTrace.xml under AppConfigs.
    /// </summary>
    public static class FileTraceConfig
    {
        private static string FilePath
        {
            get { return ConfigManager.GetInstance().GetAppConfigsFilePath("FileTrace"); }
        }

        public static void Save<T>(T data)
        {
            using (FileStream fs = File.Create(FilePath))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, data);
            }
        }

        /// <summary>
        /// The saved data, or null when nothing has been saved yet.
        /// </summary>
        public static T Load<T>() where T : class
        {
            if (!File.Exists(FilePath))
            {
                return null;
            }
            using (FileStream fs = File.OpenRead(FilePath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }
    }
}
