/*
 * Persists combination commands in the combcmd table, keyed by account and combCmdId, and passes
 * their trade instructions to TradeCmdService. One shared instance comes from
 * GetCombinationCmdServiceInstance, and InitCombCmd has to supply the IProtfTradDataService before
 * SelectCombCmd runs, because that method calls it. AddCombCmd and UpDateCombCmd call each other:
 * adding an existing id becomes an update, and updating a missing id becomes an add. Deletion
 * removes the combcmd rows first and then the matching trade instructions. Reading puts rows from
 * DataClearingService ahead of the table rows and loads each result into the data service; every
 * method uses the calling thread's connection from SqlService.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    public class CombinationCmdService
    {
        /// <summary>
        /// Created on the first request and returned to every later caller.
        /// </summary>
        private static CombinationCmdService _combCmdService;

        /// <summary>
        /// Set only by InitCombCmd; SelectCombCmd dereferences it.
        /// </summary>
        private IProtfTradDataService _Service;

        /// <summary>
        /// 获取组合指令持久化实例对象   
        /// </summary>
        /// <returns></returns>
        public static CombinationCmdService GetCombinationCmdServiceInstance()
        {
            if (_combCmdService == null)
            { 
                _combCmdService = new CombinationCmdService();
            }
            return _combCmdService;
        }

        /// <summary>
        /// 初始化组合指令
        /// </summary>
        /// <param name="service"></param>
        public void InitCombCmd(IProtfTradDataService service)
        {
            _Service = service;
        }

        /// <summary>
        /// 添加组合指令
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="combcmd">组合指令</param>
        /// <returns>0 成功 非0 失败</returns>
        public int AddCombCmd(string account, CombineCmd combcmd)
        {
            // ret starts at -1, so with no connection the method returns -ret, which is 1, a
            // non-zero failure code.
            int ret = -1;

            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return -ret;
            }

            var cmd = new SQLiteCommand(conn);
            try
            {
                cmd.CommandText = @"select id from combcmd where account = @account and combCmdId = @combCmdId";
                cmd.Parameters.AddWithValue("account", account);
                cmd.Parameters.AddWithValue("combCmdId", combcmd.CombCmdId);

                // This lookup chooses between insert and update: a matching row sends the whole
                // command to UpDateCombCmd and returns its result.
                var read = cmd.ExecuteReader();
                if (read.Read())
                {
                    //有重复的组合指令
                    read.Close();
                    // UpDateCombCmd calls back into AddCombCmd when its own lookup (by account and
                    // combCmdId) finds nothing; the two lookups use the same filter, so a row
                    // found here is also found there and the recursion stops.
                    ret = UpDateCombCmd(account, combcmd);
                    return ret;
                }
                read.Close();

                // userId is filled from the same @account parameter as account, so both columns
                // hold the account.
                cmd.CommandText = @"insert into combcmd(account, basis, changeFlag, combCmdId, combId, combName,productAccount, 
               productName, userId,openAmount, closeAmount,status) 
                values(@account, @basis, @changeFlag, @combCmdId, @combId, @combName,@productAccount, @productName,@account,@openAmount, @closeAmount,@status)";
                cmd.Parameters.AddWithValue("basis", combcmd.Basis);
                cmd.Parameters.AddWithValue("changeFlag", combcmd.ChangeFlag);
                cmd.Parameters.AddWithValue("combCmdId", combcmd.CombCmdId);
                cmd.Parameters.AddWithValue("combId", combcmd.CombId);
                cmd.Parameters.AddWithValue("combName", combcmd.CombName); 
                cmd.Parameters.AddWithValue("productAccount", combcmd.ProductAccount);
                cmd.Parameters.AddWithValue("productName", combcmd.ProductName);
                cmd.Parameters.AddWithValue("account", account);
                cmd.Parameters.AddWithValue("openAmount", combcmd.OpenAmount);
                cmd.Parameters.AddWithValue("closeAmount", combcmd.CloseAmount);
                cmd.Parameters.AddWithValue("status", combcmd.Status);

                ret = cmd.ExecuteNonQuery();
                cmd.Dispose();

                // Only instructions whose status is not InsStatus.未报 are written through
                // TradeCmdService.AddDB, and ret then holds the result of the last such call.
                foreach (Instruction ins in combcmd.TradeCmdList)
                {
                    if (ins.Status != InsStatus.未报)
                    {
                        ret = TradeCmdService.GetInstance().AddDB(account, ins);
                    }
                }

                // This branch and the end of the try both return 0, so the caller gets 0 once the
                // insert runs without an exception; only a caught exception gives -1.
                if (ret != 0)
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "SqlService:AddCombCmd");
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 数据库中删除组合下所有指令
        /// </summary>
        /// <param name="account">账户</param>
        public void DeleteCombCmd(string account,CombineCmd e=null)
        {
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }
            //全部删除
            if (e==null||string.IsNullOrEmpty(e.CombCmdId))
            {
                // A one-argument call binds to the DeleteDBCombCmd(string) overload, because C#
                // prefers the candidate that needs no default parameter, so every command of the
                // account is removed.
                DeleteDBCombCmd(account);
                // Errors inside either delete are logged there and do not reach this method, so
                // the info entry is written whether or not the delete succeeded.
                var msg = string.Empty;
                NLogger.LogBusiInfo("SqlService:DeleteCombCmd" + account + "清除数据", msg);
                return;
            }
            //删除单个组合
            DeleteDBCombCmd(account,e);
            var msgs = string.Empty;
            NLogger.LogBusiInfo("SqlService:DeleteCombCmd" + e.CombCmdId + "清除数据", msgs);
        }

        /// <summary>
        /// 数据库中删除组合下所有指令
        /// </summary>
        /// <param name="account">账户</param>
        public void DeleteDBCombCmd(string account)
        {

            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }

            var cmd = new SQLiteCommand(conn);
            try
            {
                // The ids are read before the delete, because once the rows are gone nothing is
                // left to tell which trade instructions belong to the account.
                cmd.CommandText = @"select combCmdId from combcmd where account = @account";
                cmd.Parameters.AddWithValue("account", account);
                var read = cmd.ExecuteReader();

                var listCombCmdId = new List<string>();
                while (read.Read())
                {
                    var combCmdId = read["combCmdId"] != null ? read["combCmdId"].ToString() : "";
                    listCombCmdId.Add(combCmdId);
                }
                read.Close();

                cmd.CommandText = @"delete from combcmd where account = @account";
                cmd.Parameters.AddWithValue("account", account);
                cmd.ExecuteNonQuery();

                // Each collected id then clears its trade instructions; any exception is logged
                // and swallowed, so the caller gets no signal.
                foreach (var i in listCombCmdId)
                {
                    TradeCmdService.GetInstance().DeleteDB(account, i);
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "SqlService:DeleteDBCombCmd");
            }
        }

        /// <summary>
        /// 数据库中删除组合下具体指令
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="e">组合指令</param>
        public void DeleteDBCombCmd(string account, CombineCmd e = null)
        {
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return;
            }
            // A missing account, command or CombCmdId makes this a no-op; DeleteCombCmd sends the
            // empty-id case to the account-wide overload instead.
            if (string.IsNullOrEmpty(account) || e == null || string.IsNullOrEmpty(e.CombCmdId))
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            try
            {
                // The row and its trade instructions are both matched by CombCmdId, so other
                // combcmd rows sharing the same combId stay.
                cmd.CommandText = @"delete from combcmd where account = @account and combCmdId = @combCmdId";
                cmd.Parameters.AddWithValue("account", account);
                cmd.Parameters.AddWithValue("combCmdId", e.CombCmdId);
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                TradeCmdService.GetInstance().DeleteDB(account, e.CombCmdId);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "SqlService:DeleteDBCombCmd");
            }
        }

        /// <summary>
        /// 修改组合指令的值
        /// </summary>
        /// <param name="account">账户</param>
        /// <param name="combcmd">组合指令</param>
        /// <returns></returns>
        public int UpDateCombCmd(string account, CombineCmd combcmd)
        {
            // -1 is returned for a null or empty account, a null command or no connection.
            var ret = -1;
            if (string.IsNullOrEmpty(account) || combcmd == null)
            {
                return ret;
            }
            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return ret;
            }
            // The lookup is limited to this account, so a combCmdId stored under another account
            // is left untouched.
            var cmd = new SQLiteCommand(conn) {CommandText = @"select id from combcmd where account = @account and combCmdId = @combCmdId"};

            //存在进行修改
            cmd.Parameters.AddWithValue("account", account);
            cmd.Parameters.AddWithValue("combCmdId", combcmd.CombCmdId);
            var read = cmd.ExecuteReader();
            // When the row exists, every listed column is overwritten from combcmd; otherwise
            // AddCombCmd inserts it together with its reported instructions.
            if (read.Read())
            {
                read.Close();

                cmd.CommandText = @"update combcmd set account = @account, productAccount = @productAccount, combId = @combId, changeFlag = @changeFlag,
                            productName =@productName, combName = @combName,openAmount = @openAmount, closeAmount = @closeAmount, status = @status,basis=@basis where account = @account and combCmdId = @combCmdId";
                cmd.Parameters.AddWithValue("account", account);
                cmd.Parameters.AddWithValue("productAccount", combcmd.ProductAccount);
                cmd.Parameters.AddWithValue("combId", combcmd.CombId);
                cmd.Parameters.AddWithValue("changeFlag", combcmd.ChangeFlag);
                cmd.Parameters.AddWithValue("productName", combcmd.ProductName);
                cmd.Parameters.AddWithValue("combName", combcmd.CombName);
                cmd.Parameters.AddWithValue("openAmount", combcmd.OpenAmount);
                cmd.Parameters.AddWithValue("closeAmount", combcmd.CloseAmount);
                cmd.Parameters.AddWithValue("status", combcmd.Status);
                cmd.Parameters.AddWithValue("basis", combcmd.Basis);
                cmd.Parameters.AddWithValue("combCmdId", combcmd.CombCmdId);

                // ret is the number of rows the update changed, but the loop below overwrites it
                // whenever TradeCmdList has entries.
                ret = cmd.ExecuteNonQuery();
            }
            else//不存在则添加
            {
                read.Close();
                ret = AddCombCmd(account, combcmd);
            }

            //修改下属指令
            for (int i = 0; i < combcmd.TradeCmdList.Count(); ++i)
            {
                ret = TradeCmdService.GetInstance().Update(account, combcmd.TradeCmdList[i]);
            }

            return ret;
        }

        /// <summary>
        /// 查询组合指令
        /// </summary>
        public List<CombineCmd> SelectCombCmd(string account)
        {
            var lstRet = new List<CombineCmd>();

            var senderId = Thread.CurrentThread.ManagedThreadId.ToString();
            var conn = SqlService.GetInstance().GetConnByThreadId(senderId);
            if (conn == null)
            {
                return lstRet;
            }
            // select * returns every column, and each one is read by name below.
            var cmd = new SQLiteCommand(conn) {CommandText = @"select * from combcmd where account = @account"};
            cmd.Parameters.AddWithValue("account", account);
            var read = cmd.ExecuteReader();
            while (read.Read())
            {
                // Numeric columns are parsed from their text form and fall back to 0 when the
                // value is null or does not parse; for example, a basis text that fails
                // double.TryParse gives 0.0.
                var basis = 0.0;
                var changeflag = 0u;
                var openAmount = 0;
                var closeAmount = 0;
                var combcmd = new CombineCmd
                {
                    Basis = read["basis"] != null && double.TryParse(read["basis"].ToString(), out basis) ? basis : 0,
                    ChangeFlag =
                        (uint)
                        (read["changeFlag"] != null && uint.TryParse(read["changeFlag"].ToString(), out changeflag)
                            ? changeflag
                            : 0),
                    CombCmdId = read["combCmdId"] != null ? read["combCmdId"].ToString() : "",
                    CombId = read["combId"] != null ? read["combId"].ToString() : "",
                    CombName = read["combName"] != null ? read["combName"].ToString() : "",
                    ProductAccount = read["productAccount"] != null ? read["productAccount"].ToString() : "",
                    ProductName = read["productName"] != null ? read["productName"].ToString() : "",
                    UserId = read["userId"] != null ? read["userId"].ToString() : "",
                    OpenAmount = read["openAmount"] != null && int.TryParse(read["openAmount"].ToString(), out openAmount)
                        ? openAmount
                        : 0,
                    CloseAmount =
                        read["closeAmount"] != null && int.TryParse(read["closeAmount"].ToString(), out closeAmount)
                            ? closeAmount
                            : 0,
                    Status = (CombStatus) (read["status"] != null ? (int) (CombStatus) read["status"] : 0)
                };

                lstRet.Add(combcmd);
            }
            read.Close();
            cmd.Dispose();

            // Rows from DataClearingService come first in the result, followed by the combcmd rows
            // read here, and the list returned is the one DataClearingService produced.
            var ret = DataClearingService.GetInstance().SelectDB(account);

            ret.AddRange(lstRet);
            lstRet = ret;


            var ins1 = _Service.GetAllTradeCmd(account).OrderBy(o => o.CmdId).ToList();

            // Each command from either source is registered with the data service under its CombId
            // and logged by CombCmdId.
            foreach (var combCmd in lstRet)
            {
                _Service.LoadeLoaclArbIns(combCmd.CombId, combCmd);
                var msgText = string.Empty;
                NLogger.LogSysInfo("CombinationCmdService SelectCombCmd" + combCmd.CombCmdId + "查询", msgText);
            }
            return lstRet;
        }
    }
}
