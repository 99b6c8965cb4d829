/*
 * Builds the request for function 8106000 from settable operator, account and currency values,
 * which InitParams writes into a T2 packer. It first declares ten fields named by str2_reqitem,
 * then adds ten values in the same order, so each value matches its declared field by position.
 * The password goes out as raw bytes produced by Pwd, not as the plain Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Log;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 账户间资金转账
    /// </summary>
    public partial class Req8106000 : T2Conn.IApiReq
    {
        /// <summary>
        /// RequestID is stored here but is not among the values that InitParams adds to the packer.
        /// </summary>
        private int request_id;
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            get { return this.request_id; }
            set { this.request_id = value; }
        }
        private int op_branch_no;
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            get { return this.op_branch_no; }
            set { this.op_branch_no = value; }
        }
        private char op_entrust_way;
        /// <summary>
        /// 记录下单的设备类型，主要是根据后续统计指标的维度，分析各个设备产生的指标数据
        /// </summary>
        public char OpEntrustWay
        {
            get { return this.op_entrust_way; }
            set { this.op_entrust_way = value; }
        }
        private string op_station;
        /// <summary>
        /// 此字段为登陆 UF 系统是检查 MAC 地址或者硬盘号
        /// </summary>
        public string OpStation
        {
            get { return this.op_station; }
            set { this.op_station = value; }
        }
        private string operator_no;
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo
        {
            get { return this.operator_no; }
            set { this.operator_no = value; }
        }
        private string password;
        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }
        /// <summary>
        /// 登录密码
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every read from the current password, by converting the string with
            // PwdString2Byte and passing the bytes to Crypto.EncodeExCSharp, so a later change to
            // Password changes what gets packed.
            get { return Crypto.EncodeExCSharp(password.PwdString2Byte()); }
        }
        private string user_token;
        /// <summary>
        /// 开机密钥(core 产生的用户令牌加密)
        /// </summary>
        public string UserToken
        {
            get { return this.user_token; }
            set { this.user_token = value; }
        }
        private int branch_no;
        /// <summary>
        /// 营业部（10 个字符）
        /// </summary>
        public int BranchNo
        {
            get { return this.branch_no; }
            set { this.branch_no = value; }
        }
        private string trader_account;
        /// <summary>
        /// 具体是哪一笔的资产账户
        /// </summary>
        public string TraderAccount
        {
            get { return this.trader_account; }
            set { this.trader_account = value; }
        }
        private string money_type;
        /// <summary>
        /// 币种 0：人民币 1：港币 2：美元
        /// </summary>
        public string MoneyType
        {
            get { return this.money_type; }
            set { this.money_type = value; }
        }
        private string trader_id;
        /// <summary>
        /// 账户 id
        /// </summary>
        public string TraderId
        {
            get { return this.trader_id; }
            set { this.trader_id = value; }
        }
        public int FunctionID
        {
            // Constant function number for this request type; it does not depend on any field
            // values.
            get { return 8106000; }
        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //add request params info
            packer.AddField(str2_reqitem[0], T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Each field's declared type must fit the value added at the same position below:
            // index 1 is CHAR for the char OpEntrustWay, and indices 0 and 6 are INT for the int
            // branch numbers.
            packer.AddField(str2_reqitem[1], T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(str2_reqitem[2], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(str2_reqitem[3], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // RAW is the type for the byte array that Pwd returns, not for the plain Password
            // string.
            packer.AddField(str2_reqitem[4], T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(str2_reqitem[5], T2PackerFieldType.TYPE_STRING,16000000, 4);
            packer.AddField(str2_reqitem[6], T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(str2_reqitem[7], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(str2_reqitem[8], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(str2_reqitem[9], T2PackerFieldType.TYPE_STRING, 16000000, 4);
            //pack request params
            packer.AddValue(OpBranchNo);
            // Values continue the order of the field declarations one-for-one after OpBranchNo, so
            // moving a line in either list would pair values with the wrong field names or types.
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // Reading Pwd here encodes whatever Password holds at packing time, so Password must
            // be set before InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(MoneyType);
            packer.AddValue(TraderId);
        }
    }
}
