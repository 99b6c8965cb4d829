using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Threading;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 本地数据库连接管理：每个线程一个连接
    /// </summary>
    /// <remarks>
    /// A thread opens its connection with OpenConn before it calls any service; the services then
    /// find it through GetConnByThreadId with the thread's managed id. A thread that never opened
    /// one gets null, and the services skip their work.
    /// </remarks>
    public class SqlService
    {
        /// <summary>
        /// 本地数据库文件，相对于程序运行目录
        /// </summary>
        public const string DBFile = "executable/mtgoodsn/protQuoteData.db3";

        private static SqlService _instance;

        private readonly ConcurrentDictionary<string, SQLiteConnection> _conns = new ConcurrentDictionary<string, SQLiteConnection>();

        public static SqlService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new SqlService();
            }
            return _instance;
        }

        /// <summary>
        /// 获取线程的连接；未打开时返回null
        /// </summary>
        public SQLiteConnection GetConnByThreadId(string threadId)
        {
            SQLiteConnection conn = null;
            if (!string.IsNullOrEmpty(threadId))
            {
                _conns.TryGetValue(threadId, out conn);
            }
            return conn;
        }

        /// <summary>
        /// 为当前线程打开连接；已打开时返回原连接
        /// </summary>
        public SQLiteConnection OpenConn()
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            return _conns.GetOrAdd(threadId, id =>
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=" + DBFile);
                conn.Open();
                NLogger.LogSysInfo("线程" + id + "打开本地数据库", "");
                return conn;
            });
        }

        /// <summary>
        /// 关闭当前线程的连接
        /// </summary>
        public void CloseConn()
        {
            string threadId = Thread.CurrentThread.ManagedThreadId.ToString();
            if (_conns.TryRemove(threadId, out SQLiteConnection conn))
            {
                conn.Dispose();
            }
        }
    }
}
