/*
 * Keeps the user's watchlist pages as one process-wide instance and forwards page and code edits
 * to UserCombHQSelectionSqlLiteService. The page list is loaded lazily for the current main
 * account on the first GetSelfHQPageList call. CreateNewUserPage and DeleteUserPage change both
 * the store and that in-memory ObservableCollection. Code-level operations touch only the store
 * and return its result. Hold codes can be checked against the latest quotes and, when asked,
 * queued for local storage.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Prironor.Business.Core.Services.Detail
{
    public class SelfHQMgr
    {
        /// <summary>
        /// Built when the type is first used; the private constructor leaves GetInstance as the
        /// only way to reach it.
        /// </summary>
        private static SelfHQMgr _instance = new SelfHQMgr();

        public ObservableCollection<UserCombPageModel> SelfHQPageList;

        private SelfHQMgr()
        {

        }

        public static SelfHQMgr GetInstance()
        {
            return _instance;
        }

        internal void LoadPageList()
        {
            // Assigns a new collection instead of filling the old one, so a caller still holding
            // the previous reference sees no later changes.
            SelfHQPageList = UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(UserLoginMgr.GetInstance().MainAccountID);
        }

        /// <summary>
        /// 更新自选组
        /// </summary>
        /// <param name="page"></param>
        public void UpdateUserPageHQ(UserCombPageModel page)
        {
            // The page's stored codes are deleted before the current contents are inserted, so the
            // store is replaced rather than merged. An insert failure is logged with the page name
            // but not returned to the caller.
            UserCombHQSelectionSqlLiteService.GetInstance().DeleteCombPageHQ(page.PageID);
            if (!UserCombHQSelectionSqlLiteService.GetInstance().InsertCombPageHQ(page))
            {
                NLogger.LogSysError("持久化" + page.PageName, "");
            }
        }

        /// <summary>
        /// 新增加用户自选分页
        /// </summary>
        public void CreateNewUserPage(UserCombPageModel page)
        {
            if (UserCombHQSelectionSqlLiteService.GetInstance().InsertUserCombPage(page))
            {
                // The page enters the in-memory list only after the store accepts it.
                SelfHQPageList.Add(page);
            }
        }

        public void DeleteUserPage(long pageID)
        {
            // The store rows go first; then the first page in the list with a matching ID is
            // dropped.
            UserCombHQSelectionSqlLiteService.GetInstance().DeleteAll(pageID);

            foreach (var page in SelfHQPageList)
            {
                if (page.PageID == pageID)
                {
                    SelfHQPageList.Remove(page);
                    // Breaking right after Remove is required, because continuing a foreach over a
                    // changed ObservableCollection throws.
                    break;
                }
            }
        }

        public ObservableCollection<UserCombPageModel> GetSelfHQPageList()
        {
            if (SelfHQPageList == null)
            {
                LoadPageList();
            }
            return SelfHQPageList;
        }

        /// <summary>
        /// 必须在Load持仓后才能顺利的调用该函数
        /// </summary>
        internal void AddCodesFromHoldings()
        {
            //持仓
            var holds = HoldsMgr.GetInstance().GetAllHolds();
            // Holds come from HoldsMgr, which is why they must be loaded first; each one is passed
            // with bLocal left at its default of false.
            foreach (var hold in holds)
            {
                AddCodeFromHold(hold.EntrustCode, hold.ExchangeType);
            }
        }

        #region 操作
        /// <summary>
        /// 自选至当前分组
        /// </summary>
        /// <param name="hqinfo"></param>
        /// <param name="pageID"></param>
        /// <returns></returns>
        public bool AddSelfCode(SelfHqInfo hqinfo, long pageID)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().AddNewCombPageHQ(hqinfo, pageID);
        }

        public bool AddSelfHqList(List<SelfHqInfo> hqinfos, long pageID)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().AddNewCombPageHQList(hqinfos, pageID);
        }

        /// <summary>
        /// 加入合约，自供本地操作
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        /// <param name="bLocal"></param>
        public void AddCodeFromHold(string code, string exchange, bool bLocal = false)
        {
            var codeinfo = PublicDataService.GetInstance().GetLastHQ(code,exchange);
            // A code with no latest quote is skipped. The quote is queued to SqlQueueService as
            // SelfHQData under the current operator only when bLocal is true, and this runs on a
            // background task so the caller does not wait.
            if (codeinfo != null)
            {
                if (bLocal)
                {
                    //添加到本地数据库
                    Task.Factory.StartNew(() => {
                        SqlQueueService.GetInstance().Add(codeinfo, ClientService.GetInstance().CurOperatorNo, (int)SqlOperatorType.SelfHQData);
                    });
                }
            }
        }

        /// <summary>
        /// 移出合约
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="code"></param>
        /// <param name="exchange"></param>
        public void RemoveCode(long pageID, string code, string exchange)
        {
            UserCombHQSelectionSqlLiteService.GetInstance().RemoveSelfHQ(pageID, code, exchange);
        }

        public bool UpdateSelfHQDisplayIndex(long pageID,SelfHqInfo info)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageHQDisplayIndex(info, pageID);
        }


        /// <summary>
        /// 更新合约
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="orgCode"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool UpdateCombPageHQCode(long pageID, string orgCode,SelfHqInfo info)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageHQCode(info, orgCode, pageID);
        }

        #endregion

        /// <summary>
        /// 修改分组名称
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public bool UpdateUserPageName(string newName, UserCombPageModel page)
        {
            bool bRet = false;
            if (page != null && !string.IsNullOrEmpty(newName))
            {
                // The name is set on the page before saving, so the in-memory page keeps the new
                // name even if UpdateCombPageName returns false. A null page or an empty name
                // changes nothing and returns false.
                page.PageName = newName;
                bRet = UserCombHQSelectionSqlLiteService.GetInstance().UpdateCombPageName(page);
            }
            return bRet;
        }
    }
}
