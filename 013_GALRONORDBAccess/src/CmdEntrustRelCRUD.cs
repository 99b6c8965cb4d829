/*
 * Persists and looks up cmdEntrustRel rows in SQLite via Dapper, each tying a request_id and a
 * cmd_id to an entrust order, a request_status and a source page for one client. A row is inserted
 * with its request_id, can later have its cmd_id and status set by matching request_id, and can
 * then be found or updated by cmd_id as well. Every method opens and disposes its own connection
 * from the "DefaultDB" connection string, and every query and update is also filtered by
 * client_id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Configuration;
using System.Data;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class CmdEntrustRelCRUD
    {

        public static CmdEntrustRel SelectCmdEntrustRelByCmdId(string cmd_id, string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("cmd_id", cmd_id);
                p.Add("client_id", client_id);
                var output = cnn.Query<CmdEntrustRel>("select * from cmdEntrustRel where cmd_id = @cmd_id and client_id = @client_id ", p);
                // When several rows match, First takes whichever the unordered query yields first;
                // no match returns null rather than throwing.
                if (IsAny(output) == false) { return null; }
                return output.First();
            }
        }
        /// <summary>
        /// The type parameter is named CmdEntrustRel, so it hides the entity type here and the
        /// method works for any sequence; a null sequence counts as empty.
        /// </summary>
        public static bool IsAny<CmdEntrustRel>(IEnumerable<CmdEntrustRel> data)
        {
            return data != null && data.Any();
        }

        public static CmdEntrustRel SelectCmdEntrustRelByRequestId(int request_id, string client_id)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("request_id", request_id);
                p.Add("client_id", client_id);

                // Same lookup as by cmd_id, keyed by the integer request_id instead, with the same
                // null result when nothing matches.
                var output = cnn.Query<CmdEntrustRel>("select * from cmdEntrustRel where request_id = @request_id and client_id = @client_id ", p);
                if (IsAny(output) == false) { return null; }
                return output.First();
            }
        }

        public static void saveCmdEntrustRel(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                // Nothing is returned, so the row can only be found again through the request_id
                // or cmd_id the caller already holds.
                cnn.Execute("insert into cmdEntrustRel (request_id,client_id,entrust_reference,entrust_code,entrust_bs,entrust_kp,entrust_amount,cmd_id,request_status,src_page_id,create_time,update_time) values (@request_id,@client_id,@entrust_reference,@entrust_code,@entrust_bs,@entrust_kp,@entrust_amount,@cmd_id,@request_status,@src_page_id,@create_time,@update_time)", cmdEntrustRel);
            }
        }

        public static void updateCmdEntrustRel(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                // Overwrites cmd_id, update_time and request_status on every row with this
                // request_id and client; other columns keep their stored values.
                cnn.Execute("update cmdEntrustRel set cmd_id=@cmd_id,update_time=@update_time,request_status=@request_status where request_id=@request_id and client_id = @client_id", cmdEntrustRel);
            }
        }

        public static void updateCmdEntrustRelByCmdId(CmdEntrustRel cmdEntrustRel)
        {
            using (IDbConnection cnn = new SQLiteConnection(LoadConnectionString()))
            {
                // Keyed by cmd_id instead, so every row of this client sharing that cmd_id gets
                // the same status and update_time, while cmd_id itself is left unchanged.
                cnn.Execute("update cmdEntrustRel set update_time=@update_time,request_status=@request_status where cmd_id=@cmd_id  and client_id = @client_id", cmdEntrustRel);
            }
        }


        private static string LoadConnectionString(string id = "DefaultDB")
        {
            // A missing "DefaultDB" entry makes the indexer return null and this line throw
            // NullReferenceException.
            return ConfigurationManager.ConnectionStrings[id].ConnectionString;
        }

        public static List<CmdEntrustRel> SelectUnDealCmdEntrustRelListByPageId(string src_page_id, int request_status, string client_id)
        {
            using (IDbConnection connection = new SQLiteConnection(LoadConnectionString()))
            {
                var p = new DynamicParameters();
                p.Add("src_page_id", src_page_id);
                p.Add("request_status", request_status);
                p.Add("client_id", client_id);
                var output = connection.Query<CmdEntrustRel>("select * from cmdEntrustRel where src_page_id=@src_page_id and request_status=@request_status and client_id=@client_id", p);
                // Returns null, not an empty list, when nothing matches, so callers must check for
                // null before iterating.
                if (IsAny(output) == false) { return null; }
                return output.ToList<CmdEntrustRel>();
            }
        }
    }


}
