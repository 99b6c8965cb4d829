using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.UserComb;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 自选行情导入: reads a watchlist .ini file into the saved watchlist pages.
    /// </summary>
    public static class SelfHqIniImporter
    {
        /// <summary>
        /// Adds the codes of each "[page name]" section to that page, creating missing pages through
        /// createPage; returns the page list after the import.
        /// </summary>
        public static ObservableCollection<UserCombPageModel> Import(TextReader rdr, Action<string> createPage)
        {
            string strCode = string.Empty;
            string section = string.Empty;
            var content = "";
            string[] item;
            var strseprator = new[] { " " };
            int startIndex = 0;
            int endIndex = 0;
            var PageSelfHQs = ClientService.GetInstance().GetSelfHQPageList();
            //默认为配置文件数据文件
            //第一行为[名称],根据[CurUserCombTableName.PageName] 查询对应的 UserCombPageModel
            //第二行开始为数据code(不考虑LocalID)
            UserCombPageModel curPage = null;                                     
            IUserCombContractMarketData combMarketData=null;
            List<SelfHqInfo> curSelfHqInfos = new List<SelfHqInfo>();
            // Lines are read in order: a "[name]" line sets the current page for all
            // following code lines until the next section line.
            while ((content = rdr.ReadLine()) != null)
            {
                
                content = content.Trim();
                if (content.Contains("[") && content.Contains("]"))
                {
                    startIndex = content.IndexOf('[');
                    endIndex = content.IndexOf(']');
                    // The page name is the text between the first '[' and the first ']',
                    // so "[Metals] x" gives "Metals".
                    section = content.Substring(startIndex + 1, endIndex - startIndex - 1);

                    int sameNames = PageSelfHQs.Count(uhq => uhq.PageName.Equals(section));
                    if (sameNames == 0)
                    {
                        createPage(section);
                        // The list is fetched again so the page just created is found by
                        // the lookup for the code lines below it.
                        PageSelfHQs = ClientService.GetInstance().GetSelfHQPageList();
                    }
                }
                else
                {
                    // A code line is split on spaces with empty pieces dropped, and the
                    // second piece is taken as the code, so each such line needs at least
                    // two fields.
                    item = content.Split(strseprator, StringSplitOptions.RemoveEmptyEntries);
                    strCode = item[1];
                    //添加自定义行情
                    if (strCode.Length > 0)
                    {
                        // The current page is looked up by the last section name seen.
                        curPage = PageSelfHQs.Where(X => X.PageName == section).FirstOrDefault();
                        // The list is cleared per line, so each AddSelfHqList call sends
                        // only the one contract added on that line.
                        curSelfHqInfos.Clear();
                       
                        //db 的 page 中没有指定的code
                        if (curPage.UserCustomHqInfos.Count(uhq => uhq.Code.Equals(strCode)) == 0)
                        {
                            var hq = PublicDataService.GetInstance().GetLastHQ(strCode, "");
                            if (hq != null)
                            {
                                combMarketData = null;
                                if (hq.ExchangeType == "MT_UserComb")
                                {
                                    combMarketData = hq as IUserCombContractMarketData;
                                }
                                var hqInfo = new SelfHqInfo
                                {
                                    Code = hq.Code,
                                    ExchangeType = hq.ExchangeType,
                                    DisplayIndex = curPage.UserCustomHqInfos.Count,
                                    LocalID = combMarketData != null ? combMarketData.GetUserCombContract().LocalID : -1
                                };
                                curPage.UserCustomHqInfos.Add(hqInfo);
                                curSelfHqInfos.Add(hqInfo);
                                ClientService.GetInstance().AddSelfHqList(curSelfHqInfos, curPage.PageID);
                            }
                        }
                    }
                 }
            }
            return PageSelfHQs;
        }
    }
}
