/*
 * Stores and reads trading strategies, their option records and their hedge records in a SQLite
 * database through Dapper, with one static method per query. Every method opens its own connection
 * from the DefaultDB connection string, runs one or a few parameterised statements and disposes
 * the connection. No transaction spans the statements, and composite methods such as
 * deleteStrategy and updateStrategyByStrategyId call other methods that open further connections.
 * Rows are soft-deleted by setting is_deleted to -1, and most reads keep only rows with is_deleted
 * = 0 and, for strategies, an expiry date not before today. Order fills are merged into records by
 * entrust_token, keeping a running held amount and an amount-weighted average cost.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Data.SQLite;

namespace GALRONOR.DBAccess
{
    /// <summary>
    /// Holds no fields; every member is static and gets what it needs through its parameters, so
    /// only the composite methods below impose an order of steps.
    /// </summary>
    public class ClientStrategyCRUD
    {
        /// <summary>
        /// Counts the client's live strategies: not soft-deleted and with strategic_expire_date on
        /// or after today's local date.
        /// </summary>
        public static int LoadStrategyListCount(string client_id)
        {
            // Dapper opens the closed connection for the query and closes it again; the using
            // block then disposes it.
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                // Today's date is passed as yyyy-MM-dd text, so the comparison in SQL is textual
                // and only orders correctly when stored dates use the same zero-padded format.
                // Because the test is >=, a strategy expiring today is still counted.
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                var output = cnn.Query<int>("select count(strategy_id) from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date", p).ToList();
                // A count query always yields exactly one row, so index 0 exists even for a client
                // with no strategies, where it holds 0.
                return output[0];
            }
        }
        /// <summary>
        /// Uses the same filter as LoadStrategyListCount but sorts oldest first by create_time
        /// instead of by sort; an unknown client yields an empty list, not null.
        /// </summary>
        public static List<Strategy> LoadStrategyListByCreateTimeAsc(string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                return cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by create_time asc", p).ToList();
            }
        }
        /// <summary>
        /// Writes choose_hold_amount for each given record, matching on record_id alone, so rows of
        /// any strategy and soft-deleted rows are updated too. The list must not be null because
        /// Count is read, and an empty list runs no statement. Each update is a separate statement,
        /// so a failure midway leaves the earlier rows changed.
        /// </summary>
        public static void updateStrategyRecordsChooseAmount(List<StrategyRecord> updateStrategyRecords)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                if (updateStrategyRecords.Count > 0)
                {
                    foreach (StrategyRecord record in updateStrategyRecords)
                    {
                        var p = new DynamicParameters();
                        p.Add("record_id", record.record_id);
                        p.Add("choose_hold_amount", record.choose_hold_amount);
                        cnn.ExecuteScalar("update strategy_record set choose_hold_amount=@choose_hold_amount where record_id=@record_id", p);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the client's live strategies ordered by sort descending, the same order
        /// LoadStrategyListByPage pages through.
        /// </summary>
        public static List<Strategy> LoadStrategyList(string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                return cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc", p).ToList();
            }
        }
        /// <summary>
        /// start is a zero-based row offset and count is the page size, both applied after sorting
        /// by sort descending: start 20 with count 10 returns the 21st to 30th live strategies.
        /// SQLite treats a negative LIMIT as no limit, so count -1 returns every row from start
        /// onward.
        /// </summary>
        public static List<Strategy> LoadStrategyListByPage(string client_id, int start, int count)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                p.Add("start", start);
                p.Add("count", count);
                return cnn.Query<Strategy>("select * from strategy where client_id = @client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc limit @count offset @start;", p).ToList();
            }
        }
        /// <summary>
        /// The value is matched against stock_client_id, not client_id; the other filters and the
        /// order are the same as in LoadStrategyList.
        /// </summary>
        public static List<Strategy> LoadStrategyListByStockId(string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("stock_client_id", client_id);
                p.Add("strategic_expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                return cnn.Query<Strategy>("select * from strategy where stock_client_id = @stock_client_id and is_deleted = 0 and strategic_expire_date >= @strategic_expire_date order by sort Desc", p).ToList();
            }
        }
        /// <summary>
        /// Fetches one non-deleted strategy. First() throws InvalidOperationException when no row
        /// matches, so a missing or soft-deleted id gives an exception rather than null.
        /// </summary>
        public static Strategy SelectStrategyByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                return cnn.Query<Strategy>("select * from strategy where strategy_id = @strategy_id and is_deleted = 0", p).First();
            }
        }

        /// <summary>
        /// Returns the strategy's active option records in ascending sort order, or an empty list
        /// when there are none.
        /// </summary>
        public static List<StrategyRecord> SelectStrategyRecordsByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                return cnn.Query<StrategyRecord>("select * from strategy_record where strategy_id = @strategy_id and is_deleted=0 order by sort", p).ToList();
            }
        }

        /// <summary>
        /// Reads strategy_record_hedge with the same filter and order that
        /// SelectStrategyRecordsByStrategyId applies to strategy_record.
        /// </summary>
        public static List<StrategyRecordHedge> SelectStrategyRecordsHedgeByStrategyId(long strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                return cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where strategy_id = @strategy_id and is_deleted=0 order by sort", p).ToList();
            }
        }
        /// <summary>
        /// Narrows the strategy's active records to one option_code; several rows come back if
        /// several active records share that code.
        /// </summary>
        public static List<StrategyRecord> SelectStrategyRecordsByStrategyIdAndOptionCode(long strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);
                return cnn.Query<StrategyRecord>("select * from strategy_record where strategy_id = @strategy_id and option_code = @option_code and is_deleted=0 order by sort", p).ToList();
            }
        }
        /// <summary>
        /// Hedge-table form of SelectStrategyRecordsByStrategyIdAndOptionCode, with the same filter
        /// and order.
        /// </summary>
        public static List<StrategyRecordHedge> SelectStrategyRecordHedgesByStrategyIdAndOptionCode(long strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);
                return cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where strategy_id = @strategy_id and option_code = @option_code and is_deleted=0 order by sort", p).ToList();
            }
        }
        /// <summary>
        /// Finds the active hedge record that carries an order token. It returns null when none
        /// matches, and only the first row when several share the token.
        /// </summary>
        public static StrategyRecordHedge SelectStrategyRecordHedgesByEntrustToken(string entrust_token)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("entrust_token", entrust_token);
                return cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where entrust_token = @entrust_token and is_deleted=0", p).FirstOrDefault();
            }
        }
        /// <summary>
        /// Matches record_id without an is_deleted filter, so it can return a soft-deleted hedge
        /// record; it returns null for an unknown id.
        /// </summary>
        public static StrategyRecordHedge SelectStrategyRecordHedgeByRecordId(int record_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("record_id", record_id);
                return cnn.Query<StrategyRecordHedge>("select * from strategy_record_hedge where record_id = @record_id", p).FirstOrDefault();
            }
        }
        /// <summary>
        /// Finds the active option record that carries an order token; null when none matches, and
        /// the first row when several share the token.
        /// </summary>
        public static StrategyRecord SelectStrategyRecordsByEntrustToken(string entrust_token)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("entrust_token", entrust_token);
                return cnn.Query<StrategyRecord>("select * from strategy_record where entrust_token = @entrust_token and is_deleted=0", p).FirstOrDefault();
            }
        }
        /// <summary>
        /// Has no is_deleted filter, so it also returns soft-deleted records; null for an unknown
        /// id.
        /// </summary>
        public static StrategyRecord SelectStrategyRecordByRecordId(int record_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("record_id", record_id);
                return cnn.Query<StrategyRecord>("select * from strategy_record where record_id = @record_id", p).FirstOrDefault();
            }
        }
        /// <summary>
        /// Re-keys active records from one token to another: every non-deleted strategy_record
        /// whose entrust_token equals entrust_reference gets cmd_id instead. Later lookups by
        /// token, such as SelectStrategyRecordsByEntrustToken and
        /// UpdateChooseHoldAmountByEntrustToken, must then use cmd_id. If no rows match, nothing
        /// changes and nothing fails.
        /// </summary>
        public static void updateCmdStrategyRecord(String cmd_id, String entrust_reference)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("cmd_id", cmd_id);
                p.Add("entrust_reference", entrust_reference);
                cnn.Execute("update strategy_record set entrust_token=@cmd_id where entrust_token=@entrust_reference and is_deleted=0", p);
            }
        }

        /// <summary>
        /// Applies the same token re-keying to non-deleted rows of strategy_record_hedge.
        /// </summary>
        public static void updateCmdStrategyRecordHedge(String cmd_id, String entrust_reference)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("cmd_id", cmd_id);
                p.Add("entrust_reference", entrust_reference);
                cnn.Execute("update strategy_record_hedge set entrust_token=@cmd_id where entrust_token=@entrust_reference and is_deleted=0", p);
            }
        }



        /// <summary>
        /// Soft-deletes every record of the strategy that has this option_code by setting
        /// is_deleted to -1; no rows leave the table.
        /// </summary>
        public static void deleteStrategyRecordByStrategyIdAndCode(int strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);
                cnn.ExecuteScalar("update strategy_record set is_deleted = -1 where strategy_id = @strategy_id and option_code = @option_code", p);
            }
        }
        /// <summary>
        /// Unlike SelectStrategyRecordsByStrategyIdAndOptionCode, this ignores is_deleted, so a
        /// record removed by deleteStrategyRecordByStrategyIdAndCode is still found. It returns
        /// null when no row has that pair.
        /// </summary>
        public static StrategyRecord SelectStrategyRecordByStrategyIdAndCode(long strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);
                return cnn.Query<StrategyRecord>("select * from strategy_record where strategy_id = @strategy_id and option_code = @option_code", p).FirstOrDefault();
            }
        }
        /// <summary>
        /// Soft-deletes the strategy's hedge records with this option_code, the same way
        /// deleteStrategyRecordByStrategyIdAndCode does for option records.
        /// </summary>
        public static void deleteStrategyRecordHedgeByStrategyIdAndCode(int strategy_id, string option_code)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                p.Add("option_code", option_code);
                cnn.ExecuteScalar("update strategy_record_hedge set is_deleted = -1 where strategy_id = @strategy_id and option_code = @option_code", p);
            }
        }

        /// <summary>
        /// Inserts the strategy and returns its new row id. The insert and select
        /// last_insert_rowid() run as one command on one connection, so the id read belongs to this
        /// insert. The id passes through its string form, and int.Parse throws OverflowException
        /// once ids exceed int.MaxValue. strategy_id, is_deleted, volatility_type and
        /// self_volatility are not written, so they take whatever the table supplies.
        /// </summary>
        public static int saveStrategy(Strategy strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                return int.Parse(cnn.ExecuteScalar("insert into strategy (client_id,stock_client_id,strategy_name,strategy_remark,entrust_price_type,entrust_oc,order_quantity, strategic_expire_date, sort,strategic_type,create_time,update_time,d_dividend,d_riskFreeRate,d_expirationTime) values (@client_id,@stock_client_id,@strategy_name,@strategy_remark,@entrust_price_type,@entrust_oc,@order_quantity, @strategic_expire_date, @sort,@strategic_type,@create_time,@update_time,@d_dividend,@d_riskFreeRate,@d_expirationTime);select last_insert_rowid();", strategy).ToString());
            }
        }
        /// <summary>
        /// Inserts one option record and returns its row id the same way saveStrategy does.
        /// strategy_id is read from the record itself, so callers must set it before saving;
        /// record_id and is_deleted are left to the table.
        /// </summary>
        public static int saveStrategyRecord(StrategyRecord strategyRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var a = cnn.ExecuteScalar("insert into strategy_record (strategy_id,strategy_name,entrust_price_type,entrust_bs,category_code,category_name,option_code,option_name,option_month,order_quantity,theory_hold_amount,choose_hold_amount,is_priority,opt_cost_price, sort, entrust_token) values (@strategy_id,@strategy_name,@entrust_price_type,@entrust_bs,@category_code,@category_name,@option_code,@option_name,@option_month,@order_quantity,@theory_hold_amount,@choose_hold_amount,@is_priority,@opt_cost_price, @sort, @entrust_token);select last_insert_rowid();", strategyRecord);
                return int.Parse(a.ToString());
            }
        }
        /// <summary>
        /// Inserts a hedge record the same way saveStrategyRecord inserts an option record; the
        /// column list has no is_priority.
        /// </summary>
        public static int saveStrategyRecordHedge(StrategyRecordHedge strategyRecordHedge)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var a = cnn.ExecuteScalar("insert into strategy_record_hedge (strategy_id,strategy_name,entrust_price_type,entrust_bs,category_code,category_name,option_code,option_name,option_month,order_quantity,theory_hold_amount,choose_hold_amount,opt_cost_price, sort, entrust_token) values (@strategy_id,@strategy_name,@entrust_price_type,@entrust_bs,@category_code,@category_name,@option_code,@option_name,@option_month,@order_quantity,@theory_hold_amount,@choose_hold_amount,@opt_cost_price, @sort, @entrust_token);select last_insert_rowid();", strategyRecordHedge);
                return int.Parse(a.ToString());
            }
        }

        /// <summary>
        /// Only soft-deletes: hedge records of the strategy whose record_id is in the list get
        /// is_deleted -1. Dapper expands the record_ids array into one parameter per element for
        /// the in clause. An empty list runs nothing, and ids belonging to another strategy are not
        /// touched.
        /// </summary>
        public static void updateStrategyRecordHedgesByStrategyId(int strategy_id, List<StrategyRecordHedge> delStrategyRecordHedges)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                if (delStrategyRecordHedges.Count > 0)
                {
                    var pdel = new DynamicParameters();
                    pdel.Add("strategy_id", strategy_id);
                    pdel.Add("record_ids", delStrategyRecordHedges.Select(item => item.record_id).ToArray());
                    cnn.ExecuteScalar("update strategy_record_hedge set is_deleted=-1 where strategy_id=@strategy_id and record_id in @record_ids", pdel);
                }
            }
        }
        /// <summary>
        /// Soft-deletes the strategy row, then all its records, then all its hedge records. Each
        /// step opens its own connection and none shares a transaction, so if a later step throws,
        /// the strategy stays marked deleted while its children remain active.
        /// </summary>
        public static void deleteStrategy(int strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                cnn.Query<Strategy>("update strategy set is_deleted = -1 where strategy_id = @strategy_id", p);
                deleteStrategyRecord(strategy_id);
                deleteStrategyRecordHedges(strategy_id);
            }
        }
        /// <summary>
        /// Marks every option record of the strategy as deleted; it is called from deleteStrategy.
        /// </summary>
        private static void deleteStrategyRecord(int strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                cnn.Query<Strategy>("update strategy_record set is_deleted = -1 where strategy_id = @strategy_id", p);
            }
        }
        /// <summary>
        /// Marks every hedge record of the strategy as deleted; it is called from deleteStrategy
        /// after deleteStrategyRecord.
        /// </summary>
        private static void deleteStrategyRecordHedges(int strategy_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("strategy_id", strategy_id);
                cnn.Query<Strategy>("update strategy_record_hedge set is_deleted = -1 where strategy_id = @strategy_id", p);
            }
        }


        /// <summary>
        /// Updates only the name, order quantity, expiry date and update_time of the strategy. It
        /// then applies the record changes through updateStrategyRecordsByStrategyId using the
        /// strategy's own id, so all three lists must be non-null even when empty.
        /// </summary>
        public static void updateStrategyByStrategyId(Strategy strategy,
                List<StrategyRecord> delStrategyRecords, List<StrategyRecord> addStrategyRecords, List<StrategyRecord> updateStrategyRecords)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar("update strategy set strategy_name=@strategy_name,order_quantity=@order_quantity,strategic_expire_date=@strategic_expire_date ,update_time=@update_time where strategy_id=@strategy_id", strategy);
                updateStrategyRecordsByStrategyId(strategy.strategy_id, delStrategyRecords, addStrategyRecords, updateStrategyRecords);
            }
        }
        /// <summary>
        /// Rebinds the strategy to another stock_client_id, the column that
        /// LoadStrategyListByStockId filters on.
        /// </summary>
        public static void updateStrategyStockClientIdByStrategyId(Strategy strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar("update strategy set stock_client_id=@stock_client_id where strategy_id=@strategy_id", strategy);
            }
        }
        /// <summary>
        /// Writes the pricing inputs (dividend, risk-free rate, expiration time, volatility type
        /// and own volatility) and update_time; all other columns keep their stored values.
        /// </summary>
        public static void updateStrategyGreekByStrategyId(Strategy strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar("update strategy set update_time=@update_time,d_dividend=@d_dividend,d_riskFreeRate=@d_riskFreeRate,d_expirationTime=@d_expirationTime ,volatility_type=@volatility_type,self_volatility=@self_volatility where strategy_id=@strategy_id", strategy);
            }
        }
        /// <summary>
        /// Applies a record diff in a fixed order: soft-delete the listed ids, insert the new
        /// records, then rewrite the edited ones. Deletes and updates are limited to strategy_id,
        /// so ids belonging to another strategy are ignored, but inserts take strategy_id from each
        /// record, not from this parameter. All three lists must be non-null.
        /// </summary>
        public static void updateStrategyRecordsByStrategyId(int strategy_id, List<StrategyRecord> delStrategyRecords, List<StrategyRecord> addStrategyRecords, List<StrategyRecord> updateStrategyRecords)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                if (delStrategyRecords.Count > 0)
                {
                    var pdel = new DynamicParameters();
                    pdel.Add("strategy_id", strategy_id);
                    pdel.Add("record_ids", delStrategyRecords.Select(item => item.record_id).ToArray());
                    cnn.ExecuteScalar("update strategy_record set is_deleted=-1 where strategy_id=@strategy_id and record_id in @record_ids", pdel);
                }
                if (addStrategyRecords.Count > 0)
                {
                    foreach (StrategyRecord strategyRecord in addStrategyRecords)
                    {
                        // saveStrategyRecord opens a separate connection for each insert, and the
                        // returned ids are not written back into the records.
                        saveStrategyRecord(strategyRecord);
                    }
                }
                // Only the chosen and theory amounts, token, cost and sort change; names, codes,
                // quantities and is_deleted keep their stored values.
                if (updateStrategyRecords.Count > 0)
                {
                    foreach (StrategyRecord record in updateStrategyRecords)
                    {
                        var p = new DynamicParameters();
                        p.Add("strategy_id", strategy_id);
                        p.Add("record_id", record.record_id);
                        p.Add("choose_hold_amount", record.choose_hold_amount);
                        p.Add("theory_hold_amount", record.theory_hold_amount);
                        p.Add("opt_cost_price", record.opt_cost_price);
                        p.Add("sort", record.sort);
                        p.Add("entrust_token", record.entrust_token);
                        cnn.ExecuteScalar("update strategy_record set choose_hold_amount=@choose_hold_amount, theory_hold_amount=@theory_hold_amount,entrust_token=@entrust_token, opt_cost_price=@opt_cost_price, sort=@sort where strategy_id=@strategy_id and record_id=@record_id", p);
                    }
                }
            }
        }
        /// <summary>
        /// Soft-deletes the hedge rows with this token whose chosen amount equals the theory
        /// amount; rows still short of it stay active. Only entrust_token is read from the
        /// argument.
        /// </summary>
        public static void UpdateAndDeleteChooseHoldAmountHedgeByEntrustToken(StrategyRecordHedge strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar(@"update strategy_record_hedge set is_deleted=-1 where entrust_token=@entrust_token and choose_hold_amount=theory_hold_amount", strategy);
            }
        }
        /// <summary>
        /// Adds a fill to every hedge row with this token. choose_hold_amount grows by the
        /// argument's choose_hold_amount, and opt_cost_price becomes the amount-weighted average of
        /// the old cost and OptBusinessPrice. SQLite evaluates every SET expression on the
        /// pre-update row, so the formula sees the old amount: holding 2 at 10, a fill of 3 at 15
        /// gives (10*2 + 15*3)/(2+3) = 13 with 5 held. The argument must expose OptBusinessPrice
        /// for Dapper to bind it. This version has no is_deleted filter.
        /// </summary>
        public static void UpdateChooseHoldAmountHedgeByEntrustToken(StrategyRecordHedge strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar(@"update strategy_record_hedge set choose_hold_amount=choose_hold_amount + @choose_hold_amount,opt_cost_price = (opt_cost_price*choose_hold_amount + @OptBusinessPrice*@choose_hold_amount)/(choose_hold_amount+@choose_hold_amount)  where entrust_token=@entrust_token", strategy);
            }
        }

        /// <summary>
        /// Applies the same fill merge as UpdateChooseHoldAmountHedgeByEntrustToken to
        /// strategy_record, but only to non-deleted rows.
        /// </summary>
        public static void UpdateChooseHoldAmountByEntrustToken(StrategyRecord strategy)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                cnn.ExecuteScalar(@"update strategy_record set choose_hold_amount=choose_hold_amount + @choose_hold_amount,opt_cost_price = (opt_cost_price*choose_hold_amount + @OptBusinessPrice*@choose_hold_amount)/(choose_hold_amount+@choose_hold_amount)  where entrust_token=@entrust_token and is_deleted=0", strategy);
            }
        }
        /// <summary>
        /// Overwrites the theory amount, chosen amount, entrust token and cost of one record by
        /// record_id. Dapper binds the statement's parameters from the record's own properties, so
        /// the values written are the record's current ones.
        /// </summary>
        public static void updateStrategyRecordByRecordId(StrategyRecord strategyRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("record_id", strategyRecord.record_id);
                p.Add("theory_hold_amount", strategyRecord.theory_hold_amount);
                p.Add("choose_hold_amount", strategyRecord.choose_hold_amount);
                p.Add("entrust_token", strategyRecord.entrust_token);
                p.Add("opt_cost_price", strategyRecord.opt_cost_price);
                cnn.ExecuteScalar("update strategy_record set theory_hold_amount=@theory_hold_amount,choose_hold_amount=@choose_hold_amount, entrust_token=@entrust_token , opt_cost_price=@opt_cost_price where record_id=@record_id", strategyRecord);
            }
        }
        /// <summary>
        /// Overwrites the same four columns on one hedge record by record_id, binding the values
        /// from the hedge record's properties.
        /// </summary>
        public static void updateStrategyRecordHedgeByRecordId(StrategyRecordHedge strategyRecordHedge)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("record_id", strategyRecordHedge.record_id);
                p.Add("theory_hold_amount", strategyRecordHedge.theory_hold_amount);
                p.Add("choose_hold_amount", strategyRecordHedge.choose_hold_amount);
                p.Add("entrust_token", strategyRecordHedge.entrust_token);
                p.Add("opt_cost_price", strategyRecordHedge.opt_cost_price);
                cnn.ExecuteScalar("update strategy_record_hedge set theory_hold_amount=@theory_hold_amount,choose_hold_amount=@choose_hold_amount, entrust_token=@entrust_token , opt_cost_price=@opt_cost_price where record_id=@record_id", strategyRecordHedge);
            }
        }
        /// <summary>
        /// Reads the named connection string from the application configuration, and every call
        /// here uses the DefaultDB default. If that name is missing, the indexer returns null and
        /// reading ConnectionString throws NullReferenceException.
        /// </summary>
        private static string LoadConnectionString(string id = "DefaultDB")
        {
            return ConfigurationManager.ConnectionStrings[id].ConnectionString;
        }
    }
}
