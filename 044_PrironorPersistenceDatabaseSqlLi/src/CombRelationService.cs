/*
 * Stores and reads the combrelation table, which pairs a combination number with each of its
 * contract strings, one row per pair. Every method first fetches the calling thread's SQLite
 * connection from SqlService by managed thread id, and does nothing (or returns an empty
 * dictionary) when there is none. Updata replaces a combination's links by deleting and then
 * re-adding them. Select rebuilds the whole table as a dictionary and also hands every row to the
 * IProtfTradDataService given at construction.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Prironor.DataModel.Interface;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    public class CombRelationService
    {
        /// <summary>
        /// Receives each row that Select reads; the write methods do not use it.
        /// </summary>
        IProtfTradDataService _Service;
        
        public CombRelationService(IProtfTradDataService service)
        {
            _Service = service;
        }

        /// <summary>
        /// 添加组合合约
        /// </summary>
        /// <param name="combNo">组合</param>
        /// <param name="combT">合约列表</param>
        public void Add(string combNo, List<string> combT)
        {
            if (combNo == null || combT == null)
            {
                return;
            }
            // Connections are kept per thread, so the calling thread's id decides which connection
            // the insert runs on.
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            cmd.CommandText = @"insert into combrelation(combNo, combT)
                values(@combNo, @combT)";
            // One insert per list entry: a list of three contracts adds three rows with the same
            // combNo, and an empty list inserts nothing.
            foreach (string s in combT)
            {
                cmd.Parameters.AddWithValue("combNo", combNo);
                cmd.Parameters.AddWithValue("combT", s);
                cmd.ExecuteNonQuery();
            }
            
            cmd.Dispose();
        }

        /// <summary>
        /// 删除组合合约
        /// </summary>
        /// <param name="combNo">组合</param>
        /// <param name="combT">合约列表</param>
        public void DeleteCombT(string combNo, List<string> combT)
        {
            if (combNo == null || combT == null)
            {
                return;
            }
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            cmd.CommandText = @"delete from combrelation where combNo = @combNo and combT = @combT ";
            // Only the listed pairs are deleted; other contracts of the same combination stay.
            foreach (string s in combT)
            {
                cmd.Parameters.AddWithValue("combNo", combNo);
                cmd.Parameters.AddWithValue("combT", s);
                cmd.ExecuteNonQuery();
            }
            cmd.Dispose();
        }

        /// <summary>
        /// 全部删除组合关系
        /// </summary>
        /// <param name="combNo">组合编号</param>
        public void DeleteComb(string combNo)
        {
            if (combNo == null)
            {
                return;
            }
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }
            // Removes every row for combNo, whatever its contract.
            var cmd = new SQLiteCommand(conn)
            {
                CommandText =
                    @"delete from combrelation where combNo = @combNo"
            };
            cmd.Parameters.AddWithValue("combNo", combNo);
            cmd.ExecuteNonQuery();

            cmd.Dispose();
        }

        /// <summary>
        /// 更新组合指令关联表
        /// </summary>
        /// <param name="str">组合指令</param>
        /// <param name="combT">包含具体指令 </param>
        ///combT = null 删除组合指令
        public void Updata(string str, List<string> combT = null)
        {
            if (str == null)
            {
                return;
            }
            // With combT null, DeleteComb clears all rows and the following Add returns at once on
            // its null check, so the combination ends with no rows; with a list, only the listed
            // pairs are deleted and then inserted again.
            if (combT == null)
            {
                DeleteComb(str);
            }
            else
            {
                DeleteCombT(str, combT);
            }
            Add(str, combT);
        }

        /// <summary>
        /// 查询组合指令关联表
        /// </summary>
        /// <returns>combstr查找的指令，包含具体指令</returns>
        public Dictionary<string, List<string>> Select()
        {
            var dictRet = new Dictionary<string, List<string>>();
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return dictRet;
            }
            var cmd = new SQLiteCommand(conn) {CommandText = @"SELECT combNo, combT FROM combrelation"};
            var read = cmd.ExecuteReader();

            while (read.Read())
            {
                var combNo = read["combNo"] != null ? read["combNo"].ToString() : "";
                var combT = read["combT"] != null ? read["combT"].ToString() : "";

                // Each row goes to the data service before grouping, so the service also sees
                // repeated pairs.
                _Service.LoadLocalCombReation(combNo, combT);

                // Groups rows by combNo: rows (A,x), (A,y), (B,z) give A→[x,y] and B→[z].
                if (dictRet.ContainsKey(combNo))
                {
                    dictRet[combNo].Add(combT);
                }
                else
                {
                    var lst = new List<string>();
                    lst.Add(combT);
                    dictRet.Add(combNo, lst);
                }
            }

            read.Close();
            cmd.Dispose();
            return dictRet;
        }

    }

}
