/*
 * Builds the request for function 339853 and writes it into a packer as one row. The caller sets
 * the plain auto-properties and then calls InitParams, which first declares nineteen named, typed
 * fields and then appends nineteen values in the same order. Password is never packed itself: the
 * Pwd getter converts it to bytes and encodes it, and that byte array fills the raw pwd field.
 * RequestID is also left out of the row, and FunctionID is a fixed number.
 */
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 获取客户所有成交历史
    /// </summary>
    public class Req339853 : Prironor.Api.Ufx.T2Conn.IApiReq
    {

        /// <summary>
        /// RequestID
        /// </summary>
        public int RequestID
        {
            // InitParams never writes this value, so it stays on the request object with the
            // caller.
            get;
            set;
        }

        /// <summary>
        /// 操作人营业部
        /// </summary>
        public int OpBranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay
        {
            // An unset char defaults to '\0', and that value is packed as it is.
            get;
            set;
        }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation
        {
            get;
            set;
        }

        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId
        {
            get;
            set;
        }

        /// <summary>
        /// 资金帐户
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            // Plain text that is only read through Pwd. InitParams never adds this string to the
            // packer.
            get;
            set;
        }

        /// <summary>
        /// 资金密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Nothing is cached: each read converts the current Password to bytes and then
                // encodes those bytes. A Password changed after an earlier read therefore yields a
                // new result on the next read.
                return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 用户凭证
        /// </summary>
        public string UserToken
        {
            get;
            set;
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate
        {
            // An unset int is packed as 0. BeginDate and EndDate are passed without any range or
            // order check between them.
            get;
            set;
        }

        /// <summary>
        /// 截止日期
        /// </summary>
        public int EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// 交易类型
        /// </summary>
        public string FutuExchType
        {
            get;
            set;
        }

        /// <summary>
        /// 期货资金帐户
        /// </summary>
        public string FuturesAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 合约
        /// </summary>
        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode
        {
            // QueryMode, QueryDirection and SortDirection are each packed as TYPE_CHAR, so any
            // single char value is accepted here.
            get;
            set;
        }

        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection
        {
            get;
            set;
        }

        /// <summary>
        /// 请求记录数
        /// </summary>
        public int RequestNum
        {
            // Packed as given, with no bounds check. An unset value is sent as 0.
            get;
            set;
        }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType
        {
            get;
            set;
        }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            // Passed straight to AddValue as the last value of the row, with no null or length
            // check in this class.
            get;
            set;
        }

        /// <summary>
        /// get Method
        /// </summary>
        public int FunctionID
        {
            get
            {
                // A constant that does not depend on any property value.
                return 339853;
            }
        }

        /// <summary>
        /// initial parameters
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">数据处理器</param>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Every field is declared before any value is added. Each declared type matches its
            // property: ints use TYPE_INT, chars use TYPE_CHAR, strings use TYPE_STRING, and the
            // Pwd byte array uses TYPE_RAW. All nineteen fields pass the same two numeric
            // arguments.
            packer.AddField("op_branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared raw because its value is the encoded byte array from Pwd, not text.
            packer.AddField("pwd", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_exch_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_mode", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_direction", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_product_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // AddValue takes no field name, so values bind to fields by position. This list must
            // keep exactly the order of the AddField calls above; for example, Pwd is seventh in
            // both lists. A new field needs its value inserted at the same index.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding at pack time, using whatever Password holds at
            // that moment.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(QueryMode);
            packer.AddValue(QueryDirection);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(FutuProductType);
            // This completes the row with nineteen values, one for each declared field.
            packer.AddValue(PositionStr);
        }

    }
}
