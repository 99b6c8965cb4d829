/*
 * Mirrors CCLeftService, but for the POSITIVE_CC_RIGHT table: rows hold an entrust code, exchange
 * type and hedge flag under an account and a combination position code. A single lazily built
 * instance runs parameterized SQL on the connection SqlService returns for the current managed
 * thread id. Callers must call from a thread that has such a connection. Insert and Delete report
 * row counts or -1, and Select returns a list or null. Exceptions are logged through NLogger and
 * are never rethrown.
 */
using System.Collections.Generic;
using System.Data.SQLite;

using Prironor.DataModel.Request;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 组合持仓码右边
    /// </summary>
    public class CCRightService
    {
        /// <summary>
        /// This lazily created shared object is the only state the class holds.
        /// </summary>
        private static CCRightService instance;

        #region 从列表里得到实例
        /// <summary>
        /// 从列表里得到实例
        /// </summary>
        /// <returns></returns>
        public static CCRightService GetInstance()
        {
            // The object is created once, on the first request, and every later call returns that
            // same object.
            if (instance == null)
            {
                instance = new CCRightService();
            }
            return instance;
        }
        #endregion

        #region 插入操作
        /// <summary>
        /// 插入操作
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">用户组合持仓编码</param>
        /// <param name="Req">req</param>
        /// <returns>}影响行</returns>
        public int Insert(string Account, string CombCodeId, ReqEntrustField Req)
        {
            // The result is -1 when validation fails, no connection exists or the command throws;
            // otherwise it is ExecuteNonQuery's affected-row count.
            int Ret = -1;

            //参数一：账户;
            //参数二：用户组合持仓编码
            //参数三：req
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            {
                return Ret;
            }

            string threadId;
            SQLiteConnection sqliteConn;
            SQLiteCommand command;

            // Connections are keyed by the thread id converted to text, so the same code run on a
            // different thread uses a different connection.
            int ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            threadId = ThreadId.ToString();


            sqliteConn = SqlService.GetInstance().GetConnByThreadId(threadId);
            // With no connection for this thread, the insert is skipped and -1 is returned.
            if (sqliteConn == null)
            {
                return Ret;
            }

            command = new SQLiteCommand(sqliteConn);
            try
            {
                // Because there is no column list, the five parameters must follow the table's
                // column order: EntrustCode, ExchangeType, Hedge, CombCodeId, Account.
                command.CommandText = "INSERT INTO POSITIVE_CC_RIGHT VALUES (@EntrustCode, @ExchangeType, @Hedge,  @CombCodeId, @Account)";
                command.Parameters.AddWithValue("@EntrustCode", Req.EntrustCode);
                command.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                command.Parameters.AddWithValue("@Hedge", Req.Hedge);
                command.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                command.Parameters.AddWithValue("@Account", Account);
                Ret = command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {

                NLogger.LogSysError(ex, "【CCRightService.cs >> Insert】");
                // A failed insert is logged and reported as -1, the same as invalid input.
                return -1;
            }

            return Ret;
        }
        #endregion

        #region 查询操作
        /// <summary>
        /// 查询操作
        /// </summary>
        /// <param name="Account">账户</param>
        /// <param name="CombCodeId">用户组合持仓编码</param>
        /// <returns>【List-ReqEntrustField】;sqlite查询出错返回null</returns>
        public List<ReqEntrustField> Select(string Account, string CombCodeId)
        {
            // An empty list means the query ran and found nothing; null means bad arguments, no
            // connection or an error.
            List<ReqEntrustField> Ret = null;

            //参数一：账户;
            //参数二：用户组合持仓编码
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId))
            {
                return Ret;
            }

            string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection sqliteConn = SqlService.GetInstance().GetConnByThreadId(threadId);

            if (sqliteConn == null)
            {
                return Ret;
            }
            SQLiteCommand command = new SQLiteCommand(sqliteConn);


            // This holds the integer parsed from each row's Hedge column.
            int Val = 0;


            try
            {
                command.CommandText = "SELECT * FROM POSITIVE_CC_RIGHT WHERE Account=@Account AND CombCodeId=@CombCodeId";
                command.Parameters.AddWithValue("@Account", Account);
                command.Parameters.AddWithValue("@CombCodeId", CombCodeId);

                SQLiteDataReader reader = command.ExecuteReader() as SQLiteDataReader;

                // The list exists only once the reader has been opened, so earlier failures still
                // return null.
                Ret = new List<ReqEntrustField>();

                // Only EntrustCode, ExchangeType and Hedge are read back; the two filter values
                // are not stored in the results.
                while (reader.Read())
                {
                    // The Hedge text is parsed to an int and kept as a 16-bit char code, so 49
                    // becomes '1'. An unparsable value, including a NULL column whose DBNull text
                    // is empty, becomes '0'.
                    Ret.Add(new ReqEntrustField
                    {
                        EntrustCode = reader["EntrustCode"] == null ? "" : reader["EntrustCode"].ToString(),
                        ExchangeType = reader["ExchangeType"] == null ? "" : reader["ExchangeType"].ToString(),
                        Hedge = (char)((reader["Hedge"] != null && int.TryParse(reader["Hedge"].ToString(), out Val)) ? (ushort)Val : '0')
                    });
                }

                reader.Close();
            }
            catch (System.Exception ex)
            {
                // The error is logged and null replaces any rows read so far.
                NLogger.LogSysError(ex, "【CCRightService.cs >> Select】");
                return null;
            }

            return Ret;
        }
        #endregion

        #region 删除操作(未使用)
        /// <summary>
        /// 删除操作(未使用)
        /// </summary>
        /// <param name="Account"></param>
        /// <param name="CombCodeId"></param>
        /// <param name="Req"></param>
        /// <returns></returns>
        public int Delete(string Account, string CombCodeId, ReqEntrustField Req)
        {
            // -1 survives an exception because Ret is assigned only when ExecuteNonQuery returns.
            // A result of 0 means nothing matched.
            int Ret = -1;

            //参数一：账户;
            //参数二：用户组合持仓编码
            //参数三：req
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            {
                return Ret;
            }

            string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection sqliteConn = SqlService.GetInstance().GetConnByThreadId(threadId);

            if (sqliteConn == null)
            {
                return Ret;
            }
            SQLiteCommand command = new SQLiteCommand(sqliteConn);

            try
            {
                // All five columns must equal the given values for a row to be deleted.
                command.CommandText = "DELETE FROM POSITIVE_CC_RIGHT WHERE EntrustCode=@EntrustCode AND ExchangeType=@ExchangeType AND Hedge=@Hedge AND CombCodeId=@CombCodeId AND Account=@Account";
                command.Parameters.AddWithValue("@EntrustCode", Req.EntrustCode);
                command.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                command.Parameters.AddWithValue("@Hedge", Req.Hedge);
                command.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                command.Parameters.AddWithValue("@Account", Account);
                Ret = command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                NLogger.LogSysError(ex, "【CCRightService.cs >> Delete】");
            }

            return Ret;
        }
        #endregion

        #region 更新操作(未使用)
        /// <summary>
        /// 更新操作(未使用)
        /// </summary>
        /// <param name="Account"></param>
        /// <param name="CombCodeId"></param>
        /// <param name="Req"></param>
        public void Update(string Account, string CombCodeId, ReqEntrustField Req)
        {
            //参数一：账户;
            //参数二：用户组合持仓编码
            //参数三：req
            if (string.IsNullOrEmpty(Account) || string.IsNullOrEmpty(CombCodeId) || Req == null)
            {
                return;
            }
            try
            {
                // Unlike the other methods, the connection is fetched inside the try, so any
                // failure during the lookup ends in the log.
                string threadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

                SQLiteConnection sqliteConn = SqlService.GetInstance().GetConnByThreadId(threadId);

                SQLiteCommand command = new SQLiteCommand(sqliteConn);

                command.CommandText = "UPDATE POSITIVE_CC_RIGHT SET Field=@Field WHERE EntrustCode=@EntrustCode AND ExchangeType=@ExchangeType AND Hedge=@Hedge AND CombCodeId=@CombCodeId AND Account=@Account";
                command.Parameters.AddWithValue("@EntrustCode", Req.EntrustCode);
                command.Parameters.AddWithValue("@ExchangeType", Req.ExchangeType);
                command.Parameters.AddWithValue("@Hedge", Req.Hedge);
                command.Parameters.AddWithValue("@CombCodeId", CombCodeId);
                command.Parameters.AddWithValue("@Account", Account);
                // The update's row count is ignored, and the method returns nothing.
                command.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                NLogger.LogSysError(ex, "【CCRightService.cs >>Update】");
            }
        }
        #endregion
    }
}
