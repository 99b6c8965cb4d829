/*
 * Saves, reloads and deletes the end-of-day "clearing" snapshot of a combination command in
 * SQLite, as rows in the tables clearingcmd, clearingcomb, clearingcombholdvol and
 * clearingcombfund, all joined on the command id. DataClearing is the write path: it first removes
 * any earlier snapshot rows for the command, then inserts the header, each non-zero hold and the
 * fund row, and finally asks CombinationCmdService to delete the command from its own store.
 * SelectDB rebuilds CombineCmd objects from these tables, and Delete/DeleteDB remove a snapshot.
 * Every database call uses the connection SqlService keeps for the calling thread, so these
 * methods must run on a thread that has one.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Holds no per-call state; each method gets a fresh connection lookup and command, so the only
    /// shared state is the singleton reference below.
    /// </summary>
    public class DataClearingService
    {
        /// <summary>
        /// Created on the first GetInstance call and kept for the life of the process.
        /// </summary>
        private static DataClearingService _instance;

        /// <summary>
        /// Lazily builds the single instance: the first call creates it and every later call
        /// returns that same object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DataClearingService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new DataClearingService();
            }
            return _instance;
        }

        /// <summary>
        /// Returns at once for a null or empty account, so nothing is deleted, written or logged in
        /// that case. The cmd argument is dereferenced without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DataClearing(string account, CombineCmd cmd)
        {
            if (string.IsNullOrEmpty(account))
                return;

            // Must run before ClearCombHolad: it deletes the clearingcomb and clearingcombholdvol
            // rows for this command id, so the inserts that follow do not sit beside rows from an
            // earlier clearing of the same command.
            ClearingCombineCmd(account, cmd);
            // Writes the header, hold and fund rows of the snapshot. Each helper catches and logs
            // its own exceptions, so a failure in either does not stop the next step.
            ClearCombHolad(account, cmd);
            CombinationCmdService.GetCombinationCmdServiceInstance().DeleteDBCombCmd(account, cmd);
            // The log text is fixed and runs whenever the steps above return, including when a
            // helper logged an exception or found no connection.
            NLogger.LogBusiInfo("DataClearing success   " + cmd.CombCmdId + "  已删除", "");
        }

        /// <summary>
        /// Rewrites the clearingcmd entry for (a, command id) by deleting and reinserting it, which
        /// leaves one row for that pair, then clears the hold and header rows for the command id.
        /// The clearingcomb and clearingcombholdvol deletes match on cmdid alone, so they remove
        /// rows of that id for every user number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearingCombineCmd(string a, CombineCmd b)
        {
            // Connections are looked up by the managed thread id as a string; the same lookup
            // appears in every method below.
            string managedThreadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(managedThreadId);
            // With no connection for this thread the method quietly does nothing; the caller is
            // not told.
            if (connByThreadId == null)
                return;
            SQLiteCommand command = new SQLiteCommand(connByThreadId);
            try
            {
                // Parameters are bound by name, so the account and command id reach SQLite as
                // values and not as SQL text.
                command.CommandText = "delete from clearingcmd where usernumber = @usernumber and cmdid=@cmdid";
                command.Parameters.AddWithValue("usernumber", a);
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.ExecuteNonQuery();
                // Reinserting straight after the delete makes the pair appear exactly once,
                // whether it existed before or not.
                command.CommandText = "insert into clearingcmd(usernumber, cmdid) values(@usernumber,@cmdid)";
                command.Parameters.AddWithValue("usernumber", a);
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.ExecuteNonQuery();
                command.CommandText = "delete from clearingcombholdvol where cmdid=@cmdid";
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.ExecuteNonQuery();
                command.CommandText = "delete from clearingcomb where  cmdid=@cmdid";
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The exception is only logged; statements that already ran in this block are not
                // undone here and the caller sees a normal return.
                NLogger.LogSysError(ex, "ClearingCombCmd 异常");
            }
        }

        /// <summary>
        /// Inserts the command header into clearingcomb, then one clearingcombholdvol row per hold
        /// with a non-zero amount, then one clearingcombfund row built from b.Fund. All inserts
        /// share one SQLiteCommand, changing CommandText before each ExecuteNonQuery.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearCombHolad(string a, CombineCmd b)
        {
            string managedThreadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(managedThreadId);
            if (connByThreadId == null)
                return;
            SQLiteCommand command = new SQLiteCommand(connByThreadId);
            try
            {
                // The header row carries the account as usernumber; SelectDB later finds snapshots
                // only through this column.
                command.CommandText = "insert into clearingcomb(usernumber, cmdid,combid,combname,portaccount,portname,open_amount,close_amount, status,basis,changeflag) values(@usernumber,@cmdid,@combid,@combname,@portaccount,@portname,@open_amount,@close_amount,@status,@basis,@changeflag)";
                command.Parameters.AddWithValue("basis", b.Basis);
                command.Parameters.AddWithValue("changeflag", b.ChangeFlag);
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.Parameters.AddWithValue("combid", b.CombId);
                command.Parameters.AddWithValue("combname", b.CombName);
                command.Parameters.AddWithValue("portaccount", b.ProductAccount);
                command.Parameters.AddWithValue("portname", b.ProductName);
                command.Parameters.AddWithValue("usernumber", a);
                command.Parameters.AddWithValue("open_amount", b.OpenAmount);
                command.Parameters.AddWithValue("close_amount", b.CloseAmount);
                command.Parameters.AddWithValue("status", b.Status);
                command.ExecuteNonQuery();
                // Walks the hold dictionary's values; the dictionary keys are not stored, and
                // SelectDB rebuilds them from the entrust code and direction.
                foreach (CombHold combHold in b.HoldDict.Values)
                {
                    // Holds with an amount of zero are skipped, so a reload returns only holds
                    // that were non-zero when cleared. For example, a dictionary of three holds
                    // with amounts 5, 0 and -2 yields two rows.
                    if (combHold.hold.HoldAmount != 0)
                    {
                        command.CommandText = "insert into clearingcombholdvol(cmdid, entrustcode,hold_amount,average_price,entrust_bs,floatpl,holdincome,exchange_type) values(@cmdid, @entrustcode,@hold_amount,@average_price,@entrust_bs,@floatpl,@holdincome,@exchange_type)";
                        command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                        command.Parameters.AddWithValue("entrustcode", combHold.hold.EntrustCode);
                        command.Parameters.AddWithValue("hold_amount", combHold.hold.HoldAmount);
                        command.Parameters.AddWithValue("average_price", combHold.hold.AveragePrice);
                        // The direction char is stored as a one-character string; SelectDB reads
                        // it back with char.TryParse, which accepts exactly one character.
                        command.Parameters.AddWithValue("entrust_bs", combHold.hold.EntrustBs.ToString());
                        command.Parameters.AddWithValue("floatpl", combHold.hold.HoldIncomeFloat);
                        command.Parameters.AddWithValue("holdincome", combHold.hold.HoldIncome);
                        command.Parameters.AddWithValue("exchange_type", combHold.hold.ExchangeType);
                        command.ExecuteNonQuery();
                    }
                }
                // Written once per call, so each clearing adds one fund row for the command id;
                // SelectDB keeps the last one it reads.
                command.CommandText = "insert into clearingcombfund(cmdid, use_fund,frozen_fund,close_pl,float_pl,short_float_pl,long_float_pl,short_close_pl,long_close_pl,totle_pl,short_money,long_money,riskexposure,fare) values(@cmdid, @use_fund,@frozen_fund,@close_pl,@float_pl,@short_float_pl,@long_float_pl,@short_close_pl,@long_close_pl,@totle_pl,@short_money,@long_money,@riskexposure,@fare)";
                command.Parameters.AddWithValue("cmdid", b.CombCmdId);
                command.Parameters.AddWithValue("use_fund", b.Fund.UseFund);
                command.Parameters.AddWithValue("frozen_fund", b.Fund.FrozenFund);
                command.Parameters.AddWithValue("close_pl", b.Fund.ClosePL);
                command.Parameters.AddWithValue("float_pl", b.Fund.FloatPL);
                command.Parameters.AddWithValue("short_float_pl", b.Fund.ShortFloatPL);
                command.Parameters.AddWithValue("long_float_pl", b.Fund.LongFloatPL);
                command.Parameters.AddWithValue("short_close_pl", b.Fund.ShortClosePL);
                command.Parameters.AddWithValue("long_close_pl", b.Fund.LongClosePL);
                command.Parameters.AddWithValue("totle_pl", b.Fund.TotlePL);
                command.Parameters.AddWithValue("short_money", b.Fund.ShortMoney);
                command.Parameters.AddWithValue("long_money", b.Fund.LongMoney);
                command.Parameters.AddWithValue("riskexposure", b.Fund.RiskExposure);
                command.Parameters.AddWithValue("fare", b.Fund.Fare);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // As in ClearingCombineCmd, failures are logged and swallowed, so a partial
                // snapshot may remain when an insert fails midway.
                NLogger.LogSysError(ex, "ClearingCombFund 异常");
            }
        }

        /// <summary>
        /// Public entry that ignores the request when either the account or the command id is null
        /// or empty; DeleteDB itself has no such guard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(string account, string cmdid)
        {
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(cmdid))
                return;
            DeleteDB(account, cmdid);
        }

        /// <summary>
        /// Removes the clearingcmd row for (account, cmdid) and the clearingcomb and
        /// clearingcombholdvol rows for cmdid. Rows in clearingcombfund are not touched by this
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteDB(string account, string cmdid)
        {
            string managedThreadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(managedThreadId);
            if (connByThreadId == null)
                return;
            SQLiteCommand command = new SQLiteCommand(connByThreadId);
            try
            {
                // Only this delete is limited to the account; the two that follow match on cmdid
                // alone.
                command.CommandText = "delete from clearingcmd where usernumber = @usernumber and cmdid=@cmdid";
                command.Parameters.AddWithValue("usernumber", account);
                command.Parameters.AddWithValue("cmdid", cmdid);
                command.ExecuteNonQuery();
                command.CommandText = "delete from clearingcomb where  cmdid=@cmdid";
                command.Parameters.AddWithValue("cmdid", cmdid);
                command.ExecuteNonQuery();
                command.CommandText = "delete from clearingcombholdvol where cmdid=@cmdid";
                command.Parameters.AddWithValue("cmdid", cmdid);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers cannot tell a failed delete from
                // a successful one.
                NLogger.LogSysError(ex, "delete 数据库失败");
            }
        }

        /// <summary>
        /// Rebuilds every snapshot of an account: one CombineCmd per clearingcomb row, then for
        /// each command its holds and its fund. Returns an empty list when the thread has no
        /// connection or the account has no rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CombineCmd> SelectDB(string account)
        {
            List<CombineCmd> combineCmdList = new List<CombineCmd>();
            string managedThreadId = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection connByThreadId = SqlService.GetInstance().GetConnByThreadId(managedThreadId);
            if (connByThreadId == null)
                return combineCmdList;
            SQLiteCommand sqLiteCommand = new SQLiteCommand(connByThreadId);
            sqLiteCommand.CommandText = "select * from clearingcomb where usernumber = @usernumber";
            sqLiteCommand.Parameters.AddWithValue("usernumber", account);
            // The reader must be closed before the same command is reused for the hold and fund
            // queries below, which is why the header rows are first collected into a list.
            SQLiteDataReader sqLiteDataReader = sqLiteCommand.ExecuteReader();
            while (sqLiteDataReader.Read())
            {
                double doubleValue = 0.0;
                uint uintValue = 0;
                int intValue = 0;
                // The reader's indexer returns DBNull rather than null for SQL NULL, so the null
                // checks pass; DBNull.ToString() gives an empty string, TryParse then fails and
                // the numeric field falls back to 0, while text fields become empty strings.
                // Status is cast directly from the column value.
                CombineCmd combineCmd = new CombineCmd()
                {
                    Basis = sqLiteDataReader["basis"] != null && double.TryParse(sqLiteDataReader["basis"].ToString(), out doubleValue) ? doubleValue : 0.0,
                    ChangeFlag = (uint)(sqLiteDataReader["changeflag"] != null && uint.TryParse(sqLiteDataReader["changeflag"].ToString(), out uintValue) ? (int)uintValue : 0),
                    CombCmdId = sqLiteDataReader["cmdid"] != null ? sqLiteDataReader["cmdid"].ToString() : "",
                    CombId = sqLiteDataReader["combid"] != null ? sqLiteDataReader["combid"].ToString() : "",
                    CombName = sqLiteDataReader["combname"] != null ? sqLiteDataReader["combname"].ToString() : "",
                    ProductAccount = sqLiteDataReader["portaccount"] != null ? sqLiteDataReader["portaccount"].ToString() : "",
                    ProductName = sqLiteDataReader["portname"] != null ? sqLiteDataReader["portname"].ToString() : "",
                    UserId = sqLiteDataReader["usernumber"] != null ? sqLiteDataReader["usernumber"].ToString() : "",
                    OpenAmount = sqLiteDataReader["open_amount"] != null && int.TryParse(sqLiteDataReader["open_amount"].ToString(), out intValue) ? intValue : 0,
                    CloseAmount = sqLiteDataReader["close_amount"] != null && int.TryParse(sqLiteDataReader["close_amount"].ToString(), out intValue) ? intValue : 0,
                    Status = sqLiteDataReader["status"] != null ? (CombStatus)sqLiteDataReader["status"] : CombStatus.NONE
                };
                combineCmdList.Add(combineCmd);
            }
            // After this close the header list is complete and the command can run the per-command
            // queries.
            sqLiteDataReader.Close();
            foreach (CombineCmd combineCmd in combineCmdList)
            {
                // The command text and id parameter are set again for each command in the list
                // before executing.
                sqLiteCommand.CommandText = "select * from clearingcombholdvol where cmdid=@cmdid";
                sqLiteCommand.Parameters.AddWithValue("cmdid", combineCmd.CombCmdId);
                sqLiteDataReader = sqLiteCommand.ExecuteReader();
                            
                #region 组合对应确认持仓信息 
                // A new dictionary per command replaces whatever HoldDict the constructor gave, so
                // a command with no hold rows ends up with an empty dictionary rather than null.
                ConcurrentDictionary<string, CombHold> concurrentDictionary = new ConcurrentDictionary<string, CombHold>();
                combineCmd.HoldDict = concurrentDictionary;//组合/子产品对应的持仓字典 
                while (sqLiteDataReader.Read())
                {
                    CombHold combHold = new CombHold()
                    {
                        hold = new RspQryHold()
                    };

                    double doubleValue = 0;
                    char charValue = '1';
                    int intValue = 0;

                    var hold = combHold.hold;
                    hold.EntrustCode = sqLiteDataReader["entrustcode"] != null ? sqLiteDataReader["entrustcode"].ToString() : "";
                    hold.HoldAmount = sqLiteDataReader["hold_amount"] != null && int.TryParse(sqLiteDataReader["hold_amount"].ToString(), out intValue) ? intValue : 0;
                    hold.AveragePrice = sqLiteDataReader["average_price"] != null && double.TryParse(sqLiteDataReader["average_price"].ToString(), out doubleValue) ? doubleValue : 0.0;
                    hold.EntrustBs = sqLiteDataReader["entrust_bs"] != null && char.TryParse(sqLiteDataReader["entrust_bs"].ToString(), out charValue) ? charValue : '1';
                    hold.HoldIncomeFloat = sqLiteDataReader["floatpl"] != null && double.TryParse(sqLiteDataReader["floatpl"].ToString(), out doubleValue) ? doubleValue : 0.0;
                    hold.HoldIncome = sqLiteDataReader["holdincome"] != null && double.TryParse(sqLiteDataReader["holdincome"].ToString(), out doubleValue) ? doubleValue : 0.0;
                    hold.ExchangeType = sqLiteDataReader["exchange_type"] != null ? sqLiteDataReader["exchange_type"].ToString() : "";

                    // The key is the entrust code followed by the direction char; for example code
                    // "A1" with direction '1' gives the key "A11", so the same code held in two
                    // directions gets two entries.
                    string strKey = hold.EntrustCode + hold.EntrustBs;
                    // Each restored hold is tagged with its owning command id, which the saved
                    // rows do not repeat per hold.
                    combHold.CmdId = combineCmd.CombCmdId;

                    //一键下单持仓重复发送，去重
                    if (!concurrentDictionary.ContainsKey(strKey))
                    {
                        // Only the first row for a key is kept; later duplicates with the same
                        // code and direction are dropped.
                        concurrentDictionary.TryAdd(strKey, combHold);
                    }
                }
                sqLiteDataReader.Close();
                #endregion
                #region 组合对应资金

                // Fund rows are read with the same command object after the hold reader has been
                // closed.
                sqLiteCommand.CommandText = "select * from clearingcombfund where cmdid=@cmdid";
                sqLiteCommand.Parameters.AddWithValue("cmdid", combineCmd.CombCmdId);
                sqLiteDataReader = sqLiteCommand.ExecuteReader();

                // When several fund rows share the command id, each one overwrites Fund, so the
                // last row read wins; with no rows, Fund keeps whatever the CombineCmd constructor
                // set.
                while (sqLiteDataReader.Read())
                {
                    CombFund combFund = new CombFund();
                    double result = 0.0;
                    combFund.ClosePL = sqLiteDataReader["close_pl"] != null && double.TryParse(sqLiteDataReader["close_pl"].ToString(), out result) ? result : 0.0;
                    combFund.Fare = sqLiteDataReader["fare"] != null && double.TryParse(sqLiteDataReader["fare"].ToString(), out result) ? result : 0.0;
                    combFund.FloatPL = sqLiteDataReader["float_pl"] != null && double.TryParse(sqLiteDataReader["float_pl"].ToString(), out result) ? result : 0.0;
                    combFund.FrozenFund = sqLiteDataReader["frozen_fund"] != null && double.TryParse(sqLiteDataReader["frozen_fund"].ToString(), out result) ? result : 0.0;
                    combFund.LongClosePL = sqLiteDataReader["long_close_pl"] != null && double.TryParse(sqLiteDataReader["long_close_pl"].ToString(), out result) ? result : 0.0;
                    combFund.LongFloatPL = sqLiteDataReader["long_float_pl"] != null && double.TryParse(sqLiteDataReader["long_float_pl"].ToString(), out result) ? result : 0.0;
                    combFund.LongMoney = sqLiteDataReader["long_money"] != null && double.TryParse(sqLiteDataReader["long_money"].ToString(), out result) ? result : 0.0;
                    combFund.RiskExposure = sqLiteDataReader["riskexposure"] != null && double.TryParse(sqLiteDataReader["riskexposure"].ToString(), out result) ? result : 0.0;
                    combFund.ShortClosePL = sqLiteDataReader["short_close_pl"] != null && double.TryParse(sqLiteDataReader["short_close_pl"].ToString(), out result) ? result : 0.0;
                    combFund.ShortFloatPL = sqLiteDataReader["short_float_pl"] != null && double.TryParse(sqLiteDataReader["short_float_pl"].ToString(), out result) ? result : 0.0;
                    combFund.ShortMoney = sqLiteDataReader["short_money"] != null && double.TryParse(sqLiteDataReader["short_money"].ToString(), out result) ? result : 0.0;
                    combFund.UseFund = sqLiteDataReader["use_fund"] != null && double.TryParse(sqLiteDataReader["use_fund"].ToString(), out result) ? result : 0.0;
                    combFund.TotlePL = sqLiteDataReader["totle_pl"] != null && double.TryParse(sqLiteDataReader["totle_pl"].ToString(), out result) ? result : 0.0;
                    // Assigned inside the loop, so this line runs once per fund row found.
                    combineCmd.Fund = combFund;

                }
                sqLiteDataReader.Close();
                #endregion
            }
            // Released only after all per-command queries have finished, since the same command
            // object serves every query in this method.
            sqLiteCommand.Dispose();
            return combineCmdList;
        }
    }
}
