/*
 * Persists trading instructions to SQLite across three tables: instructions, entrustreqfields (the
 * entrust requests in each instruction's ReqList) and failentrusts (the entries in its FailDict).
 * Sub-instructions are stored as ordinary instruction rows whose userid column holds the parent's
 * CmdId, so one query shape serves both levels. Add and Update write an instruction, its child
 * rows and, recursively, its sub-instructions. The Delete methods remove rows through the same
 * userid link, and Select rebuilds the tree and hands each top-level instruction to the service
 * set by InitTradeCmd. Every database method fetches the connection registered for the calling
 * thread's managed id from SqlService, and returns early when there is none.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Data.SQLite;
using Prironor.Log;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>指令操作</summary>
    public class TradeCmdService
    {
        /// <summary>
        /// Lazily created shared instance returned by GetInstance.
        /// </summary>
        private static TradeCmdService instance;
        /// <summary>
        /// Receives the instructions rebuilt by Select. It stays null until InitTradeCmd is called,
        /// so InitTradeCmd must run before Select.
        /// </summary>
        private IProtfTradDataService protfTradDataService;


        /// <summary>获取实例</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TradeCmdService GetInstance()
        {
            // The instance is created on the first call and the same object is returned
            // afterwards.
            if (instance == null)
            {
                instance = new TradeCmdService();
            }
            return instance;
        }

        /// <summary>初始化组合指令</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitTradeCmd(IProtfTradDataService service)
        {
            // Only stores the reference; nothing is loaded here. Select is the only method in this
            // class that reads it.
            protfTradDataService = service;
        }

        /// <summary>持久化指令</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Add(string account, Instruction tradecmd)
        {
            // -1 is the failure code; on success the result comes from UpdateDB or AddDB, which
            // both return 0.
            int result = -1;
            if (String.IsNullOrEmpty(account) || tradecmd == null)
            {
                return result;
            }
            // The connection is looked up by the current managed thread id, so the caller's thread
            // must already have a connection registered in SqlService.
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return -1;
            }
            // An existing cmdid sends the instruction to UpdateDB; otherwise it is inserted as
            // new, so repeated calls with the same instruction act as an upsert.
            if (this.IsInstructionExist(account, tradecmd.CmdId))
            {
                result = this.UpdateDB(account, tradecmd);
            }
            else
            {
                // Only the insert path writes a log entry; the update path logs nothing here.
                result = this.AddDB(account, tradecmd);
                NLogger.LogSysInfo("将指令" + tradecmd.CmdId, "");
            }
            return result;
        }


        /// <summary>查看表中是否存在数据</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInstructionExist(string account, string id)
        {
            // Returns false, meaning "not found", for an empty account or id without touching the
            // database.
            bool flag = false;
            if (String.IsNullOrEmpty(account) || String.IsNullOrEmpty(id))
            {
                return flag;
            }
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return false;
            }
            // The query text matches on cmdid alone, so a row stored under any userid counts as
            // existing. The @userid value is bound but not referenced by the SQL.
            var cmd = new SQLiteCommand(conn) { CommandText = "select * from instructions where cmdid = @cmdid" };
            cmd.Parameters.AddWithValue("@userid", account);
            cmd.Parameters.AddWithValue("@cmdid", id);
            // Only whether a first row exists matters. The reader is closed before returning so
            // that the thread's connection can run the next command.
            var reader = cmd.ExecuteReader();
            if (reader.Read())
            {
                flag = true;
            }
            reader.Close();
            return flag;
        }

        /// <summary>插入新指令；此方法需要在调用前做指令为空校验</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int AddDB(string account, Instruction tradecmd)
        {
            // Does not check its arguments itself; Add and UpdateDB call it only after their own
            // null checks on the instruction.
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return -1;
            }
            // One command object is reused for every statement below. Each statement swaps
            // CommandText and then binds its values by name.
            var cmd = new SQLiteCommand(conn);
            try
            {
                // Main row first; its affected-row count in res decides the return value at the
                // end, after the child rows have been written.
                cmd.CommandText = "insert into instructions (arbaction,arbbasis,arbid,arbname,cmdid,combarbcmdid,percent,status,userid,batchnumber,additionalprice,instructiontype,orderamount,count,busbasis) "
                + " values (@arbaction,@arbbasis,@arbid,@arbname,@cmdid,@combarbcmdid,@percent,@status,@userid,@batchnumber,@additionalprice,@instructiontype,@orderamount,@count,@busbasis)";
                cmd.Parameters.AddWithValue("@arbaction", tradecmd.ArbAction);
                cmd.Parameters.AddWithValue("@arbbasis", tradecmd.ArbBasis);
                cmd.Parameters.AddWithValue("@arbid", tradecmd.ArbId);
                cmd.Parameters.AddWithValue("@arbname", tradecmd.ArbName);
                cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                cmd.Parameters.AddWithValue("@combarbcmdid", tradecmd.CombArbCmdId);
                cmd.Parameters.AddWithValue("@percent", tradecmd.Percent);
                cmd.Parameters.AddWithValue("@status", tradecmd.Status);
                cmd.Parameters.AddWithValue("@userid", account);
                cmd.Parameters.AddWithValue("@batchnumber", tradecmd.BatchNo);
                cmd.Parameters.AddWithValue("@additionalprice", tradecmd.AdditionalPrice);
                cmd.Parameters.AddWithValue("@instructiontype", tradecmd.InstructionType);
                cmd.Parameters.AddWithValue("@orderamount", tradecmd.OrderAmount);
                cmd.Parameters.AddWithValue("@count", tradecmd.Count);
                cmd.Parameters.AddWithValue("@busbasis", tradecmd.BusBasis);
                // res is normally 1 for a successful single-row insert. An exception here skips
                // all child inserts and lands in the catch.
                var res = cmd.ExecuteNonQuery();

                // One entrustreqfields row per item in ReqList, each tagged with the parent cmdid
                // so that SelectDB and the deletes can find them again.
                cmd.CommandText = "INSERT INTO entrustreqfields (batchnumber,branchno,cmdid,directno,entrustamount,entrustbs,entrustcode,entrustkp,entrustreference,entrustprop,exchangetype,hedge,opbranchno,opentrustway,operatorno,passwd,pwdsafelevel,rid,secureposition,entrustprice,entrustno)"
                + " values (@batchnumber,@branchno,@cmdid,@directno,@entrustamount,@entrustbs,@entrustcode,@entrustkp,@entrustreference,@entrustprop,@exchangetype,@hedge,@opbranchno,@opentrustway,@operatorno,@passwd,@pwdsafelevel,@rid,@secureposition,@entrustprice,@entrustno)";
                // An empty ReqList writes no rows here.
                foreach (var item in tradecmd.ReqList)
                {
                    cmd.Parameters.AddWithValue("@batchnumber", item.BatchNo);
                    cmd.Parameters.AddWithValue("@branchno", item.BranchNo);
                    cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                    cmd.Parameters.AddWithValue("@directno", item.DirectNo);
                    cmd.Parameters.AddWithValue("@entrustamount", item.EntrustAmount);
                    cmd.Parameters.AddWithValue("@entrustbs", item.EntrustBs.ToString());
                    cmd.Parameters.AddWithValue("@entrustcode", item.EntrustCode);
                    cmd.Parameters.AddWithValue("@entrustkp", item.EntrustKp.ToString());
                    cmd.Parameters.AddWithValue("@entrustreference", item.EntrustReference);
                    cmd.Parameters.AddWithValue("@entrustprop", item.EntrustProp);
                    cmd.Parameters.AddWithValue("@exchangetype", item.ExchangeType);
                    cmd.Parameters.AddWithValue("@hedge", item.Hedge.ToString());
                    cmd.Parameters.AddWithValue("@opbranchno", item.OpBranchNo);
                    cmd.Parameters.AddWithValue("@opentrustway", item.OpEntrustWay);
                    cmd.Parameters.AddWithValue("@operatorno", item.OperatorNo);
                    // The passwd column always receives an empty string, while the item's Password
                    // goes into pwdsafelevel. SelectDB reads Password back from pwdsafelevel, so
                    // both sides must change together.
                    cmd.Parameters.AddWithValue("@passwd", "");
                    cmd.Parameters.AddWithValue("@pwdsafelevel", item.Password);
                    cmd.Parameters.AddWithValue("@rid", item.RequestID);
                    cmd.Parameters.AddWithValue("@secureposition", item.FundAccount);
                    cmd.Parameters.AddWithValue("@entrustprice", item.EntrustPrice);
                    cmd.Parameters.AddWithValue("@fundaccount", item.FundAccount);
                    cmd.Parameters.AddWithValue("@entrustno", item.EntrustNo);
                    cmd.ExecuteNonQuery();
                }
                // One failentrusts row per value in FailDict; the dictionary keys are not stored.
                cmd.CommandText = "insert into failentrusts (batchnumber,cmdid,entrustcode,entrustno,errorinfo,errorno,entrustprice,rid,directno,entrustreference,entrustbs)" +
                    "values (@batchnumber, @cmdid, @entrustcode, @entrustno, @errorinfo, @errorno, @entrustprice, @rid, @directno, @entrustreference, @entrustbs)";
                // Iterates only over Values. SelectDB later rebuilds the keys from each row's
                // entrustreference.
                foreach (var fail in tradecmd.FailDict.Values)
                {
                    cmd.Parameters.AddWithValue("@batchnumber", fail.BatchNo);
                    cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                    cmd.Parameters.AddWithValue("@entrustcode", fail.EntrustCode);
                    cmd.Parameters.AddWithValue("@entrustno", fail.EntrustNo);
                    cmd.Parameters.AddWithValue("@errorinfo", fail.ErrorInfo);
                    cmd.Parameters.AddWithValue("@errorno", fail.ErrorNo);
                    cmd.Parameters.AddWithValue("@entrustprice", fail.EntrustPrice);
                    cmd.Parameters.AddWithValue("@rid", fail.RequestID);
                    cmd.Parameters.AddWithValue("@directno", fail.DirectNo);
                    cmd.Parameters.AddWithValue("@entrustreference", fail.EntrustReference);
                    cmd.Parameters.AddWithValue("@entrustbs", fail.EntrustBs.ToString());
                    cmd.ExecuteNonQuery();
                }
                // Each sub-instruction is converted to an Instruction and stored with the parent's
                // CmdId as its account. That is the userid link Select and DeleteCmdDB use to find
                // children. The recursive result is not checked, so a failed child insert does not
                // change this method's return value.
                foreach (var item in tradecmd.SubInsDict.Values)
                {
                    this.AddDB(tradecmd.CmdId, this.ToInstruction(item));
                }
                // Zero affected rows on the main insert gives -1 even though child rows may
                // already have been written; otherwise 0.
                if (res == 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception from any statement is logged and reported as -1. Statements that
                // already executed are not rolled back here.
                NLogger.LogSysError(ex, "持久化指令");
                return -1;
            }
        }

        /// <summary> 删除指令（主指令+子指令）</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(string account, string cmdid)
        {
            // Both values must be non-empty; otherwise the call is a silent no-op with no log
            // entry.
            if (String.IsNullOrEmpty(account) || String.IsNullOrEmpty(cmdid))
            {
                return;
            }
            // cmdid is passed to DeleteDB as the combarbcmdid to match. The rows removed are
            // therefore those whose combarbcmdid equals this value, not the row whose cmdid equals
            // it.
            this.DeleteDB(account, cmdid);
            NLogger.LogBusiInfo("删除指令" + cmdid, "");
        }

        /// <summary> 删除指令（主指令+子指令）</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteCmd(string account, string cmdid)
        {
            // Unlike Delete, this removes the instruction whose own cmdid matches, together with
            // its child rows.
            if (String.IsNullOrEmpty(account) || String.IsNullOrEmpty(cmdid))
            {
                return;
            }
            // Sub-instructions stored under userid = cmdid are removed first, through DeleteCmdDB,
            // before the parent's rows.
            this.DeleteCmdDB(cmdid);
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            try
            {
                // Child tables go first and the instruction row last, which mirrors the insert
                // order in AddDB.
                cmd.CommandText = "delete from entrustreqfields where cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@cmdid", cmdid);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "delete from failentrusts where cmdid = @cmdid";
                cmd.Parameters.AddWithValue("@cmdid", cmdid);
                cmd.ExecuteNonQuery();
                // The instruction row is matched on both account and cmdid, while the two child
                // tables above are matched on cmdid alone.
                cmd.CommandText = "delete from instructions where userid=@userid and cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@userid", account);
                cmd.Parameters.AddWithValue("@cmdid", cmdid);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "删除指令");
            }
        }

        /// <summary>
        /// Cascading delete for every instruction of an account that points to combCmd through
        /// combarbcmdid. It first collects their cmdids, then removes each one's request rows, fail
        /// rows and instruction row, and finally removes each one's sub-instructions through
        /// DeleteCmdDB. Exceptions are logged and swallowed, so callers get no failure signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteDB(string account, string combCmd)
        {
            if (String.IsNullOrEmpty(account) || String.IsNullOrEmpty(combCmd))
            {
                return;
            }
            // The ids are gathered into a list and the reader is closed before any delete runs,
            // because the same connection and command are reused for the deletes.
            var childs = new List<string>();
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            try
            {
                // Several instructions can share one combarbcmdid. For example, if two rows have
                // combarbcmdid "G", then calling this with "G" deletes both of them.
                cmd.CommandText = "select * from instructions where userid=@userid and combarbcmdid=@combarbcmdid";
                cmd.Parameters.AddWithValue("@userid", account);
                cmd.Parameters.AddWithValue("@combarbcmdid",combCmd);
                var reader = cmd.ExecuteReader();
                // A null cmdid cell becomes "" in the list. Its deletes then match rows with an
                // empty cmdid.
                while (reader.Read())
                {
                    var tempid = reader["cmdid"] != null ? reader["cmdid"].ToString() : "";
                    childs.Add(tempid);
                }
                reader.Close();
                // For each collected id: request rows, then fail rows, then the instruction row
                // itself.
                foreach (var item in childs)
                {
                    cmd.CommandText = "delete from entrustreqfields where cmdid=@cmdid";
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from failentrusts where cmdid = @cmdid";
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from instructions where userid=@userid and cmdid=@cmdid";
                    cmd.Parameters.AddWithValue("@userid", account);
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                }
                // Second pass removes the sub-instructions, which are stored with userid equal to
                // each deleted parent's cmdid.
                foreach (var item in childs)
                {
                    this.DeleteCmdDB(item);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "级联删除指令");
            }
        }

        /// <summary> 删除指令（主指令+子指令）</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteCmdDB(string cmdid)
        {
            // Despite taking a cmdid, this matches instruction rows on userid, which is where
            // AddDB puts the parent's CmdId for sub-instructions. Only one level below cmdid is
            // removed.
            if (String.IsNullOrEmpty(cmdid))
            {
                return;
            }
            var childs = new List<string>();
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return;
            }
            var cmd = new SQLiteCommand(conn);
            try
            {
                // Every row stored under this parent id is collected, whatever its
                // instructiontype.
                cmd.CommandText = "select * from instructions where userid=@userid";
                cmd.Parameters.AddWithValue("@userid", cmdid);
                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var tempid = reader["cmdid"] != null ? reader["cmdid"].ToString() : "";
                    childs.Add(tempid);
                }
                reader.Close();
                // Same three-table order as the other deletes, with the parent id standing in as
                // the userid.
                foreach (var item in childs)
                {
                    cmd.CommandText = "delete from entrustreqfields where cmdid=@cmdid";
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from failentrusts where cmdid = @cmdid";
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "delete from instructions where userid=@userid and cmdid=@cmdid";
                    cmd.Parameters.AddWithValue("@userid", cmdid);
                    cmd.Parameters.AddWithValue("@cmdid", item);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "删除指令");
            }
        }

        /// <summary> 删除指令（主指令+子指令）</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Delete(string account)
        {
            // An empty account is ignored; otherwise the whole cascade in DeleteDB(account) runs.
            if (String.IsNullOrEmpty(account))
            {
                return;
            }
            this.DeleteDB(account);
        }


        /// <summary> 删除指令（主指令+子指令）</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteDB(string account)
        {
            // Removes all top-level instructions of an account by grouping them by combarbcmdid
            // and running the two-argument DeleteDB once per group.
            if (String.IsNullOrEmpty(account))
            {
                return;
            }
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return;
            }
            // Only rows with instructiontype 0 are read, the same filter SelectDB uses for
            // loading. This part is not inside a try, so a database exception here reaches the
            // caller.
            var cmd = new SQLiteCommand(conn) { CommandText = "select * from instructions where userid=@userid and instructiontype = 0" };
            cmd.Parameters.AddWithValue("@userid", account);
            var reader = cmd.ExecuteReader();
            var masters = new List<string>();
            while (reader.Read())
            {
                // The group id (combarbcmdid) is collected, not the row's own cmdid. Two rows with
                // the same combarbcmdid add it twice; the second call then finds nothing left to
                // delete.
                var tempid = reader["combarbcmdid"] != null ? reader["combarbcmdid"].ToString() : "";
                masters.Add(tempid);
            }
            reader.Close();
            // An empty group id is dropped by DeleteDB's guard, so such rows stay in place.
            foreach (var item in masters)
            {
                this.DeleteDB(account, item);
            }
        }


        /// <summary>修改指令状态</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Update(string account, Instruction tradecmd)
        {
            // Same -1 convention as Add; a null instruction or empty account never reaches the
            // database.
            int result = -1;
            if (String.IsNullOrEmpty(account) || tradecmd == null)
            {
                return result;
            }
            // The log line is written whatever UpdateDB returned.
            result = this.UpdateDB(account, tradecmd);
            NLogger.LogBusiInfo("修改指令" + tradecmd.CmdId, "");
            return result;
        }


        /// <summary>修改指令状态</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int UpdateDB(string account, Instruction tradecmd)
        {
            try
            {
                // Instructions in HISTORY status are never written; the call reports success (0)
                // without touching the database.
                if (tradecmd.Status == InsStatus.HISTORY)
                {
                    return 0;
                }
                // The remaining guards return -1, the same failure code AddDB uses.
                if (String.IsNullOrEmpty(account) || tradecmd == null)
                {
                    return -1;
                }
                var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
                var conn = SqlService.GetInstance().GetConnByThreadId(threadid);
                if (conn == null)
                {
                    return -1;
                }
                var cmd = new SQLiteCommand(conn);
                // This lookup matches on both account and cmdid, unlike IsInstructionExist, which
                // matches on cmdid only.
                cmd.CommandText = "select * from instructions where userid=@userid and cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@userid", account);
                cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                var reader = cmd.ExecuteReader();
                // A missing row turns the update into an insert. The reader is closed first so
                // that AddDB can use the same thread connection.
                if (!reader.Read())
                {
                    reader.Close();
                    return this.AddDB(account, tradecmd);
                }
                reader.Close();
                // Rewrites every stored column of the main row. Values bound after this point are
                // matched to the SQL by parameter name.
                cmd.CommandText = "update instructions set arbaction=@arbaction,arbbasis=@arbbasis,arbid=@arbid,arbname=@arbname,batchnumber=@batchnumber,combarbcmdid=@combarbcmdid,percent=@percent,status=@status,userid=@userid,"
                    + "additionalprice=@additionalprice,instructiontype=@instructiontype,orderamount=@orderamount,count=@count, busbasis=@busbasis where userid=@userid and cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@arbaction", tradecmd.ArbAction);
                cmd.Parameters.AddWithValue("@arbbasis", tradecmd.ArbBasis);
                cmd.Parameters.AddWithValue("@arbid", tradecmd.ArbId);
                cmd.Parameters.AddWithValue("@arbname", tradecmd.ArbName);
                cmd.Parameters.AddWithValue("@batchnumber", tradecmd.BatchNo);
                cmd.Parameters.AddWithValue("@combarbcmdid", tradecmd.CombArbCmdId);
                cmd.Parameters.AddWithValue("@percent", tradecmd.Percent);
                cmd.Parameters.AddWithValue("@status", tradecmd.Status);
                cmd.Parameters.AddWithValue("@userid", tradecmd.UserId);
                cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                cmd.Parameters.AddWithValue("@additionalprice", tradecmd.AdditionalPrice);
                cmd.Parameters.AddWithValue("@instructiontype", tradecmd.InstructionType);
                cmd.Parameters.AddWithValue("@orderamount", tradecmd.OrderAmount);
                cmd.Parameters.AddWithValue("@count", tradecmd.Count);
                cmd.Parameters.AddWithValue("@busbasis", tradecmd.BusBasis);
                cmd.ExecuteNonQuery();

                // The next three steps bring the stored request rows in line with ReqList, matched
                // by entrustreference. For example, stored {A,B} and in-memory {B,C} gives: delete
                // A, insert C, then update B and C.
                cmd.CommandText = "select * from entrustreqfields where cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                reader = cmd.ExecuteReader();
                var dbreqs = new List<ReqEntrustField>();
                var mem_reqs = new List<ReqEntrustField>();
                while (reader.Read())
                {
                    // mem_reqs ends up holding every stored reference; only the entrustreference
                    // column is read.
                    var temp = new ReqEntrustField() { EntrustReference = (reader["entrustreference"] != null ? reader["entrustreference"].ToString() : "") };
                    mem_reqs.Add(temp);
                    // dbreqs holds the stored references that no longer appear in ReqList, and
                    // they are deleted below.
                    if (tradecmd.ReqList.Where(r => r.EntrustReference == temp.EntrustReference).Count() == 0)
                    {
                        dbreqs.Add(temp);
                    }
                }
                reader.Close();
                // Deletes are keyed by cmdid and entrustreference, so two stored rows with the
                // same reference are removed together.
                cmd.CommandText = "delete from entrustreqfields where cmdid=@cmdid and entrustreference=@entrustreference";
                foreach (var item in dbreqs)
                {
                    cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                    cmd.Parameters.AddWithValue("@entrustreference", item.EntrustReference);
                    cmd.ExecuteNonQuery();
                }

                cmd.CommandText = "insert into entrustreqfields (batchnumber,branchno,cmdid,directno,entrustamount,entrustbs,entrustcode,entrustkp,entrustreference,entrustprop,exchangetype,hedge,opbranchno,opentrustway,operatorno,passwd,pwdsafelevel,rid,secureposition,entrustprice,entrustno)"
                + " values (@batchnumber,@branchno,@cmdid,@directno,@entrustamount,@entrustbs,@entrustcode,@entrustkp,@entrustreference,@entrustprop,@exchangetype,@hedge,@opbranchno,@opentrustway,@operatorno,@passwd,@pwdsafelevel,@rid,@secureposition,@entrustprice,@entrustno)";
                // Inserts only the items whose reference was not already stored. New items are
                // therefore written once here and then updated again by the next loop.
                foreach (var req in tradecmd.ReqList)
                {
                    // A reference that occurs twice in ReqList and is not stored yet is inserted
                    // twice.
                    if (mem_reqs.Where(r => r.EntrustReference == req.EntrustReference).Count() == 0)
                    {
                        cmd.Parameters.AddWithValue("@batchnumber", req.BatchNo);
                        cmd.Parameters.AddWithValue("@branchno", req.BranchNo);
                        cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                        cmd.Parameters.AddWithValue("@directno", req.DirectNo);
                        cmd.Parameters.AddWithValue("@entrustamount", req.EntrustAmount);
                        cmd.Parameters.AddWithValue("@entrustbs", req.EntrustBs.ToString());
                        cmd.Parameters.AddWithValue("@entrustcode", req.EntrustCode);
                        cmd.Parameters.AddWithValue("@entrustkp", req.EntrustKp.ToString());
                        cmd.Parameters.AddWithValue("@entrustreference", req.EntrustReference);
                        cmd.Parameters.AddWithValue("@entrustprop", req.EntrustProp);
                        cmd.Parameters.AddWithValue("@exchangetype", req.ExchangeType);
                        cmd.Parameters.AddWithValue("@hedge", req.Hedge.ToString());
                        cmd.Parameters.AddWithValue("@opbranchno", req.OpBranchNo);
                        cmd.Parameters.AddWithValue("@opentrustway", req.OpEntrustWay);
                        cmd.Parameters.AddWithValue("@operatorno", req.OperatorNo);
                        cmd.Parameters.AddWithValue("@passwd", "");
                        cmd.Parameters.AddWithValue("@pwdsafelevel", req.Password);
                        cmd.Parameters.AddWithValue("@rid", req.RequestID);
                        cmd.Parameters.AddWithValue("@secureposition", req.FundAccount);
                        cmd.Parameters.AddWithValue("@entrustprice", req.EntrustPrice);
                        cmd.Parameters.AddWithValue("@fundaccount", req.FundAccount);
                        cmd.Parameters.AddWithValue("@entrustno", req.EntrustNo);
                        cmd.ExecuteNonQuery();
                    }
                }

                // Updates every in-memory item by cmdid and reference, including items just
                // inserted, so stored rows end up matching ReqList.
                cmd.CommandText = "update entrustreqfields set batchnumber=@batchnumber,branchno=@branchno,directno=@directno,entrustamount=@entrustamount,entrustbs=@entrustbs,entrustcode=@entrustcode,entrustkp=@entrustkp,"
                    + "entrustprop=@entrustprop,exchangetype=@exchangetype,hedge=@hedge,opbranchno=@opbranchno,opentrustway=@opentrustway,operatorno=@operatorno,passwd=@passwd,pwdsafelevel=@pwdsafelevel,rid=@rid,"
                    + "secureposition=@secureposition, entrustprice=@entrustprice,fundaccount=@fundaccount,entrustno=@entrustno where cmdid =  @cmdid and entrustreference = @entrustreference";
                // An empty ReqList updates nothing, and the earlier step has already deleted every
                // stored request row for this cmdid.
                foreach (var item in tradecmd.ReqList)
                {
                    cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                    cmd.Parameters.AddWithValue("@entrustbs", item.EntrustBs.ToString());
                    cmd.Parameters.AddWithValue("@entrustcode", item.EntrustCode);
                    cmd.Parameters.AddWithValue("@batchnumber", item.BatchNo);
                    cmd.Parameters.AddWithValue("@branchno", item.BranchNo);
                    cmd.Parameters.AddWithValue("@directno", item.DirectNo);
                    cmd.Parameters.AddWithValue("@entrustamount", item.EntrustAmount);
                    cmd.Parameters.AddWithValue("@entrustkp", item.EntrustKp.ToString());
                    cmd.Parameters.AddWithValue("@entrustreference", item.EntrustReference);
                    cmd.Parameters.AddWithValue("@entrustprop", item.EntrustProp);
                    cmd.Parameters.AddWithValue("@exchangetype", item.ExchangeType);
                    cmd.Parameters.AddWithValue("@hedge", item.Hedge.ToString());
                    cmd.Parameters.AddWithValue("@opbranchno", item.OpBranchNo);
                    cmd.Parameters.AddWithValue("@opentrustway", item.OpEntrustWay);
                    cmd.Parameters.AddWithValue("@operatorno", item.OperatorNo);
                    cmd.Parameters.AddWithValue("@passwd", "");
                    cmd.Parameters.AddWithValue("@pwdsafelevel", item.Password);
                    cmd.Parameters.AddWithValue("@rid", item.RequestID);
                    cmd.Parameters.AddWithValue("@secureposition", item.FundAccount);
                    cmd.Parameters.AddWithValue("@entrustprice", item.EntrustPrice);
                    cmd.Parameters.AddWithValue("@fundaccount", item.FundAccount);
                    cmd.Parameters.AddWithValue("@entrustno", item.EntrustNo);
                    cmd.ExecuteNonQuery();
                }
                // The same three-way sync is applied to failentrusts against FailDict.Values.
                // Stored {X,Y} and in-memory {Y,Z} gives: delete X, insert Z, update Y.
                cmd.CommandText = "select * from failentrusts where cmdid=@cmdid";
                cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                reader = cmd.ExecuteReader();
                var dbfaildict = new List<RspEntrust>();
                var mem_faildict = new List<RspEntrust>();
                while (reader.Read())
                {
                    // Here dbfaildict collects every stored reference.
                    var entrust = new RspEntrust() { EntrustReference = (reader["entrustreference"] != null ? reader["entrustreference"].ToString() : "") };
                    dbfaildict.Add(entrust);
                    // mem_faildict holds the stored references that are missing from FailDict, and
                    // these rows are deleted below.
                    if (tradecmd.FailDict.Values.Where(r => r.EntrustReference == entrust.EntrustReference).Count() == 0)
                    {
                        mem_faildict.Add(entrust);
                    }
                }
                reader.Close();
                // Removes fail rows that are no longer present in memory.
                cmd.CommandText = "delete from failentrusts where cmdid=@cmdid and entrustreference=@entrustreference";
                foreach (var item in mem_faildict)
                {
                    cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                    cmd.Parameters.AddWithValue("@entrustreference", item.EntrustReference);
                    cmd.ExecuteNonQuery();
                }

                // Inserts only the fail entries with no stored row. Unlike the request sync, these
                // are not updated again afterwards.
                cmd.CommandText = "insert into failentrusts (batchnumber,cmdid,entrustcode,entrustno,errorinfo,errorno,entrustprice,rid,directno,entrustreference,entrustbs)" +
                    "values (@batchnumber, @cmdid, @entrustcode, @entrustno, @errorinfo, @errorno, @entrustprice, @rid, @directno, @entrustreference, @entrustbs)";
                foreach (var s in tradecmd.FailDict.Values)
                {
                    if (dbfaildict.Where(r => r.EntrustReference == s.EntrustReference).Count() == 0)
                    {
                        cmd.Parameters.AddWithValue("@batchnumber", s.BatchNo);
                        cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                        cmd.Parameters.AddWithValue("@entrustcode", s.EntrustCode);
                        cmd.Parameters.AddWithValue("@entrustno", s.EntrustNo);
                        cmd.Parameters.AddWithValue("@errorinfo", s.ErrorInfo);
                        cmd.Parameters.AddWithValue("@errorno", s.ErrorNo);
                        cmd.Parameters.AddWithValue("@entrustprice", s.EntrustPrice);
                        cmd.Parameters.AddWithValue("@rid", s.RequestID);
                        cmd.Parameters.AddWithValue("@directno", s.DirectNo);
                        cmd.Parameters.AddWithValue("@entrustreference", s.EntrustReference);
                        cmd.Parameters.AddWithValue("@entrustbs", s.EntrustBs.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }

                // The update targets only entries that were already stored before this call, which
                // is the complement of the insert condition above.
                cmd.CommandText = "update failentrusts set batchnumber=@batchnumber,entrustcode=@entrustcode,entrustno=@entrustno,"
                + "errorinfo=@errorinfo, errorno=@errorno, entrustprice=@entrustprice, rid=@rid,directno=@directno,entrustbs=@entrustbs where cmdid=@cmdid and entrustreference=@entrustreference";
                foreach (var s in tradecmd.FailDict.Values)
                {
                    if (dbfaildict.Where(r => r.EntrustReference == s.EntrustReference).Count() != 0)
                    {
                        cmd.Parameters.AddWithValue("@batchnumber", s.BatchNo);
                        cmd.Parameters.AddWithValue("@cmdid", tradecmd.CmdId);
                        cmd.Parameters.AddWithValue("@entrustcode", s.EntrustCode);
                        cmd.Parameters.AddWithValue("@entrustno", s.EntrustNo);
                        cmd.Parameters.AddWithValue("@errorinfo", s.ErrorInfo);
                        cmd.Parameters.AddWithValue("@errorno", s.ErrorNo);
                        cmd.Parameters.AddWithValue("@entrustprice", s.EntrustPrice);
                        cmd.Parameters.AddWithValue("@rid", s.RequestID);
                        cmd.Parameters.AddWithValue("@directno", s.DirectNo);
                        cmd.Parameters.AddWithValue("@entrustreference", s.EntrustReference);
                        cmd.Parameters.AddWithValue("@entrustbs", s.EntrustBs.ToString());
                        cmd.ExecuteNonQuery();
                    }
                }
                // Sub-instructions are synced recursively under the parent's CmdId as account.
                // Each one gets its own HISTORY check and may be inserted if it is new. Recursive
                // results are ignored.
                foreach (var item in tradecmd.SubInsDict.Values)
                {
                    this.UpdateDB(tradecmd.CmdId, this.ToInstruction(item));
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and returns -1. Statements already executed stay
                // applied.
                NLogger.LogSysError(ex, "修改指令");
                return -1;
            }
            return 0;
        }

        /// <summary>查询指令</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Instruction> SelectDB(string account)
        {
            // An empty list is returned for a missing connection or an empty account, so callers
            // cannot tell "nothing stored" from "could not query".
            var tradecmds = new List<Instruction>();
            var threadid = Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);
            if (conn == null)
            {
                return tradecmds;
            }
            // The account may be a user id or a parent instruction's CmdId; Select uses both to
            // load two levels.
            if (String.IsNullOrEmpty(account))
            {
                return tradecmds;
            }
            var cmd = new SQLiteCommand(conn);
            //单条指令
            cmd.CommandText = "select * from instructions where userid= @userid and instructiontype = 0";
            // Only rows with instructiontype 0 are loaded, at both levels, because Select reuses
            // this query for sub-instructions.
            cmd.Parameters.AddWithValue("@userid", account);
            var reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // arbaction and doublevalue are just scratch out-variables for the TryParse calls
                // in the initializer, reused for several fields.
                var arbaction = 0;
                var doublevalue = 0d;
                // Numeric columns are read as text and parsed, with 0 as the fallback. For
                // example, a stored percent "0.5" gives 0.5, while an unparsable value gives 0.
                // Enum columns are cast directly from the cell value.
                var temp = new Instruction()
                {
                    ArbAction = (reader["arbaction"] != null ? (CombAction)reader["arbaction"] : (CombAction)0),
                    ArbBasis = reader["arbbasis"] != null && Double.TryParse(reader["arbbasis"].ToString(), out doublevalue) ? doublevalue : 0,
                    ArbId = reader["arbid"] != null ? reader["arbid"].ToString() : "",
                    ArbName = reader["arbname"] != null ? reader["arbname"].ToString() : "",
                    CmdId = reader["cmdid"] != null ? reader["cmdid"].ToString() : "",
                    CombArbCmdId = reader["combarbcmdid"] != null ? reader["combarbcmdid"].ToString() : "",
                    Percent = reader["percent"] != null && Double.TryParse(reader["percent"].ToString(), out doublevalue) ? doublevalue : 0,
                    Status = reader["status"] != null ? (InsStatus)reader["status"] : (InsStatus)0,
                    UserId = reader["userid"] != null ? reader["userid"].ToString() : "",
                    BatchNo = reader["batchnumber"] != null && Int32.TryParse(reader["batchnumber"].ToString(), out arbaction) ? arbaction : 0,
                    AdditionalPrice = reader["additionalprice"] != null ? (PriceType)reader["additionalprice"] : (PriceType)0,
                    InstructionType = reader["instructiontype"] != null ? (InsType)reader["instructiontype"] : (InsType)0,
                    OrderAmount = reader["orderamount"] != null && Int32.TryParse(reader["orderamount"].ToString(), out arbaction) ? arbaction : 0,
                    Count = reader["count"] != null && Int32.TryParse(reader["count"].ToString(), out arbaction) ? arbaction : 0,
                    BusBasis = reader["busbasis"] != null && Double.TryParse(reader["busbasis"].ToString(), out doublevalue) ? doublevalue : 0,
                };
                tradecmds.Add(temp);
            }
            reader.Close();
            // A second pass attaches request rows to each loaded instruction. The instruction
            // reader has been closed by now, so the connection is free.
            cmd.CommandText = "select * from entrustreqfields where cmdid=@cmdid";
            foreach (var item in tradecmds)
            {
                // Each instruction runs its own query, so loading N instructions costs N extra
                // queries for requests and N more for fail entries.
                cmd.Parameters.AddWithValue("@cmdid", item.CmdId);
                reader = cmd.ExecuteReader();
                var reqs = new List<ReqEntrustField>();
                while (reader.Read())
                {
                    var intvalue = 0;
                    var doublevalue = 0D;
                    var charvalue = ' ';
                    // Mirrors the AddDB column mapping: FundAccount comes from secureposition and
                    // Password from pwdsafelevel. Char fields fall back to a space when the stored
                    // text is not exactly one character.
                    var req = new ReqEntrustField()
                    {
                        BatchNo = reader["batchnumber"] != null && Int32.TryParse(reader["batchnumber"].ToString(), out intvalue) ? intvalue : 0,
                        BranchNo = reader["branchno"] != null && Int32.TryParse(reader["branchno"].ToString(), out intvalue) ? intvalue : 0,
                        DirectNo = reader["directno"] != null && Int32.TryParse(reader["directno"].ToString(), out intvalue) ? intvalue : 0,
                        EntrustBs = reader["entrustbs"] != null && Char.TryParse(reader["entrustbs"].ToString(), out charvalue) ? charvalue : ' ',
                        EntrustAmount = reader["entrustamount"] != null && Int32.TryParse(reader["entrustamount"].ToString(), out intvalue) ? intvalue : 0,
                        EntrustCode = reader["entrustcode"] != null ? reader["entrustcode"].ToString() : "",
                        EntrustKp = reader["entrustkp"] != null && Char.TryParse(reader["entrustkp"].ToString(), out charvalue) ? charvalue : ' ',
                        EntrustPrice = reader["entrustprice"] != null && Double.TryParse(reader["entrustprice"].ToString(), out doublevalue) ? doublevalue : 0,
                        EntrustProp = reader["entrustprop"] != null ? reader["entrustprop"].ToString() : "",
                        ExchangeType = reader["exchangetype"] != null ? reader["exchangetype"].ToString() : "",
                        EntrustReference = reader["entrustreference"] != null ? reader["entrustreference"].ToString() : "",
                        Hedge = reader["hedge"] != null && Char.TryParse(reader["hedge"].ToString(), out charvalue) ? charvalue : ' ',
                        OpBranchNo = reader["opbranchno"] != null && Int32.TryParse(reader["opbranchno"].ToString(), out intvalue) ? intvalue : 0,
                        OpEntrustWay = reader["opentrustway"] != null && Char.TryParse(reader["opentrustway"].ToString(), out charvalue) ? charvalue : ' ',
                        OperatorNo = reader["operatorno"] != null ? reader["operatorno"].ToString() : "",
                        Password = reader["pwdsafelevel"] != null ? reader["pwdsafelevel"].ToString() : "",
                        RequestID = reader["rid"] != null && Int32.TryParse(reader["rid"].ToString(), out intvalue) ? intvalue : 0,
                        FundAccount = reader["secureposition"] != null ? reader["secureposition"].ToString() : "",
                        EntrustNo = reader["entrustno"] != null && Int32.TryParse(reader["entrustno"].ToString(), out intvalue) ? intvalue : 0,
                    };
                    reqs.Add(req);
                }
                // ReqList is replaced, not merged, with a new list; an instruction with no stored
                // requests gets an empty list.
                item.ReqList = reqs;
                reader.Close();
            }
            // Third pass rebuilds each FailDict keyed by entrustreference.
            cmd.CommandText = "select * from failentrusts where cmdid=@cmdid";
            foreach (var item in tradecmds)
            {
                cmd.Parameters.AddWithValue("@cmdid", item.CmdId);
                reader = cmd.ExecuteReader();
                var faildict = new ConcurrentDictionary<string, RspEntrust>();
                while (reader.Read())
                {
                    // When several stored rows share a reference, only the first one read is kept.
                    if (!faildict.ContainsKey(reader["entrustreference"] != null ? reader["entrustreference"].ToString() : ""))
                    {
                        var intvalue = 0;
                        var doublevalue = 0D;
                        var charvalue = ' ';
                        var entrust = new RspEntrust()
                        {
                            BatchNo = reader["batchnumber"] != null && Int32.TryParse(reader["batchnumber"].ToString(), out intvalue) ? intvalue : 0,
                            EntrustCode = reader["entrustcode"] != null ? reader["entrustcode"].ToString() : "",
                            EntrustNo = reader["entrustno"] != null && Int32.TryParse(reader["entrustno"].ToString(), out intvalue) ? intvalue : 0,
                            ErrorInfo = reader["errorinfo"] != null ? reader["errorinfo"].ToString() : "",
                            ErrorNo = reader["errorno"] != null && Int32.TryParse(reader["errorno"].ToString(), out intvalue) ? intvalue : 0,
                            DirectNo = reader["directno"] != null && Int32.TryParse(reader["directno"].ToString(), out intvalue) ? intvalue : 0,
                            EntrustReference = reader["entrustreference"] != null ? reader["entrustreference"].ToString() : "",
                            RequestID = reader["rid"] != null && Int32.TryParse(reader["rid"].ToString(), out intvalue) ? intvalue : 0,
                            FundAccount = reader["secureposition"] != null ? reader["secureposition"].ToString() : "",
                            EntrustPrice = reader["entrustprice"] != null && Double.TryParse(reader["entrustprice"].ToString(), out doublevalue) ? doublevalue : 0,
                            EntrustBs = reader["entrustbs"] != null && Char.TryParse(reader["entrustbs"].ToString(), out charvalue) ? charvalue : ' '
                        };
                        // The dictionary key is the same reference value that UpdateDB uses to
                        // match rows.
                        faildict.TryAdd(entrust.EntrustReference, entrust);
                    }
                }
                item.FailDict = faildict;
                reader.Close();
            }
            return tradecmds;
        }

        /// <summary>查询指令</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Instruction> Select(string account)
        {
            // First level: the account's own instructions, each already carrying its requests and
            // fail entries.
            var tradecmds = this.SelectDB(account);

            foreach (var tradecmd in tradecmds)
            {
                // Second level: rows stored with userid equal to this instruction's CmdId, which
                // is how AddDB saves sub-instructions. Deeper levels are not loaded here.
                var subs = SelectDB(tradecmd.CmdId);
                foreach (var sub in subs)
                {
                    // TryAdd keeps the first sub-instruction for a given CmdId and skips later
                    // ones. ToSubInstruction passes the parent into the SubInstruction
                    // constructor.
                    tradecmd.SubInsDict.TryAdd(sub.CmdId, this.ToSubInstruction(tradecmd, sub));//子指令的父指令赋值
                }
            }
            // Every loaded top-level instruction is handed to the service set by InitTradeCmd. If
            // InitTradeCmd was never called and any instructions are found, this call fails.
            foreach (var item in tradecmds)
            {
                this.protfTradDataService.SetTradeCmd(account, item);
            }
            return tradecmds;
        }

        /// <summary>子指令装换为主指令赋值属性</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Instruction ToInstruction(SubInstruction item)
        {
            // Only the listed properties are copied. ArbAction, ArbBasis, ArbName, CombArbCmdId,
            // Status, Count and BusBasis are not set here, so AddDB and UpdateDB write whatever
            // Instruction holds for them by default. ReqList, FailDict and OrderDict are the same
            // objects the sub-instruction holds.
            return new Instruction
            {
                ArbId = item.ArbId,
                BatchNo = item.BatchNo,
                CmdId = item.CmdId,
                FailAmount = item.FailAmount,
                FailDict = item.FailDict,
                InstructionType = item.InstructionType,
                OrderAmount = item.OrderAmount,
                Percent = item.Percent,
                AdditionalPrice = item.AdditionalPrice,
                ReqList = item.ReqList,
                RequestID = item.RequestID,
                TradeAmount = item.TradeAmount,
                UserId = item.UserId,
                WEtime = item.WEtime,
                WithDrawAmount = item.WithDrawAmount,
                OrderDict = item.OrderDict
            };
        }

        /// <summary>主指令装换为子指令赋值属性</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SubInstruction ToSubInstruction(Instruction ins, Instruction sub)
        {
            // The parent goes into the SubInstruction constructor. InstructionType and
            // AdditionalPrice are not copied here, although ToInstruction does copy them. The
            // collections are assigned as they are, so the sub-instruction and the loaded row
            // share the same objects.
            return new SubInstruction(ins)
            {
                ArbId = sub.ArbId,
                BatchNo = sub.BatchNo,
                CmdId = sub.CmdId,
                FailAmount = sub.FailAmount,
                FailDict = sub.FailDict,
                OrderAmount = sub.OrderAmount,
                Percent = sub.Percent,
                ReqList = sub.ReqList,
                RequestID = sub.RequestID,
                TradeAmount = sub.TradeAmount,
                UserId = sub.UserId,
                WEtime = sub.WEtime,
                WithDrawAmount = sub.WithDrawAmount,
                OrderDict = sub.OrderDict
            };
        }
    }
}
