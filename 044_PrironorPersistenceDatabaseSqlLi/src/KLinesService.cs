/*
 * Stores, replaces, deletes and reads K-line records in a SQLite table named KLineInfo, keyed by
 * an account string together with each record's Code and KLineType. Callers reach it through one
 * lazily created shared instance. Every method first asks SqlService for the connection tied to
 * the calling thread's managed id, then does nothing when none is returned. Writes bind the
 * account and every KLineInfo field as named parameters, and reads turn each row back into a
 * KLineInfo with text parsing and zero defaults.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using System.Threading;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// Holds no per-call state, so a single instance can serve every caller and all data lives in
    /// the database.
    /// </summary>
    public class KLinesService
    {
        /// <summary>
        /// Starts null and is filled on the first call to GetKLinesServiceinstance, then handed
        /// back unchanged afterwards.
        /// </summary>
        static KLinesService _KLinesService;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static KLinesService GetKLinesServiceinstance()
        {
          // Creation is deferred until first use, so nothing is built if no caller ever asks for
          // the service.
          if(_KLinesService==null)
          {
              _KLinesService = new KLinesService();
          }
            return _KLinesService;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddKlineData(string account,KLineInfo Klineinfo)
        {
            // Connections are looked up per thread, so a caller must use the thread whose id
            // SqlService has a connection registered under.
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);

            // With no connection for this thread the insert is skipped silently, so the caller
            // gets no error and no row is written.
            if (conn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            // The values list names no columns, so its 22 placeholders must stay in the exact
            // column order of the KLineInfo table, with Account first and OpenInterest last.
            command.CommandText = @"insert into KLineInfo values(@Account, @Code, @KLineType, @AvgPx, @Date,@BusinessBalance,@BusinessAmount,"
                                   + "@ClosePx,@HighPx, @LowPx,@OpenPx, @LowerLimitPrice,@PreClosePx,@PreOpenInterest,@PrevSettlement,"
                                  + "@Time,@TradingDate,@WavgPx,@UpperLimitPrice,@ExchangeType,@Settlement,@OpenInterest)";

            // Parameters are matched by name, so the order of these AddWithValue calls does not
            // matter, but each name must match a placeholder in the text above.
            command.Parameters.AddWithValue("@Account", account);
            command.Parameters.AddWithValue("@Code", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLineType", Klineinfo.KLineType);
            command.Parameters.AddWithValue("@AvgPx", Klineinfo.AvgPx);
            command.Parameters.AddWithValue("@Date", Klineinfo.Date);
            command.Parameters.AddWithValue("@BusinessBalance", Klineinfo.BusinessBalance);
            command.Parameters.AddWithValue("@BusinessAmount", Klineinfo.BusinessAmount);
            command.Parameters.AddWithValue("@ClosePx", Klineinfo.ClosePx);
            command.Parameters.AddWithValue("@HighPx", Klineinfo.HighPx);
            command.Parameters.AddWithValue("@LowPx", Klineinfo.LowPx);
            command.Parameters.AddWithValue("@OpenPx", Klineinfo.OpenPx);
            command.Parameters.AddWithValue("@LowerLimitPrice", Klineinfo.LowerLimitPrice);
            command.Parameters.AddWithValue("@PreClosePx", Klineinfo.PreClosePx);
            command.Parameters.AddWithValue("@PreOpenInterest", Klineinfo.PreOpenInterest);
            command.Parameters.AddWithValue("@PrevSettlement", Klineinfo.PrevSettlement);
            command.Parameters.AddWithValue("@Time", Klineinfo.Time);
            command.Parameters.AddWithValue("@TradingDate", Klineinfo.TradingDate);
            command.Parameters.AddWithValue("@WavgPx", Klineinfo.WavgPx);
            command.Parameters.AddWithValue("@UpperLimitPrice", Klineinfo.UpperLimitPrice);
            command.Parameters.AddWithValue("@ExchangeType", Klineinfo.ExchangeType);
            command.Parameters.AddWithValue("@Settlement", Klineinfo.Settlement);
            command.Parameters.AddWithValue("@OpenInterest", Klineinfo.OpenInterest);

            // Any error from SQLite, such as a constraint conflict on a duplicate key, propagates
            // to the caller from this call, and the connection is left open for later calls on the
            // same thread.
            command.ExecuteNonQuery();
            command.Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteKLineData(string account, KLineInfo Klineinfo)
        {
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);

            if (conn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            // Only Account, Code and KLineType from the record are used, so every row matching all
            // three is removed; when none match, nothing changes and no error is raised.
            command.CommandText = @"delete from KLineInfo where Account=@Account and Code=@Code and KLineType=@KLineType";

            command.Parameters.AddWithValue("@Account", account);
            command.Parameters.AddWithValue("@Code", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLineType", Klineinfo.KLineType);

            command.ExecuteNonQuery();
            command.Dispose();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdataKLineData(string account, KLineInfo Klineinfo)
        {
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);

            if (conn == null)
            {
                return;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            // SQLite's REPLACE deletes any existing row that conflicts on a unique key of the
            // table and inserts this one; when there is no conflict it behaves like the plain
            // insert in AddKlineData, with the same positional column order.
            command.CommandText = @"replace  into  KLineInfo values(@Account, @Code, @KLineType, @AvgPx, @Date,@BusinessBalance,@BusinessAmount,"
                                   + "@ClosePx,@HighPx, @LowPx,@OpenPx, @LowerLimitPrice,@PreClosePx,@PreOpenInterest,@PrevSettlement,"
                                  + "@Time,@TradingDate,@WavgPx,@UpperLimitPrice,@ExchangeType,@Settlement,@OpenInterest)";

            command.Parameters.AddWithValue("@Account", account);
            command.Parameters.AddWithValue("@Code", Klineinfo.Code);
            command.Parameters.AddWithValue("@KLineType", Klineinfo.KLineType);
            command.Parameters.AddWithValue("@AvgPx", Klineinfo.AvgPx);
            command.Parameters.AddWithValue("@Date", Klineinfo.Date);
            command.Parameters.AddWithValue("@BusinessBalance", Klineinfo.BusinessBalance);
            command.Parameters.AddWithValue("@BusinessAmount", Klineinfo.BusinessAmount);
            command.Parameters.AddWithValue("@ClosePx", Klineinfo.ClosePx);
            command.Parameters.AddWithValue("@HighPx", Klineinfo.HighPx);
            command.Parameters.AddWithValue("@LowPx", Klineinfo.LowPx);
            command.Parameters.AddWithValue("@OpenPx", Klineinfo.OpenPx);
            command.Parameters.AddWithValue("@LowerLimitPrice", Klineinfo.LowerLimitPrice);
            command.Parameters.AddWithValue("@PreClosePx", Klineinfo.PreClosePx);
            command.Parameters.AddWithValue("@PreOpenInterest", Klineinfo.PreOpenInterest);
            command.Parameters.AddWithValue("@PrevSettlement", Klineinfo.PrevSettlement);
            command.Parameters.AddWithValue("@Time", Klineinfo.Time);
            command.Parameters.AddWithValue("@TradingDate", Klineinfo.TradingDate);
            command.Parameters.AddWithValue("@WavgPx", Klineinfo.WavgPx);
            command.Parameters.AddWithValue("@UpperLimitPrice", Klineinfo.UpperLimitPrice);
            command.Parameters.AddWithValue("@ExchangeType", Klineinfo.ExchangeType);
            command.Parameters.AddWithValue("@Settlement", Klineinfo.Settlement);
            command.Parameters.AddWithValue("@OpenInterest", Klineinfo.OpenInterest);

            command.ExecuteNonQuery();
            command.Dispose();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<KLineInfo> SelectKlineData(string account)
        {
            // Returned empty, not null, when there is no connection or no row matches the account.
            List<KLineInfo> datas = new List<KLineInfo>();
            string threadid = System.Threading.Thread.CurrentThread.ManagedThreadId.ToString();

            SQLiteConnection conn = SqlService.GetInstance().GetConnByThreadId(threadid);

            if (conn == null)
            {
                return datas;
            }
            SQLiteCommand command = new SQLiteCommand(conn);
            command.CommandText = "select * from KLineInfo where Account=@Account";
            command.Parameters.AddWithValue("@Account", account);
            // Rows are read forward one at a time, and the Account column serves only as the
            // filter, so it is not copied onto the returned objects.
            SQLiteDataReader result = command.ExecuteReader();
            while (result.Read())
            {
                // These are reused for every out parameter in the row. A failed TryParse sets them
                // to zero, and each field then falls back to zero anyway.
                double valuedouble=0;
                uint valueuint=0;
                KLineInfo kk = new KLineInfo();
                // A SQL NULL arrives as DBNull rather than null, so it passes this check, and its
                // ToString gives an empty string here.
                kk.Code = result["Code"] != null ? result["Code"].ToString() : "";
                // Unlike the other numeric fields, this value is unboxed straight to int rather
                // than parsed from text, then cast to the KLinesType enum; a null reference maps
                // to enum value 0.
                kk.KLineType = (KLinesType)(result["KLineType"] != null ? (int)result["KLineType"] : 0);
                // The stored value is turned to text and parsed back, so SQL NULL or text that is
                // not a number yields 0 instead of throwing. Both steps use the current culture.
                kk.AvgPx = result["AvgPx"] != null && double.TryParse(result["AvgPx"].ToString(), out valuedouble) ? valuedouble : 0;
                // The conditional's type is int, so the parsed uint goes through int and back to
                // uint. For example, text "93000" gives 93000, while "-5" fails the uint parse and
                // gives 0.
                kk.Date = (uint)(result["Date"] != null && uint.TryParse(result["Date"].ToString(), out valueuint) ? (int)valueuint : 0);
                kk.BusinessBalance = result["BusinessBalance"] != null && double.TryParse(result["BusinessBalance"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.BusinessAmount = result["BusinessAmount"] != null && double.TryParse(result["BusinessAmount"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.ClosePx = result["ClosePx"] != null && double.TryParse(result["ClosePx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.HighPx = result["HighPx"] != null && double.TryParse(result["HighPx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.LowPx = result["LowPx"] != null && double.TryParse(result["LowPx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.OpenPx = result["OpenPx"] != null && double.TryParse(result["OpenPx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.LowerLimitPrice = result["LowerLimitPrice"] != null && double.TryParse(result["LowerLimitPrice"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.PreClosePx = result["PreClosePx"] != null && double.TryParse(result["PreClosePx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.PreOpenInterest = result["PreOpenInterest"] != null && double.TryParse(result["PreOpenInterest"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.PrevSettlement = result["PrevSettlement"] != null && double.TryParse(result["PrevSettlement"].ToString(), out valuedouble) ? valuedouble : 0;
                // Same conversion as Date: an unparsable or NULL value gives 0 instead of an
                // exception.
                kk.Time = (uint)(result["Time"] != null && uint.TryParse(result["Time"].ToString(), out valueuint) ? (int)valueuint : 0);
                kk.TradingDate = (uint)(result["TradingDate"] != null && uint.TryParse(result["TradingDate"].ToString(), out valueuint) ? (int)valueuint : 0);
                kk.WavgPx = result["WavgPx"] != null && double.TryParse(result["WavgPx"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.UpperLimitPrice = result["UpperLimitPrice"] != null && double.TryParse(result["UpperLimitPrice"].ToString(), out valuedouble) ? valuedouble : 0;
                // Like Code, this is kept as text, so a NULL column becomes an empty string.
                kk.ExchangeType = result["ExchangeType"] != null ? result["ExchangeType"].ToString() : "";
                kk.Settlement = result["Settlement"] != null && double.TryParse(result["Settlement"].ToString(), out valuedouble) ? valuedouble : 0;
                kk.OpenInterest = result["OpenInterest"] != null && double.TryParse(result["OpenInterest"].ToString(), out valuedouble) ? valuedouble : 0;
                // One object is added per row, in the order the reader returns them. The query
                // sets no ORDER BY, so that order is whatever SQLite yields.
                datas.Add(kk);
            }
            // The reader is closed before the command is disposed, which frees the connection for
            // the next command on this thread.
            result.Close();
            command.Dispose();
            return datas;
        }
    }
}
