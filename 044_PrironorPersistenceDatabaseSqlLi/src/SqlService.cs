using System;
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
    /// The services find the calling thread's connection through GetConnByThreadId with the
    /// thread's managed id; a thread gets its connection when it first asks (or calls OpenConn).
    /// Only when the database cannot be opened do they get null and skip their work.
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
        /// 获取线程的连接，首次获取时打开；打开失败时返回null
        /// </summary>
        public SQLiteConnection GetConnByThreadId(string threadId)
        {
            if (string.IsNullOrEmpty(threadId))
            {
                return null;
            }
            try
            {
                return _conns.GetOrAdd(threadId, Open);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "线程" + threadId + "打开本地数据库失败");
                return null;
            }
        }

        /// <summary>
        /// 为当前线程打开连接；已打开时返回原连接
        /// </summary>
        public SQLiteConnection OpenConn()
        {
            return _conns.GetOrAdd(Thread.CurrentThread.ManagedThreadId.ToString(), Open);
        }

        private static SQLiteConnection Open(string threadId)
        {
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + DBFile);
            conn.Open();
            NLogger.LogSysInfo("线程" + threadId + "打开本地数据库", "");
            return conn;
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
