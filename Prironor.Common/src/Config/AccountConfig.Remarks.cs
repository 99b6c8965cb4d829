using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Prironor.DataModel.Combine;

namespace Prironor.Common.Config
{
    public partial class AccountConfig
    {
        private List<AccountRemarkInfo> m_remarks;

        /// <summary>
        /// 账号备注, kept in the AccountConfig file under AppConfigs as
        /// &lt;Remark Account="..." FundAccount="..." Remark="..." /&gt;; empty when the account has none.
        /// </summary>
        public string GetAccountRemark(string account, string fundAccount)
        {
            if (m_remarks == null)
            {
                m_remarks = LoadRemarks(ConfigManager.GetInstance().GetAppConfigsFilePath("AccountConfig"));
            }
            AccountRemarkInfo info = m_remarks.FirstOrDefault(r => r.Account == account && r.FundAccount == fundAccount);
            return info == null ? string.Empty : info.Remark ?? string.Empty;
        }

        private static List<AccountRemarkInfo> LoadRemarks(string file)
        {
            var list = new List<AccountRemarkInfo>();
            if (!File.Exists(file))
            {
                return list;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("//Remark"))
            {
                list.Add(new AccountRemarkInfo { Account = node.GetAttribute("Account"), FundAccount = node.GetAttribute("FundAccount"), Remark = node.GetAttribute("Remark") });
            }
            return list;
        }
    }
}
