using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 账户分组配置, one file per main account under AppConfigs.
    /// </summary>
    public static partial class GroupConfig
    {
        private static string GetFile(string mainAccount)
        {
            return ConfigManager.GetInstance().GetAppConfigsFilePath("Group_" + mainAccount);
        }

        /// <summary>
        /// The saved groups of the account; an empty list when there are none.
        /// </summary>
        public static List<GroupUser> Load(string mainAccount)
        {
            string file = GetFile(mainAccount);
            if (!File.Exists(file))
            {
                return new List<GroupUser>();
            }
            using (FileStream fs = File.OpenRead(file))
            {
                return (List<GroupUser>)new XmlSerializer(typeof(List<GroupUser>)).Deserialize(fs) ?? new List<GroupUser>();
            }
        }

        public static void Save(string mainAccount, List<GroupUser> groups)
        {
            using (FileStream fs = File.Create(GetFile(mainAccount)))
            {
                new XmlSerializer(typeof(List<GroupUser>)).Serialize(fs, groups ?? new List<GroupUser>());
            }
        }
    }
}
