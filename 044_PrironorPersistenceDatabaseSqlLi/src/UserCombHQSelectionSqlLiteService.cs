/*
 * Reads and writes a user's combination pages and the quote items stored under each page (exchange
 * type, code, local ID, display index) in two SQLite tables. Every method asks SqlService for the
 * connection registered under the calling thread's managed ID and returns null, false or nothing
 * when there is none, so callers must run on a thread that already has a connection. A page's
 * SQLite rowid in the page table is its PageID and is stored as pageID on each item row.
 * SelectAllCombPage loads an account's pages and then fills each page's item list through
 * SelectCombPageHQ.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using System.Linq;
using Prironor.Log;
using Prironor.Persistence.Database;
using Prironor.DataModel.Common;
using System.Collections.Generic;
using System.Threading;
using Prironor.DataModel;

namespace Prironor.Persistence.Database.SqlLite
{
    public partial class UserCombHQSelectionSqlLiteService
    {
        /// <summary>
        /// Shared instance, created by the first GetInstance call and returned by every later call.
        /// </summary>
        static UserCombHQSelectionSqlLiteService _instance = null;
        public static UserCombHQSelectionSqlLiteService GetInstance()
        {
            if (_instance == null)
                _instance = new UserCombHQSelectionSqlLiteService();
            return _instance;
        }

        /// <summary>
        /// Returns the account's pages, each already filled with its items. It returns null when
        /// the thread has no connection or the page read throws, and an empty collection when the
        /// account has no pages.
        /// </summary>
        public ObservableCollection<UserCombPageModel> SelectAllCombPage(string accountID)
        {
            // The managed thread ID, as a string, is the key SqlService uses to hand back this
            // thread's connection.
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return null;

            ObservableCollection<UserCombPageModel> userCombPageModels = new ObservableCollection<UserCombPageModel>();
            // In SQLite, select * does not return the implicit rowid column, so it is requested by
            // name; its value becomes PageID.
            string sqlCommand = $"select rowid, * from {TABLENAME_USERCOMBPAGE} where accountID = @accountID";
            SQLiteCommand sqlQuerySecurity = new SQLiteCommand(conn) { CommandText = sqlCommand };
            sqlQuerySecurity.Parameters.AddWithValue("@accountID", accountID);
            SQLiteDataReader reader = sqlQuerySecurity.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    UserCombPageModel model = new UserCombPageModel();
                    // A row is kept only if its rowid parses as an int, for example "3" gives
                    // PageID 3; a rowid beyond int range fails the parse and that page is left
                    // out.
                    if (int.TryParse(reader["rowid"].ToString(), out int pageId))
                    {
                        model.PageID = pageId;
                        model.PageName = reader["pageName"].ToString();
                        model.AccountID = reader["accountID"].ToString();

                        userCombPageModels.Add(model);
                    }
                }
                // The page reader is closed before the per-page item queries below run on the same
                // connection.
                reader.Close();
            }
            catch (Exception e)
            {
                NLogger.LogSysError($"{TABLENAME_USERCOMBPAGE} Table Select Error: {e.Message}", "");
                // Pages already read are dropped, and the caller gets null rather than a partial
                // list.
                return null;
            }
            // Each page costs one more query, so an account with 4 pages runs 5 queries in total.
            foreach (UserCombPageModel model in userCombPageModels)
            {
                SelectCombPageHQ(model);
            }

            return userCombPageModels;
        }

        /// <summary>
        /// Appends the page's items, ordered by displayIndex, to UserCustomHqInfos without clearing
        /// it first, so calling it twice on one model lists the items twice. Errors are logged and
        /// swallowed, and items read before the error stay in the list.
        /// </summary>
        void SelectCombPageHQ(UserCombPageModel combPageModel)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return;

            string sqlCommand = $"select * from {TABLENAME_USERCOMBPAGEHQ} where pageID = @pageID order by displayIndex";
            SQLiteCommand sqlQuerySecurity = new SQLiteCommand(conn) { CommandText = sqlCommand };
            sqlQuerySecurity.Parameters.AddWithValue("@pageID", combPageModel.PageID);
            SQLiteDataReader reader = sqlQuerySecurity.ExecuteReader();
            try
            {
                while (reader.Read())
                {
                    string exchangeType = reader[CN_HQEXCHANGETYPE].ToString();
                    string code = reader["code"].ToString();
                    SelfHqInfo item = new SelfHqInfo { ExchangeType = exchangeType, Code = code };
                    // If localID does not parse as a long, LocalID keeps the value SelfHqInfo
                    // starts with.
                    if (long.TryParse(reader["localID"].ToString(), out long loaclID))
                    {
                        item.LocalID = loaclID;                    
                    }
                    // If displayIndex does not parse as an int, DisplayIndex likewise keeps the
                    // value SelfHqInfo starts with.
                    if (int.TryParse(reader["displayIndex"].ToString(), out int dIndex))
                    {
                        item.DisplayIndex = dIndex;
                    }
                    combPageModel.UserCustomHqInfos.Add(item);
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError($"{TABLENAME_USERCOMBPAGE} Table Select Error: {e.Message}", "");
            }
            finally
            {
                // Runs on both success and failure, so the reader is closed and the command
                // released either way.
                reader.Close();
                sqlQuerySecurity.Dispose();
            }
        }

        /// <summary>
        /// Inserts a page row and writes the new rowid back into the model's PageID, which the
        /// item-insert methods then use as pageID. A blank or whitespace-only name such as "  "
        /// returns false before the database is touched.
        /// </summary>
        public bool InsertUserCombPage(UserCombPageModel combPageModel)
        {
            if (string.IsNullOrWhiteSpace(combPageModel.PageName))
                return false;

            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;
            SQLiteCommand sqlAddUserComb = new SQLiteCommand(conn);
            sqlAddUserComb.CommandText = $"INSERT INTO {TABLENAME_USERCOMBPAGE}(pageName, accountID) VALUES(@pageName,  @accountID)";
            sqlAddUserComb.Parameters.AddWithValue("@pageName", combPageModel.PageName);
            sqlAddUserComb.Parameters.AddWithValue("@accountID", combPageModel.AccountID);
            // This runs outside the try block, so a failed insert throws to the caller instead of
            // returning false.
            sqlAddUserComb.ExecuteNonQuery();
         
            try
            {
                // The same command and connection are reused because last_insert_rowid reports the
                // most recent insert on that connection. The parameters left on the command are
                // not used by this statement.
                sqlAddUserComb.CommandText = "SELECT last_insert_rowid();";
                // SQLite returns last_insert_rowid as a 64-bit integer, which ExecuteScalar boxes
                // as a long, so the cast succeeds.
                combPageModel.PageID = (long)sqlAddUserComb.ExecuteScalar();
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "");
                return false;
            }

            sqlAddUserComb.Dispose();
            return true;
        }

        /// <summary>
        /// Renames the page whose rowid equals PageID. Unlike the insert, it does not check for a
        /// blank name. It returns true only when at least one row changed.
        /// </summary>
        public bool UpdateCombPageName(UserCombPageModel combPageModel)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;

            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"UPDATE {TABLENAME_USERCOMBPAGE} set pageName = @PageName where rowid = @rowid";
            existCommand.Parameters.AddWithValue("@PageName", combPageModel.PageName);
            existCommand.Parameters.AddWithValue("@rowid", combPageModel.PageID);
            // Number of rows changed; 0 when no page has that rowid.
            var count = existCommand.ExecuteNonQuery();
            existCommand.Dispose();

            if (count <= 0)
            {
                return false;
            }

            return true;
        }

        #region -- hqCombPage表的操作 --

        /// <summary>
        /// 组合页面保存模型里的自选品种
        /// </summary>
        /// <param name="combPageModel"></param>
        /// <returns></returns>
        public bool InsertCombPageHQ(UserCombPageModel combPageModel)
        {
            // Writes every entry of UserCustomHqInfos under the model's PageID, so PageID must
            // already be set, as InsertUserCombPage does. A blank page name returns false. An
            // empty list inserts nothing and still returns true. Nothing here catches exceptions,
            // so a failing insert throws to the caller.
            if (string.IsNullOrWhiteSpace(combPageModel.PageName))
                return false;

            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;
            SQLiteCommand sqlAddUserComb = new SQLiteCommand(conn);
            sqlAddUserComb.CommandText = $"INSERT INTO {TABLENAME_USERCOMBPAGEHQ}(pageID, localID, exchangeType, code, displayIndex) VALUES(@pageID, @localID, @exchangeType,  @code,  @displayIndex)";
            // One command object is reused, and ExecuteNonQuery runs once for each item.
            foreach (SelfHqInfo hqitem in combPageModel.UserCustomHqInfos)
            {
                sqlAddUserComb.Parameters.AddWithValue("@pageID", combPageModel.PageID);
                sqlAddUserComb.Parameters.AddWithValue("@localID", hqitem.LocalID);
                sqlAddUserComb.Parameters.AddWithValue("@exchangeType", hqitem.ExchangeType);
                sqlAddUserComb.Parameters.AddWithValue("@code", hqitem.Code);
                sqlAddUserComb.Parameters.AddWithValue("@displayIndex", hqitem.DisplayIndex);
                sqlAddUserComb.ExecuteNonQuery();
            }            
            sqlAddUserComb.Dispose();
            return true;
        }

        /// <summary>
        /// Inserts one item under the given pageID. The page table is not checked for that ID. It
        /// returns true whenever the statement does not throw, and an exception reaches the caller.
        /// </summary>
        public bool AddNewCombPageHQ(SelfHqInfo userHq, long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;
            SQLiteCommand sqlAddUserComb = new SQLiteCommand(conn);
            sqlAddUserComb.CommandText = $"INSERT INTO {TABLENAME_USERCOMBPAGEHQ}(pageID, localID, exchangeType, code, displayIndex) VALUES(@pageID, @localID, @exchangeType,  @code,  @displayIndex)";
            sqlAddUserComb.Parameters.AddWithValue("@pageID", pageID);
            sqlAddUserComb.Parameters.AddWithValue("@localID", userHq.LocalID);
            sqlAddUserComb.Parameters.AddWithValue("@exchangeType", userHq.ExchangeType);
            sqlAddUserComb.Parameters.AddWithValue("@code", userHq.Code);
            sqlAddUserComb.Parameters.AddWithValue("@displayIndex", userHq.DisplayIndex);
            sqlAddUserComb.ExecuteNonQuery();
            sqlAddUserComb.Dispose();
            return true;
        }

        /// <summary>
        /// Inserts the items one at a time, each with its own command. There is no transaction, so
        /// if the third item fails, the first two stay in the table and the method returns false.
        /// An empty list returns true.
        /// </summary>
        public bool AddNewCombPageHQList(List<SelfHqInfo> userHqs, long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;
            try
            {
                foreach (SelfHqInfo userHq in userHqs)
                {
                    SQLiteCommand sqlAddUserComb = new SQLiteCommand(conn);
                    sqlAddUserComb.CommandText = $"INSERT INTO {TABLENAME_USERCOMBPAGEHQ}(pageID, localID, exchangeType, code, displayIndex) VALUES(@pageID, @localID, @exchangeType,  @code,  @displayIndex)";
                    sqlAddUserComb.Parameters.AddWithValue("@pageID", pageID);
                    sqlAddUserComb.Parameters.AddWithValue("@localID", userHq.LocalID);
                    sqlAddUserComb.Parameters.AddWithValue("@exchangeType", userHq.ExchangeType);
                    sqlAddUserComb.Parameters.AddWithValue("@code", userHq.Code);
                    sqlAddUserComb.Parameters.AddWithValue("@displayIndex", userHq.DisplayIndex);
                    sqlAddUserComb.ExecuteNonQuery();
                    sqlAddUserComb.Dispose();
                }
                return true;                
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e.ToString(), "");
                return false;
            }
            
        }

        /// <summary>
        /// Deletes every item row on the page that matches both exchange type and code, including
        /// duplicates. The arguments come in the order code, exchange, not the column order used in
        /// the SQL.
        /// </summary>
        public void RemoveSelfHQ(long pageID, string code, string exchange)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return;
            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"DELETE FROM {TABLENAME_USERCOMBPAGEHQ} WHERE pageID = @pageID and exchangeType = @exchangeType and code = @code";
            existCommand.Parameters.AddWithValue("@pageID", pageID);
            existCommand.Parameters.AddWithValue("@exchangeType", exchange);
            existCommand.Parameters.AddWithValue("@code", code);
            existCommand.ExecuteNonQuery();
            existCommand.Dispose();
        }

        /// <summary>
        /// Finds the row by pageID, localID and code; exchange type is not part of the match. It
        /// returns true when at least one row took the new displayIndex.
        /// </summary>
        public bool UpdateCombPageHQDisplayIndex(SelfHqInfo hq, long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;

            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"UPDATE {TABLENAME_USERCOMBPAGEHQ} set displayIndex = @displayIndex where pageID = @pageID and localID = @localID and code = @code";
            existCommand.Parameters.AddWithValue("@displayIndex", hq.DisplayIndex);
            existCommand.Parameters.AddWithValue("@pageID", pageID);
            existCommand.Parameters.AddWithValue("@localID", hq.LocalID);
            existCommand.Parameters.AddWithValue("@code", hq.Code);
            var count = existCommand.ExecuteNonQuery();
            existCommand.Dispose();

            if (count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// orgCode is the code currently stored, and it is used only to find the row; hq.Code is
        /// the value written. A row stored with code X on this page and localID is rewritten to
        /// hq.Code, and the method returns false when no row matches X.
        /// </summary>
        public bool UpdateCombPageHQCode(SelfHqInfo hq, string orgCode, long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return false;

            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"UPDATE {TABLENAME_USERCOMBPAGEHQ} set code = @code where pageID = @pageID and localID = @localID and code = @orgCode";
            existCommand.Parameters.AddWithValue("@pageID", pageID);
            existCommand.Parameters.AddWithValue("@localID", hq.LocalID);
            existCommand.Parameters.AddWithValue("@orgCode", orgCode);
            existCommand.Parameters.AddWithValue("@code", hq.Code);
            var count = existCommand.ExecuteNonQuery();
            existCommand.Dispose();

            if (count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes only the page row; its items stay in the item table until DeleteCombPageHQ
        /// removes them.
        /// </summary>
        public void DeleteCombPage(long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return;
            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"DELETE FROM {TABLENAME_USERCOMBPAGE} WHERE rowid = @rowid";
            existCommand.Parameters.AddWithValue("@rowid", pageID);
            existCommand.ExecuteNonQuery();
        }
        /// <summary>
        /// Removes every item row stored under the page, whether or not the page row still exists.
        /// </summary>
        public void DeleteCombPageHQ(long pageID)
        {
            string threadID = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadID);
            if (conn == null) return;
            SQLiteCommand existCommand = new SQLiteCommand(conn);
            existCommand.CommandText = $"DELETE FROM {TABLENAME_USERCOMBPAGEHQ} WHERE pageID = @pageID";
            existCommand.Parameters.AddWithValue("@pageID", pageID);
            existCommand.ExecuteNonQuery();
            existCommand.Dispose();
        }
        #endregion -- hqCombPage表的操作 --
        /// <summary>
        /// Deletes the page row first and then its items. Each call fetches the thread's connection
        /// on its own and there is no transaction, so if the second delete throws, the page is gone
        /// but its items remain.
        /// </summary>
        public void DeleteAll(long pageID)
        {
            DeleteCombPage(pageID);
            DeleteCombPageHQ(pageID);
        }
    }

    /// <summary>
    /// Plain data holder pairing a ProductID string with an int Index, with no behavior of its own.
    /// </summary>
    public class ProductIDSortItem
    {
        public string ProductID;
        public int Index;
    }

    /// <summary>
    /// Plain data holder pairing a long LocalID, the same type as the item rows' localID, with an
    /// int Index.
    /// </summary>
    public class UserCombSortItem
    {
        public long LocalID;
        public int Index;
    }
}
