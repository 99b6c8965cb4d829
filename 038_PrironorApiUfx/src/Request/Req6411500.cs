/*
 * Holds the inputs for function 6411500, which its summary calls a futures combined query, and
 * writes them into a T2 packer as a single row. A caller sets the properties, uses FunctionID to
 * select the function, and passes a packer to InitParams. InitParams declares nine fields and then
 * adds nine values in the same order, so each value fills the field at its position. The password
 * text becomes bytes only when Pwd is read during packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货综合查询
    /// </summary>
    public class Req6411500 : IApiReq
    {
        /// <summary>
        /// 请求序号（就是用这个序号来发送命令的）
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Pwd is recomputed on each read from Password, through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp, and is never cached. Setting Password after packing does not
        /// change an already filled packer.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode { get; set; }
        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeFlag { get; set; }
        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        public Req6411500() { }
        /// <summary>
        /// This is a fixed function number that is independent of every property.
        /// </summary>
        public int FunctionID { get { return 6411500; } }
        /// <summary>
        /// The value order follows the AddField sequence, not the order the properties are declared
        /// in. For example, BranchNo and TradeUnit are added before OperatorNo here, although the
        /// properties list OperatorNo first. Any new field needs its AddField and its AddValue at
        /// the same position, with matching types.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("operation_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is raw bytes because its value is the byte array returned by Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd triggers the encoding of the current Password.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            // MoneyType is added last because money_type is the ninth and final declared field.
            packer.AddValue(MoneyType);

        }
    }
}
