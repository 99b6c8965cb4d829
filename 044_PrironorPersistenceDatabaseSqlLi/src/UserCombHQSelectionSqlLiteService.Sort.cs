using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Table names of the user's combination pages, and the two sort orders of the combination
    /// board: products (by product id) and contracts (by LocalID).
    /// </summary>
    public partial class UserCombHQSelectionSqlLiteService
    {
        const string TABLENAME_USERCOMBPAGE = "userCombPage";
        const string TABLENAME_USERCOMBPAGEHQ = "userCombPageHQ";
        const string TABLENAME_USERCOMBPRODUCTSORT = "userCombProductSort";
        const string TABLENAME_USERCOMBCODESORT = "userCombCodeSort";
        const string CN_HQEXCHANGETYPE = "exchangeType";

        /// <summary>
        /// 查询组合品种排序；无连接时返回null
        /// </summary>
        public List<ProductIDSortItem> SelectProductSort()
        {
            return SelectSort(TABLENAME_USERCOMBPRODUCTSORT, "productID", (key, index) => new ProductIDSortItem { ProductID = key.ToString(), Index = index });
        }

        /// <summary>
        /// 查询组合合约排序；无连接时返回null
        /// </summary>
        public List<UserCombSortItem> SelectCodeSort()
        {
            return SelectSort(TABLENAME_USERCOMBCODESORT, "localID", (key, index) => new UserCombSortItem { LocalID = Convert.ToInt64(key), Index = index });
        }

        /// <summary>
        /// 保存组合品种排序，整体替换原有排序
        /// </summary>
        public bool UpdateProductSort(List<ProductIDSortItem> items)
        {
            return ReplaceSort(TABLENAME_USERCOMBPRODUCTSORT, "productID", items.Select(x => new KeyValuePair<object, int>(x.ProductID, x.Index)));
        }

        /// <summary>
        /// 保存组合合约排序，整体替换原有排序
        /// </summary>
        public bool UpdateCodeSort(List<UserCombSortItem> items)
        {
            return ReplaceSort(TABLENAME_USERCOMBCODESORT, "localID", items.Select(x => new KeyValuePair<object, int>(x.LocalID, x.Index)));
        }

        List<T> SelectSort<T>(string table, string keyColumn, Func<object, int, T> create)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (conn == null) return null;

            List<T> items = new List<T>();
            using (SQLiteCommand command = new SQLiteCommand($"select {keyColumn}, sortIndex from {table} order by sortIndex", conn))
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    items.Add(create(reader[keyColumn], Convert.ToInt32(reader["sortIndex"])));
                }
            }
            return items;
        }

        /// <summary>
        /// The old order is deleted and the new one written in one transaction, so a failed write
        /// keeps the old order.
        /// </summary>
        bool ReplaceSort(string table, string keyColumn, IEnumerable<KeyValuePair<object, int>> items)
        {
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
            if (conn == null) return false;

            using (SQLiteTransaction transaction = conn.BeginTransaction())
            using (SQLiteCommand command = new SQLiteCommand($"delete from {table}", conn, transaction))
            {
                command.ExecuteNonQuery();
                command.CommandText = $"insert into {table}({keyColumn}, sortIndex) values(@key, @sortIndex)";
                foreach (KeyValuePair<object, int> item in items)
                {
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@key", item.Key);
                    command.Parameters.AddWithValue("@sortIndex", item.Value);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            return true;
        }
    }
}
