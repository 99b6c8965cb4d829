/*
 * Builds the request for function 338513, which sends a run status for a named strategy command.
 * It carries the user, trade address, strategy type, product account, combination, trader and
 * trading account. InitParams declares nine fields on the packer and then adds nine values in the
 * same order. There is no raw field here, so no length has to be set before packing. RequestID and
 * OpStation stay on the object and are not packed.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 自动生成的请求类
    /// </summary>
    public class Req338513 : Prironor.Api.Ufx.T2Conn.IApiReq
    {
        private int _RequestID;
        /// <summary>
        /// 请求唯一标识
        /// </summary>
        public int RequestID { get => _RequestID; set => _RequestID = value; }

        private string _OpStation;
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get => _OpStation; set => _OpStation = value; }

        private string _TradeAddress;
        /// <summary>
        /// 交易地址
        /// </summary>
        public string TradeAddress { get => _TradeAddress; set => _TradeAddress = value; }

        private string _UserID;
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID { get => _UserID; set => _UserID = value; }

        /// <summary>
        /// 策略类型
        /// </summary>
        public string StrategyType;

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount;

        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo;

        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId;

        /// <summary>
        /// 交易账户
        /// </summary>
        public string AccountID;

        /// <summary>
        /// 命令名称
        /// </summary>
        public string CmdID;

        /// <summary>
        /// 命令运行状态
        /// </summary>
        public char CmdRunStatus;

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get => 338513; }

        /// <summary>
        /// 参数序列化
        /// </summary>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // All nine declarations come before any value, because the values that follow carry no
            // names and are matched to fields only by position.
            packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("tradeaddress", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("strtegy_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // account_id and cmd_id are declared seventh and eighth. These are the positions
            // AccountID and CmdID take among the values.
            packer.AddField("account_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cmd_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // CmdRunStatus is a single char and is declared as TYPE_CHAR. Its allowed values are
            // not checked in this class, so whatever the caller sets is sent.
            packer.AddField("cmd_run_status", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Each value fills the field at the same position above, from UserID as user_id
            // through CmdRunStatus as cmd_run_status.
            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            packer.AddValue(StrategyType);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            packer.AddValue(AccountID);
            packer.AddValue(CmdID);
            packer.AddValue(CmdRunStatus);
        }
    }
}
