/*
 * Reads, inserts and deletes arbitrage risk-free records in a SQLite table through Dapper, and
 * every query is scoped by client_id. Each method opens and disposes its own connection built from
 * the "DefaultDB" connection string, so calls share no connection or transaction state. A row is
 * deleted by its client_id and unique_id pair, not by the record_id that the insert returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Configuration;
using System.Data;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class ArbitrageRiskFreeRecordCRUD
    {

        public static List<ArbitrageRiskFreeRecord> LoadArbitrageRiskFreeRecordList( string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("client_id", client_id);
                p.Add("expire_date", DateTime.Now.ToString("yyyy-MM-dd"));
                // Only this client's records are returned whose expire_date is on or after today's
                // local date, passed as a yyyy-MM-dd string, so a record expiring today is still
                // listed; rows come newest record_id first, and no match gives an empty list.
                var output = cnn.Query<ArbitrageRiskFreeRecord>("select * from arbitrageRiskFreeRecord where client_id = @client_id and expire_date >= @expire_date order by record_id Desc", p);
                return output.ToList<ArbitrageRiskFreeRecord>();
            }
        }

        public static int saveArbitrageRiskFreeRecord(ArbitrageRiskFreeRecord arbitrageRiskFreeRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                // The insert and select last_insert_rowid() run as one command on the same
                // connection, so the scalar is the rowid of the row just inserted; it is turned
                // into text and parsed as an int, which throws if the rowid exceeds int range.
                return int.Parse(cnn.ExecuteScalar("insert into arbitrageRiskFreeRecord (client_id,arbitrage_type,expire_date,record_name,high_strike_price,low_strike_price,option_month,option_month_simple, stock_code, stock_name,stock_direction,high_call_option_code,high_call_option_name,high_call_option_direction,high_put_option_code, high_put_option_name, high_put_option_direction,low_call_option_code,low_call_option_name,low_call_option_direction,low_put_option_code, low_put_option_name, low_put_option_direction,p_n_direction,unique_id) values (@client_id,@arbitrage_type,@expire_date,@record_name,@high_strike_price,@low_strike_price,@option_month,@option_month_simple, @stock_code, @stock_name,@stock_direction,@high_call_option_code,@high_call_option_name,@high_call_option_direction,@high_put_option_code, @high_put_option_name,@high_put_option_direction,@low_call_option_code,@low_call_option_name,@low_call_option_direction,@low_put_option_code, @low_put_option_name, @low_put_option_direction,@p_n_direction,@unique_id);select last_insert_rowid();", arbitrageRiskFreeRecord).ToString());
            }
        }

        public static void deleteArbitrageRiskFreeRecord(ArbitrageRiskFreeRecord arbitrageRiskFreeRecord)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                // Only client_id and unique_id of the argument are used; when no row matches,
                // nothing is deleted and no error is raised.
                cnn.Execute("delete from arbitrageRiskFreeRecord where client_id = @client_id and unique_id=@unique_id", arbitrageRiskFreeRecord);
            }
        }

        private static string LoadConnectionString(string id = "DefaultDB")
        {
            // If no connection string with this name is configured, the indexer yields null and
            // this line throws NullReferenceException.
            return ConfigurationManager.ConnectionStrings[id].ConnectionString;
        }
    }
}
