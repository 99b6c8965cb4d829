/*
 * Stores combination codes for each account in SQLite: it inserts, reads back, deletes and renames
 * rows through a connection that SqlService looks up by the calling thread's managed id. One
 * shared instance comes from GetInstance, and InitCombCode must supply the ISqlCallback before
 * Select runs, because Select passes every rebuilt record to that callback. Select reads the base
 * rows and closes the reader. It then loads each record's left and right leg lists from
 * CCLeftService and CCRightService and joins their codes, hedge values and exchange types into
 * "left_right" strings. Errors are logged and become -1, null or a plain return, depending on the
 * method.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using Prironor.Log;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 组合代码操作
    /// </summary>
    public class CombCodeService
    {
        /// <summary>
        /// Created on the first GetInstance call and returned unchanged by every later call.
        /// </summary>
        private static CombCodeService _Instance = null;

        /// <summary>
        /// Set only by InitCombCode. Select calls SetMarket on it for each record, so it must be
        /// assigned before Select is used.
        /// </summary>
        private ISqlCallback _SqlCb = null;

        /// <summary>
        /// 获取类实例
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static CombCodeService GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new CombCodeService();
            }
            return _Instance;
        }

        /// <summary>
        /// 初始化
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void InitCombCode(ISqlCallback sqlCb)
        {
            // A second call replaces the earlier callback.
            _SqlCb = sqlCb;
        }

        /// <summary>
        /// 插入一条信息到组合代码表
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public int Insert(string Account, RspQryHQSnapshot Hq)
        {
            // Stays -1 for an empty account, a null snapshot, a missing connection or an
            // exception. Otherwise it takes the affected-row count from ExecuteNonQuery.
            int Flag = -1;
            if (string.IsNullOrEmpty(Account) || null == Hq)
            {
                return Flag;
            }
            // Connections are keyed by the thread id as a string, so the calling thread must
            // already have a connection registered in SqlService. If it has none, the method
            // returns -1 before touching the database.
            string _ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection _conn = SqlService.GetInstance().GetConnByThreadId(_ThreadId);
            if (null == _conn)
            {
                return Flag;
            }
            try
            {
                SQLiteCommand _SqlCmd = new SQLiteCommand(_conn);
                _SqlCmd.CommandText = SQL.InsertCombCode;
                _SqlCmd.Parameters.AddWithValue(SQL.Account, Account);
                _SqlCmd.Parameters.AddWithValue(SQL.CombCodeId, Hq.CombCodeId);
                _SqlCmd.Parameters.AddWithValue(SQL.CodeName, Hq.CodeName);
                // CombTye is a char and is bound as it stands. Select reads this column back as
                // integer text.
                _SqlCmd.Parameters.AddWithValue(SQL.CombType, Hq.CombTye);
                Flag = _SqlCmd.ExecuteNonQuery();               
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, SQL.GetException(SQL.InsertCombCode));
                Flag = -1;
            }
            return Flag;
        }

        /// <summary>
        /// 从表中查询出所有组合代码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RspQryHQSnapshot> Select(string Account)
        {
            // Null, not an empty list, means an empty account, no connection or an exception. An
            // empty list means the account has no rows.
            List<RspQryHQSnapshot> _List = null;
            if (string.IsNullOrEmpty(Account))
            {
                return _List;
            }
            string _ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
            SQLiteConnection _conn = SqlService.GetInstance().GetConnByThreadId(_ThreadId);
            if (null == _conn)
            {
                return _List;
            }
            try
            {
                _List = new List<RspQryHQSnapshot>();
                SQLiteCommand _SqlCmd = new SQLiteCommand(_conn);
                _SqlCmd.CommandText = SQL.SelectCode;
                _SqlCmd.Parameters.AddWithValue(SQL.Account, Account);
                SQLiteDataReader _Reader = _SqlCmd.ExecuteReader();
                while (_Reader.Read())
                {
                    RspQryHQSnapshot _Hq = new RspQryHQSnapshot();
                    // A database NULL arrives as DBNull rather than null, and its ToString gives
                    // an empty string, so both paths yield "".
                    _Hq.CodeName = _Reader[SQL.Codename] == null ? "" : _Reader[SQL.Codename].ToString();
                    // The type column is parsed as a character code: "49" parses to 49 and is cast
                    // to '1'. Null or non-numeric text falls back to a space.
                    string _TypeValue = _Reader[SQL.SystemCode]?.ToString();
                    int _cha = 0;
                    if (int.TryParse(_TypeValue, out _cha))
                    {
                        _Hq.CombTye = (char)_cha;
                    }
                    else
                    {
                        _Hq.CombTye = ' ';
                    }
                    _Hq.CombCodeId = _Reader[SQL.CombinaInstrumentID] == null ? "" : _Reader[SQL.CombinaInstrumentID].ToString();                    
                    _List.Add(_Hq);
                }
                // The reader is closed here, so all rows are collected before the per-record leg
                // lookups start.
                _Reader.Close();
                foreach (RspQryHQSnapshot Hq in _List)
                {
                    Hq.ExchangeType= "Combinati";
                    // This value is only temporary; Code is overwritten below with the joined leg
                    // codes.
                    Hq.Code = Hq.CombCodeId;
                    Hq.LeftLst = CCLeftService.GetInstance().Select(Account, Hq.CombCodeId);
                    Hq.RigthLst = CCRightService.GetInstance().Select(Account, Hq.CombCodeId);
                    // The left side builds codes, hedge values and exchange types; the right side
                    // builds the same three from RigthLst. Each starts empty, so a null leg list
                    // contributes nothing.
                    string _OriginalExchage = string.Empty;
                    string _Exchage = string.Empty;
                    string _SpOrArb = string.Empty;
                    string _OriginalExchageType = string.Empty;
                    string _ExchageType = string.Empty;
                    string _SpOrArbType = string.Empty;
                    if (null != Hq.LeftLst)
                    {
                        foreach (ReqEntrustField r in Hq.LeftLst)
                        {
                            // Each leg adds its value followed by "+"; the trailing "+" is trimmed
                            // after the loop.
                            _OriginalExchage = _OriginalExchage + r.EntrustCode + "+";
                            _Exchage = _Exchage + r.Hedge.ToString() + "+";
                            _OriginalExchageType = _OriginalExchageType + r.ExchangeType + "+";
                        }
                        // Removes the trailing "+" appended after each leg, e.g. "A+B+" becomes
                        // "A+B". An empty, non-null LeftLst leaves the string empty.
                        _OriginalExchage = _OriginalExchage.Substring(0, Math.Max(0, _OriginalExchage.Length - 1));
                        _Exchage = _Exchage.Substring(0, Math.Max(0, _Exchage.Length - 1));
                        _OriginalExchageType = _OriginalExchageType.Substring(0, Math.Max(0, _OriginalExchageType.Length - 1));
                    }
                    if (null != Hq.RigthLst)
                    {
                        foreach (ReqEntrustField r in Hq.RigthLst)
                        {
                            _SpOrArb = _SpOrArb + r.EntrustCode + "+";
                            _SpOrArbType = _SpOrArbType + r.Hedge.ToString() + "+";
                            _ExchageType = _ExchageType + r.ExchangeType + "+";
                        }
                        // Same trailing "+" trim as the left side. An empty, non-null RigthLst
                        // leaves the strings empty in the same way.
                        _SpOrArb = _SpOrArb.Substring(0, Math.Max(0, _SpOrArb.Length - 1));
                        _SpOrArbType = _SpOrArbType.Substring(0, Math.Max(0, _SpOrArbType.Length - 1));
                        _ExchageType = _ExchageType.Substring(0, Math.Max(0, _ExchageType.Length - 1));
                    }
                    // Worked example: left legs A and B with one right leg C give Code "A+B_C". If
                    // RigthLst is null, Code is "A+B_" instead. The three fields pair the sides in
                    // a different order: OriginalExchangeType is left type plus right type, Code
                    // is left code plus right code, and SpOrArb is left hedge plus right hedge.
                    Hq.OriginalExchangeType = _OriginalExchageType + "_" + _ExchageType;
                    Hq.Code= _OriginalExchage + "_" + _SpOrArb;
                    Hq.SpOrArb= _Exchage + "_" + _SpOrArbType;                    
                    // Each record is passed to the callback with the fixed exchange label set
                    // above and -1.
                    _SqlCb.SetMarket(Hq.ExchangeType, Hq, -1);
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, SQL.GetException(SQL.SelectCode));
                // Any exception throws away the partly built list and returns null.
                return null;
            }
            return _List;
        }

        /// <summary>
        /// 删除某个组合代码
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteCombHq(string account, RspQryHQSnapshot Combhq)
        {
            // The row is matched by account, id, name and type. Because the whole body is inside
            // the try, a null Combhq or a database error is only logged, and the caller is never
            // told.
            try
            {
                string _ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                SQLiteConnection _conn = SqlService.GetInstance().GetConnByThreadId(_ThreadId);
                if (null == _conn)
                {
                    return;
                }
                SQLiteCommand _SqlCmd = new SQLiteCommand(_conn);
                _SqlCmd.CommandText = SQL.DeleteCombHq;
                _SqlCmd.Parameters.AddWithValue(SQL.Account, account);
                _SqlCmd.Parameters.AddWithValue(SQL.CombCodeId, Combhq.CombCodeId);
                _SqlCmd.Parameters.AddWithValue(SQL.CodeName, Combhq.CodeName);
                _SqlCmd.Parameters.AddWithValue(SQL.CombType, Combhq.CombTye);
                _SqlCmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                NLogger.LogSysError(ex, SQL.GetException(SQL.DeleteCombHq));
            }
            return;
        }
        /// <summary>
        /// 更新组合代码名称
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCombHq(string account, RspQryHQSnapshot Combhq)
        {
            try
            {
                string _ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();
                SQLiteConnection _conn = SqlService.GetInstance().GetConnByThreadId(_ThreadId);
                if (null == _conn)
                {
                    return;
                }
                SQLiteCommand _SqlCmd = new SQLiteCommand(_conn);
                _SqlCmd.CommandText = SQL.UpdateCombHq;
                // The new name and type are written to the row matched by account and id. Errors
                // are only logged, as in DeleteCombHq.
                _SqlCmd.Parameters.AddWithValue(SQL.NewCodeName, Combhq.CodeName);
                _SqlCmd.Parameters.AddWithValue(SQL.NewCombType, Combhq.CombTye);
                _SqlCmd.Parameters.AddWithValue(SQL.Account, account);
                _SqlCmd.Parameters.AddWithValue(SQL.CombCodeId, Combhq.CombCodeId);
                _SqlCmd.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                NLogger.LogSysError(ex, SQL.GetException(SQL.UpdateCombHq));
            }
            return;
        }
    }
}
