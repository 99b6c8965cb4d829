using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 条件单操作：条件单和价格监控按账户和条件ID各存一行（conditioninfo表）
    /// </summary>
    public class ConditionService
    {
        private const string Table = "conditioninfo";

        private static ConditionService _instance;

        private IProtfTradDataService _service;

        public static ConditionService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ConditionService();
            }
            return _instance;
        }

        /// <summary>
        /// 初始化：查询到的条件单交给数据服务
        /// </summary>
        public void InitCondition(IProtfTradDataService service)
        {
            _service = service;
        }

        /// <summary>
        /// 保存（新增或修改）条件单，替换同ID的条件单；无账户、无条件ID或无连接时返回-1
        /// </summary>
        public int Save(string account, ConditionInfo info)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(info.ConditionID) || conn == null)
            {
                return -1;
            }
            Delete(account, info);
            return SqlRows.Insert(conn, Table, account, info) == 1 ? 0 : -1;
        }

        /// <summary>
        /// 删除条件单；无连接时返回-1
        /// </summary>
        public int Delete(string account, ConditionInfo info)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (conn == null)
            {
                return -1;
            }
            using (SQLiteCommand command = new SQLiteCommand("delete from conditioninfo where account = @account and ConditionID = @id", conn))
            {
                command.Parameters.AddWithValue("@account", account);
                command.Parameters.AddWithValue("@id", info.ConditionID);
                command.ExecuteNonQuery();
            }
            return 0;
        }

        /// <summary>
        /// 查询账户的条件单，并逐条交给数据服务（条件单和价格监控由它分开）；无账户或无连接时返回null
        /// </summary>
        public List<ConditionInfo> Select(string account)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (string.IsNullOrEmpty(account) || conn == null)
            {
                return null;
            }
            // The constructor without a book type reads the application's resources.
            List<ConditionInfo> infos = SqlRows.Select(conn, () => new ConditionInfo(BooksType.condition), "select * from conditioninfo where account = @account", "@account", account);
            foreach (ConditionInfo info in infos)
            {
                _service.SetConditionInfo(account, info);
            }
            return infos;
        }
    }
}
