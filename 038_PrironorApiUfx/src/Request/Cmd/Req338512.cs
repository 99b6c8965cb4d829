/*
 * Builds the request for function 338512, which carries a strategy command: user, trade address,
 * strategy type, command name, product account, combination, trader, an order volume and price,
 * and an extra raw parameter. InitParams declares the fields on the packer and then adds the
 * values in matching order. Unlike 338511, it has no exchange, code or side fields, and it puts
 * cmd_id right after the strategy type.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 自动生成的请求类
    /// </summary>
    public class Req338512 : Prironor.Api.Ufx.T2Conn.IApiReq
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
        /// 命令名称
        /// </summary>
        public string CmdID;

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
        /// 指令委托数量
        /// </summary>
        public double OrderVolume;

        /// <summary>
        /// 指令委托价格
        /// </summary>
        public double OrderPrice;

        /// <summary>
        /// 额外参数长度
        /// </summary>
        public int ExtraParamLen;

        /// <summary>
        /// 额外参数内容
        /// </summary>
        public byte[] ExtraParam;

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get => 338512; }

        /// <summary>
        /// 参数序列化
        /// </summary>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // The ten declarations here are matched by position with the ten AddValue calls below,
            // so a field added or moved must have its value added or moved to the same place.
            packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("tradeaddress", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("strtegy_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // cmd_id is declared fourth, so CmdID is added fourth among the values as well.
            packer.AddField("cmd_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // OrderVolume goes out under the order_amount name and OrderPrice under order_price,
            // both as doubles.
            packer.AddField("order_amount", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("order_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // This field is declared last, and its length is taken from ExtraParamLen as it stands
            // when InitParams is called. ExtraParam supplies the bytes as the final value.
            packer.AddFieldRaw("chEntrustProp", ExtraParamLen);

            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            packer.AddValue(StrategyType);
            packer.AddValue(CmdID);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            // The volume is added in the position of order_amount, eighth among the declarations.
            packer.AddValue(OrderVolume);
            packer.AddValue(OrderPrice);
            // The last value matches chEntrustProp, the last declared field.
            packer.AddValue(ExtraParam);
        }
    }
}
