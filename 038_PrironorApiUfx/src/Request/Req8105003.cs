using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (委托撤单).
    /// <br>
    /// 功能描述
    /// <br>
    /// 对委托进行撤单请求
    /// </summary>
    public class Req8105003 : IApiReq
    {
        /// <summary>
        /// 用户自编，用于请求和应答的异步匹配，服务器响应注意回写
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 柜台内机构号的配号
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式 (1:柜台 2:远程 3:网站)
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点地址 1.柜面填网点 2.电话填网点中心 3.网站填网站IP
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 机构号 客户归属的银行机构号
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易单元 柜员归属的交易单元
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 柜员编号
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// Licence: NotNull
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型 (PwdType) 0:加密口令 1:母密文 (柜面需要填1，并且密码上送密文时，需要将密文转成16进制字符串形式，切记)
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 网站上送用于防止伪造请求的标识；网站上送UserToken，填写网站用户登录密钥
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 交易所交易员代码
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 交易所分配的股东账户或者仓单注册代码
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 券商编号
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 接入方式 0：书面委托 1：电话委托 3：自助委托 4：手机委托 6：柜台委托 7：网上委托 8：第三方发起 9：其他
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 资金账户 交易所或银行分配的账户
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 交易所类型 上期所：Q，中金所:K,郑州：Z,能源：N,大连：C
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 委托序号，当与撤单引用不同时以它为准
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 自制外部委托引用，对应主推的应答里的
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// 自制会话编号，对应主推的应答里的ZpSessionId
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        /// 撤单引用，保留此引用，在查询委托定位使用，必须唯一，可以用委托引用，也可以用其他16位可转化为数字格式的整数
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string WithdrawReference { get; set; }
        /// <summary>
        /// 确认ID，当中间开关合约检查时，由上一次检查时的应答返回
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 初始日期
        /// <br>
        /// Licence: NotNull
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// Encrypted bytes are rebuilt from Password on every read, so the packer always gets the
        /// current password rather than a cached copy. The result is sent as the raw "password"
        /// field, not as text.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }

        /// <summary>
        /// The function number picks the cancel-order service on the counter, and the field layout
        /// below is tied to it.
        /// </summary>
        public int FunctionID { get { return 8105003; } }

        /// <summary>
        /// Declares the field layout for function 8105003 first, then supplies one row of values in
        /// the same order. The t2 handler parameter is optional and is not used here.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field shares the same width and scale arguments; only the name and type
            // differ. A field's name and type must match what the counter expects for this
            // function, or the request is rejected or misread.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This is the only TYPE_RAW field, matching the byte array that Pwd returns. Declaring
            // it as a string would not fit the encrypted bytes.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fout_trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("product_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fout_broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Per the property notes, entrust_no wins when it disagrees with the withdraw
            // reference, so it should point at the order actually being cancelled.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Together with zp_session_id, this carries the self-made references that come back in
            // pushed replies, which lets the cancel match an order tracked by those values.
            packer.AddField("zp_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("zp_session_id", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("withdraw_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Values must be added in exactly the same order as the AddField calls above, because
            // each value fills the next declared field. Reordering, adding or dropping one on
            // either side shifts every later value into the wrong field and type.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.OperatorNo);
            // Pwd is read here rather than Password, so the value sent is the encrypted form.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.BrokerId);
            packer.AddValue(this.AccessPlatType);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.ExchangeType);
            // The int values declared as TYPE_INT must stay ints. Passing a char or string here
            // would not match the declared type.
            packer.AddValue(this.EntrustNo);
            packer.AddValue(this.PtEntrustReference);
            packer.AddValue(this.PtSessionNo);
            packer.AddValue(this.WithdrawReference);
            packer.AddValue(this.ConfirmId);
            packer.AddValue(this.InitDate);
        }
    }
}
