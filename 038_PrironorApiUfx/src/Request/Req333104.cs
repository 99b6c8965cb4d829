/*
 * Builds the request for function 333104, a query of index-futures orders. Callers set the public
 * properties, FunctionID supplies the fixed function number, and InitParams declares fourteen
 * named fields on a packer and then appends one value per field in the same order. Every property
 * is a plain wrapper over its private field with no checks, so null strings and zero numbers reach
 * the packer unchanged. The password is never packed as text: the Pwd property turns it into
 * encoded bytes at the moment InitParams reads it.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能包含:股指期货委托查询
    /// 
    /// </summary>
    public class Req333104 : T2Conn.IApiReq
    {

        /// <summary>
        /// Stored for the caller, but InitParams does not write it into the packet.
        /// </summary>
        private int m_RequestID;


        private int m_OpBranchNo;


        private char m_OpEntrustWay;


        private string m_OpStation;


        /// <summary>
        /// Held here, but not among the fields InitParams packs.
        /// </summary>
        private string m_OperatorNo;


        /// <summary>
        /// Plain text kept in memory; only its encoded form, read through Pwd, goes into the
        /// packet.
        /// </summary>
        private string m_Password;


        private string m_UserToken;


        private string m_PtinvestAccount;


        private int m_BranchNo;


        private string m_TradeUnit;


        private string m_ExchangeType;


        private string m_StockCode;


        /// <summary>
        /// An unset char holds '\0', which is a different value from the character '0' that the
        /// summary asks for.
        /// </summary>
        private char m_QueryMode;


        private string m_PositionStr;


        private int m_RequestNum;


        private string m_EnExchangeType;


        /// <summary>
        /// Recomputed on every read: the string is turned into bytes by Tool.PwdString2Byte and
        /// those bytes are passed through Crypto.EncodeExCSharp. Changing Password later therefore
        /// changes what the next InitParams call sends.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }


        /// <summary>
        ///此次查询的请求序列号
        /// </summary>
        public int RequestID
        {
            get { return m_RequestID; }
            set { m_RequestID = value; }
        }


        /// <summary>
        ///柜员所属的分支机构代码
        /// </summary>
        public int OpBranchNo
        {
            get { return m_OpBranchNo; }
            set { m_OpBranchNo = value; }
        }


        /// <summary>
        ///发起本次请求的委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get { return m_OpEntrustWay; }
            set { m_OpEntrustWay = value; }
        }


        /// <summary>
        ///操作站点地址或 MAC 地址
        /// </summary>
        public string OpStation
        {
            get { return m_OpStation; }
            set { m_OpStation = value; }
        }


        /// <summary>
        ///进行本次查询的操作员代码
        /// </summary>
        public string OperatorNo
        {
            get { return m_OperatorNo; }
            set { m_OperatorNo = value; }
        }


        /// <summary>
        ///操作员交易密码
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }


        /// <summary>
        ///用于校验该操作员是否已经登录
        /// </summary>
        public string UserToken
        {
            get { return m_UserToken; }
            set { m_UserToken = value; }
        }


        /// <summary>
        ///投资账户的编号
        /// </summary>
        public string PtinvestAccount
        {
            get { return m_PtinvestAccount; }
            set { m_PtinvestAccount = value; }
        }


        /// <summary>
        ///股票账户所属的分支机构代码
        /// </summary>
        public int BranchNo
        {
            get { return m_BranchNo; }
            set { m_BranchNo = value; }
        }


        /// <summary>
        ///此次委托代码所属的交易单元
        /// </summary>
        public string TradeUnit
        {
            get { return m_TradeUnit; }
            set { m_TradeUnit = value; }
        }


        /// <summary>
        ///用于指定进行本次查询所在的市场
        /// </summary>
        public string ExchangeType
        {
            get { return m_ExchangeType; }
            set { m_ExchangeType = value; }
        }


        /// <summary>
        ///用于指定要查询股票的证券代码
        /// </summary>
        public string StockCode
        {
            get { return m_StockCode; }
            set { m_StockCode = value; }
        }


        /// <summary>
        ///目前未启用。
        /// 
        /// 查询方式:查询时请务必传0
        /// 
        /// 
        /// </summary>
        public char QueryMode
        {
            get { return m_QueryMode; }
            set { m_QueryMode = value; }
        }


        /// <summary>
        ///定位串;目前未启用。
        /// </summary>
        public string PositionStr
        {
            get { return m_PositionStr; }
            set { m_PositionStr = value; }
        }


        /// <summary>
        ///送入行数,可以控制多次返回（最后一次返回实际的行数）。
        /// 
        /// 可不填
        /// </summary>
        public int RequestNum
        {
            get { return m_RequestNum; }
            set { m_RequestNum = value; }
        }


        /// <summary>
        ///填写交易所类型 0－ 默认全部(上交所和深交所) 9-中金所
        /// 
        /// 目前只支持中金所
        /// </summary>
        public string EnExchangeType
        {
            get { return m_EnExchangeType; }
            set { m_EnExchangeType = value; }
        }


        public int FunctionID
        {
            // Constant function number; it does not depend on any property.
            get { return 333104; }
        }


        /// <summary>
        /// Two-step fill: all field definitions are added before any value, and values are matched
        /// to fields by position. The AddValue list must keep exactly the count and order of the
        /// AddField list.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Each wire type must agree with the C# type passed later: int properties use
            // TYPE_INT, char properties TYPE_CHAR, strings TYPE_STRING, and the encoded password
            // TYPE_RAW.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw because Pwd yields a byte array rather than a string.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // Values follow the declaration order above. Swapping two lines here would put each
            // value under the wrong name; for example, moving BranchNo up one line would place it
            // under op_entrust_way.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            // Reading Pwd here triggers the encoding, so Password has to be set before InitParams
            // runs.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(StockCode);
            packer.AddValue(QueryMode);
            packer.AddValue(PositionStr);
            // If the caller never set a row count, zero is sent.
            packer.AddValue(RequestNum);
            packer.AddValue(EnExchangeType);
        }


    }
}
