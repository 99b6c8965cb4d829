/*
 * Builds the request for function 338511, which carries a strategy order: user, trade address,
 * strategy type, product account, combination, trader, exchange, code, side, amount, price and an
 * extra raw parameter. The caller fills the fields, then InitParams writes them into a T2 packer.
 * It declares all field names and types first and then adds the values in the same order.
 * RequestID and OpStation are kept on the object, but InitParams does not write them.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 自动生成的请求类
    /// </summary>
    public class Req338511 : Prironor.Api.Ufx.T2Conn.IApiReq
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
        /// 交易所代码
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 委托代码
        /// </summary>
        public string EntrustCode;

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs;

        /// <summary>
        /// Order quantity. It is sent as the order_amount double field, the same wire name that
        /// 338512 uses for its OrderVolume.
        /// </summary>
        public double EntrustAmount;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice;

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
        public int FunctionID { get => 338511; }

        /// <summary>
        /// 参数序列化
        /// </summary>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Every declaration comes before any value. Because the AddValue calls below carry no
            // names, the Nth value fills the Nth declared field, so the two lists must change
            // together.
            packer.AddField("user_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("tradeaddress", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("strtegy_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("order_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // EntrustBs is a single char, so the side is declared as TYPE_CHAR rather than as a
            // string. Whatever char the caller sets is sent without a check here.
            packer.AddField("order_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("order_amount", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("order_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // The raw field's length is read from ExtraParamLen at this point, during declaration,
            // while its bytes come later from ExtraParam. Both must therefore be set by the caller
            // before InitParams runs.
            packer.AddFieldRaw("chEntrustProp", ExtraParamLen);

            // Values follow the declaration order above one for one. For example, EntrustCode is
            // eighth here, matching order_code as the eighth declared field. Moving either line
            // alone would put a value under the wrong name.
            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            packer.AddValue(StrategyType);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustAmount);
            packer.AddValue(EntrustPrice);
            // ExtraParam goes last, matching chEntrustProp as the last declared field.
            packer.AddValue(ExtraParam);
        }
    }
}
