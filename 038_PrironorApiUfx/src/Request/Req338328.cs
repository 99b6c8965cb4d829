/*
 * Describes one request to function 338328, which carries operator, client, account and
 * futures-contract fields along with paging inputs. A caller sets the properties and then calls
 * InitParams, which first declares sixteen fields on the given packer and then adds one value for
 * each field in the same order. The password is not packed as typed: it goes through Pwd, which
 * turns it into bytes and encodes them, and the result is packed as a raw field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq, so the request exposes a FunctionID and writes itself into a packer
    /// through InitParams.
    /// </summary>
    public class Req338328 : IApiReq
    {
        /// <summary>
        /// Settable identifier that nothing in this class reads or packs; it is only there for
        /// whoever uses the request through IApiReq.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 0-未知,1-柜台委托,2-外部委托,3-internet委托,4-营业部委托,5-电话委托,6-银行转帐,7-磁盘委托,8-约定委托   工作站插0-未知
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 节点IP地址MAC 等
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易单元代码
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户token
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 期货交易所代码
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 行权编号
        /// </summary>
        public int ExerciseNo { get; set; }

        /// <summary>
        /// 执行报告生成方式
        /// </summary>
        public char ExecReportType { get; set; }

        /// <summary>
        /// 排序方向  0:正序1:倒序
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte converts Password to bytes, and the result
        /// goes through Crypto.EncodeExCSharp, so the typed text itself never reaches the packer.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// Fixed function number for this request kind; it does not depend on any property value.
        /// </summary>
        public int FunctionID { get { return 338328; } }

        /// <summary>
        /// Every field is declared with a wire name, a type and the same two size arguments; each
        /// type matches its property, so char properties map to TYPE_CHAR, ints to TYPE_INT and
        /// strings to TYPE_STRING.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW because the value packed for it is the byte array from Pwd, not
            // a string.
            packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exercise_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exec_report_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The wire name is reqeust_num as written, and RequestNum supplies its value.
            packer.AddField("reqeust_num", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // The values follow the field list one for one and in the same order, so adding,
            // removing or moving a field above needs the same change here.
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is packed here instead of Password, which matches the raw type declared for the
            // password field.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuExchType);
            packer.AddValue(FutuCode);
            packer.AddValue(HedgeType);
            packer.AddValue(ExerciseNo);
            packer.AddValue(ExecReportType);
            packer.AddValue(SortDirection);
            // RequestNum and PositionStr are the paging pair from the property comments: how many
            // rows to request and the position string to start from.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);

        }
    }
}
