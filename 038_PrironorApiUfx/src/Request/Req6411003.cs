/*
 * Holds the inputs for function 6411003 and writes them into a T2 packer as a single row. A caller
 * fills the properties, reads FunctionID to choose the function, and passes a packer to
 * InitParams. InitParams first declares twelve fields by name and type, then appends twelve values
 * in the same order, so each value lines up with the field at the same position. The password is
 * kept as text and only becomes bytes when Pwd is read during packing.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req6411003 : IApiReq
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
        /// 资金账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Pwd is computed on every read and never stored. Password goes through
        /// Tool.PwdString2Byte and then Crypto.EncodeExCSharp, so any change to Password changes
        /// what InitParams sends.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }
        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        public string ExchangeType { get; set; }
        public string ConfirmId { get; set; }
        public int SessionNo { get; set; }
        public string EntrustOccasion { get; set; }
        public string EntrustReference { get; set; }

        public Req6411003() { }
        /// <summary>
        /// This is a constant function number that never depends on the property values.
        /// </summary>
        public int FunctionID { get { return 6411003; } }
        /// <summary>
        /// Each AddValue call pairs with the AddField call at the same position, using the matching
        /// C# type: int for TYPE_INT, char for TYPE_CHAR, string for TYPE_STRING and byte[] for
        /// TYPE_RAW. Add or remove a field in both lists at the same position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("operation_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This field is declared raw because its value is the byte array from Pwd, not the
            // Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding step at packing time.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustNo);
            // exchange_type is the twelfth declared field, so ExchangeType has to be the last
            // value added.
            packer.AddValue(ExchangeType);

        }
    }
}
