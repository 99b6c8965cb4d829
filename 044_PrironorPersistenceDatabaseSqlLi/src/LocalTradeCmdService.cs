using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Persistence.Database.SqlLite
{
    /// <summary>
    /// 本地指令框架的交易指令及其腿委托操作（tradecmd、tradecmdentrust表）。
    /// </summary>
    /// <remarks>
    /// The commands of every day share one table: InitDate records the trading day, and the
    /// command query lists that day's commands only, as the frame's new daily table would hold
    /// them. A command's position string is its id; a leg order's is its row number.
    /// </remarks>
    public class LocalTradeCmdService
    {
        private const string CmdTable = "tradecmd";
        private const string EntrustTable = "tradecmdentrust";

        /// <summary>
        /// 各更新方式改的列；UpdateTradeCmd改除指令ID、交易日、序号和定位串外的各列
        /// </summary>
        private static readonly string[] PriceColumns = { "EntrustPrice", "UpdateTime" };
        private static readonly string[] RunStatusColumns = { "RunStatus", "StrategyStatus", "CancelAmount", "Message", "UpdateTime" };
        private static readonly string[] KeptColumns = { "InitDate", "Sequence", "PositionStr" };

        private static LocalTradeCmdService _instance;

        private int _tradingDay;

        public static LocalTradeCmdService GetInstance()
        {
            if (_instance == null)
            {
                _instance = new LocalTradeCmdService();
            }
            return _instance;
        }

        private static SQLiteConnection Conn()
        {
            return SqlService.GetInstance().GetConnByThreadId(Thread.CurrentThread.ManagedThreadId.ToString());
        }

        /// <summary>
        /// 保存新指令，没有定位串时以指令ID为定位串；无账户、无指令ID或无连接时返回-1
        /// </summary>
        public int AddTradeCmd(string account, TradeCmd cmd)
        {
            SQLiteConnection conn = Conn();
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(cmd.CmdId) || conn == null)
            {
                return -1;
            }
            if (string.IsNullOrEmpty(cmd.PositionStr))
            {
                cmd.PositionStr = cmd.CmdId;
            }
            return SqlRows.Insert(conn, CmdTable, account, cmd) == 1 ? 0 : -1;
        }

        /// <summary>
        /// 按更新方式：InitDate记下交易日；SetAllStop把账户下未停止的指令置为停止并写明原因；
        /// 其余更新账户下该指令的相应列，指令不存在时返回-1
        /// </summary>
        public int UpdateTradeCmd(string account, CmdUpdateParam update)
        {
            SQLiteConnection conn = Conn();
            if (conn == null)
            {
                return -1;
            }
            if (update.UpdateType == UpdateType.InitDate)
            {
                _tradingDay = (int)update.Param;
                return 0;
            }
            if (update.UpdateType == UpdateType.SetAllStop)
            {
                using (SQLiteCommand command = new SQLiteCommand("update tradecmd set RunStatus = @stoped, Message = @message where account = @account and RunStatus <> @stoped", conn))
                {
                    command.Parameters.AddWithValue("@stoped", (int)CmdRunStatus.Stoped);
                    command.Parameters.AddWithValue("@message", "客户端重启，指令停止");
                    command.Parameters.AddWithValue("@account", account);
                    command.ExecuteNonQuery();
                }
                return 0;
            }
            TradeCmd cmd = update.Param as TradeCmd;
            if (string.IsNullOrEmpty(account) || cmd == null)
            {
                return -1;
            }
            IEnumerable<string> columns = update.UpdateType == UpdateType.UpdateTradeCmdPrice ? PriceColumns
                : update.UpdateType == UpdateType.UpdateTradeCmdRunStatus ? RunStatusColumns
                : SqlRows.Columns(conn, CmdTable).Except(KeptColumns, StringComparer.OrdinalIgnoreCase);
            return SqlRows.Update(conn, CmdTable, account, cmd, "CmdId", columns) == 1 ? 0 : -1;
        }

        /// <summary>
        /// 交易日最大的指令序号，没有指令时为0
        /// </summary>
        public int GetLastCmdSequence(int initDate)
        {
            using (SQLiteCommand command = new SQLiteCommand("select ifnull(max(Sequence), 0) from tradecmd where InitDate = @initDate", Conn()))
            {
                command.Parameters.AddWithValue("@initDate", initDate);
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// 查询账户当日的指令：定位串之后按定位串顺序至多ReqNum条（不大于0时不限），指令ID不空时只查该指令
        /// </summary>
        public List<TradeCmd> SelectTradeCmd(string account, QryCmdAddition addition)
        {
            return SqlRows.Select(Conn(), () => new TradeCmd(),
                "select * from tradecmd where account = @account and (@cmdId = '' or CmdId = @cmdId) and (@day = 0 or InitDate = @day) and PositionStr > @position order by PositionStr limit @num",
                "@account", account, "@cmdId", addition.CmdId ?? "", "@day", _tradingDay, "@position", addition.PositionStr ?? "", "@num", addition.ReqNum > 0 ? addition.ReqNum : -1);
        }

        /// <summary>
        /// 保存腿委托：账户下同一子指令的委托已存时更新它（状态、成交和撤单随回报而变），否则新增；
        /// 无账户、无指令ID或无连接时返回-1
        /// </summary>
        public int AddLegEntrust(string account, CmdLegEntrustInfo leg)
        {
            SQLiteConnection conn = Conn();
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(leg.CmdId) || conn == null)
            {
                return -1;
            }
            if (SqlRows.Update(conn, EntrustTable, account, leg, "ChildCmdId", SqlRows.Columns(conn, EntrustTable)) == 0)
            {
                SqlRows.Insert(conn, EntrustTable, account, leg);
            }
            return 0;
        }

        /// <summary>
        /// 查询账户下指令的腿委托：定位串（行号）之后至多ReqNum条（不大于0时不限），指令ID为空时查全部指令的
        /// </summary>
        public List<CmdLegEntrustInfo> SelectLegEntrust(string account, QryCmdAddition addition)
        {
            long position;
            long.TryParse(addition.PositionStr, out position);
            return SqlRows.Select(Conn(), () => new CmdLegEntrustInfo(),
                "select *, id as PositionStr from tradecmdentrust where account = @account and (@cmdId = '' or CmdId = @cmdId) and id > @position order by id limit @num",
                "@account", account, "@cmdId", addition.CmdId ?? "", "@position", position, "@num", addition.ReqNum > 0 ? addition.ReqNum : -1);
        }
    }
}
