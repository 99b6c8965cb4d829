using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
using Prironor.DataModel.Common;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 用户自定义组合合约及其腿的操作（userCombContract、userCombLeg表），按本地组合ID存。
    /// 组合合约如其排序一样不分账户。
    /// </summary>
    public class UserCombContractService
    {
        private static UserCombContractService _instance;

        public static UserCombContractService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new UserCombContractService();
            }
            return _instance;
        }

        private static SQLiteConnection Conn()
        {
            return SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
        }

        /// <summary>
        /// 保存（新增或修改）组合合约及其各腿，替换同一本地组合ID的；无连接时返回-1
        /// </summary>
        public int Save(UserCombContractModel comb)
        {
            SQLiteConnection conn = Conn();
            if (Delete(comb) != 0)
            {
                return -1;
            }
            SqlRows.Insert(conn, "userCombContract", null, comb);
            foreach (UserCombLegModel leg in comb.GetUserCombLegList())
            {
                leg.LocalID = comb.LocalID;
                SqlRows.Insert(conn, "userCombLeg", null, leg);
            }
            return 0;
        }

        /// <summary>
        /// 删除组合合约及其各腿；无连接时返回-1
        /// </summary>
        public int Delete(UserCombContractModel comb)
        {
            SQLiteConnection conn = Conn();
            if (conn == null)
            {
                return -1;
            }
            using (SQLiteCommand command = new SQLiteCommand("delete from userCombContract where LocalID = @id; delete from userCombLeg where LocalID = @id", conn))
            {
                command.Parameters.AddWithValue("@id", comb.LocalID);
                command.ExecuteNonQuery();
            }
            return 0;
        }

        /// <summary>
        /// 查询全部组合合约，各带其腿；无连接时返回null
        /// </summary>
        public List<UserCombContractModel> Select()
        {
            SQLiteConnection conn = Conn();
            if (conn == null)
            {
                return null;
            }
            List<UserCombContractModel> combs = SqlRows.Select(conn, () => new UserCombContractModel(), "select * from userCombContract order by LocalID");
            foreach (UserCombContractModel comb in combs)
            {
                foreach (UserCombLegModel leg in SqlRows.Select(conn, () => new UserCombLegModel(), "select * from userCombLeg where LocalID = @id order by rowid", "@id", comb.LocalID))
                {
                    comb.AddUserCombLeg(leg);
                }
            }
            return combs;
        }
    }
}
