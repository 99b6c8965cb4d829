/*
 * Links a request and a command id to an order's code, amount and status, with times kept as
 * strings.
 */
using System.Data.SQLite;
using Dapper;

namespace GALRONOR.DBAccess
{
    public class CmdEntrustRel
    {
        public int request_id { get; set; }
        public string client_id { get; set; }
        public string entrust_reference { get; set; }
        /// <summary>
        /// These are chars, so unset they hold '\0', and they differ from the int entrust_bs in
        /// StrategyRecord.
        /// </summary>
        public char entrust_kp { get; set; }
        public char entrust_bs { get; set; }
        public string entrust_code { get; set; }
        public double entrust_amount { get; set; }
        public string cmd_id { get; set; }
        public string create_time { get; set; }
        public string update_time { get; set; }
        public string src_page_id { get; set; }
        public int request_status { get; set; }
    }

}
