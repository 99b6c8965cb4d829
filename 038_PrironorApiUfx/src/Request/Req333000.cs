/*
 * Holds the inputs of request 333000 and writes twelve of them into a T2 packer. A caller sets the
 * properties, then InitParams declares twelve fields and adds one value for each, in the same
 * order, reading the properties at that moment. The password travels as raw bytes: the Pwd getter
 * converts Password to bytes and encodes them with Crypto.EncodeExCSharp. A separate password_type
 * char is sent right after it. The packed order is set only by InitParams; the order of the fields
 * and properties in the class has no effect. Unset properties are packed as 0, '\0' or null.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each instance carries one call's values in its own fields, with nothing static or shared
    /// between instances.
    /// </summary>
    public class Req333000: IApiReq
    {
        #region InBizParams
        /// <summary>
        /// 请求编号
        /// </summary>
        private int m_RequestID;
        /// <summary>
        /// 操作分支机构
        /// </summary>
        private int m_OpBranchNo;
        /// <summary>
        /// 操作委托方式
        /// </summary>
        private char m_OpEntrustWay;
        /// <summary>
        /// 操作站点
        /// </summary>
        private string m_OpStation;
        /// <summary>
        /// 分支机构
        /// </summary>
        private int m_BranchNo;
        /// <summary>
        /// PT交易账户
        /// </summary>
        private string m_PtinvestAccount;
        /// <summary>
        /// 交易单元
        /// </summary>
        private string m_TradeUnit;
        /// <summary>
        /// 操作员号
        /// </summary>
        private string m_OperatorNo;
        /// <summary>
        /// 登录密码
        /// </summary>
        private string m_Password;
        /// <summary>
        /// 登录密码类型
        /// </summary>
        private char m_PasswordType;
        /// <summary>
        /// 用户令牌
        /// </summary>
        private string m_UserToken;
        /// <summary>
        /// 交易属性
        /// </summary>
        private string m_PtEntrustProp;
        /// <summary>
        /// 委托属性
        /// </summary>
        private string m_EntrustProp;
        /// <summary>
        /// 交易市场
        /// </summary>
        private string m_ExchangeType;
        /// <summary>
        /// 委托类别
        /// </summary>
        private char m_EntrustType;
        /// <summary>
        /// 证券代码
        /// </summary>
        private string m_StockCode;
        /// <summary>
        /// 委托方向
        /// </summary>
        private char m_EntrustBs;

        /// <summary>
        /// Derived on every read and never cached: Password goes through Tool.PwdString2Byte and
        /// then Crypto.EncodeExCSharp. InitParams reads it once, so the bytes packed reflect
        /// Password as it stands at that call.
        /// </summary>
        public byte[] Pwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            // NoInlining, used on each accessor here, keeps the JIT from inlining the accessor
            // into its callers; the body only reads or writes the backing field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_RequestID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_RequestID = value; }
        }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            // An int packed first under op_branch_no as TYPE_INT; it is 0 if never set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_OpBranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_OpBranchNo = value; }
        }

        /// <summary>
        /// 操作委托方式
        /// </summary>
        public char OpEntrustWay
        {
            // A char sent under a TYPE_CHAR field; if never assigned it is '\0'.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_OpEntrustWay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_OpEntrustWay = value; }
        }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_OpStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_OpStation = value; }
        }

        /// <summary>
        /// PT交易账户
        /// </summary>
        public string PtinvestAccount
        {
            // Declared here before BranchNo, but packed eleventh, after exchange_type. Only the
            // sequence inside InitParams decides where it goes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_PtinvestAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_PtinvestAccount = value; }
        }

        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo
        {
            // The fourth value, under branch_no, kept apart from OpBranchNo, which fills the first
            // field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_BranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_BranchNo = value; }
        }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_TradeUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_TradeUnit = value; }
        }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_OperatorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_OperatorNo = value; }
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password
        {
            // Plain text kept on the object; the packer receives only the encoded byte array from
            // Pwd, never this string.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_Password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_Password = value; }
        }

        /// <summary>
        /// 登录密码类型
        /// </summary>
        public char PasswordType
        {
            // A char sent right after the encoded password under password_type. It is '\0' when
            // not set, and nothing here checks it against Password.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_PasswordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_PasswordType = value; }
        }

        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_UserToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_UserToken = value; }
        }

        /// <summary>
        /// 交易属性
        /// </summary>
        public string PtEntrustProp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_PtEntrustProp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_PtEntrustProp = value; }
        }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp
        {
            // Packed ninth under entrust_prop as a string. PtEntrustProp is a separate property
            // and has its own field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_EntrustProp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_EntrustProp = value; }
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType
        {
            // Sent tenth as a TYPE_STRING field; null if the caller never assigns it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_ExchangeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_ExchangeType = value; }
        }

        /// <summary>
        /// 委托类别
        /// </summary>
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_EntrustType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_EntrustType = value; }
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode
        {
            // The twelfth and last value, matching stock_code, the last field declared in
            // InitParams.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_StockCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_StockCode = value; }
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_EntrustBs; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_EntrustBs = value; }
        }

        /// <summary>
        /// Always 333000, with no setter and no backing field, and the same for every instance.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return 333000; }
        }
        #endregion

        /// <summary>
        /// Works in two passes over the packer: twelve field declarations, then twelve values. The
        /// nth value belongs to the nth field, so both lists must change together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These AddField calls fix the column order. Every field gets the same trailing
            // arguments, 16000000 and 4.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // password is TYPE_RAW because it receives the byte array from Pwd, while
            // password_type below stays a plain TYPE_CHAR.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // ptinvest_account is declared after exchange_type here, so its value must be added
            // after ExchangeType below as well.
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are added in exactly the field order above. OpBranchNo goes to op_branch_no,
            // Pwd (sixth) to password, and PasswordType (seventh) to password_type. Swapping two
            // lines would put a value under the wrong name, or under a field of the wrong type.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            // Reading Pwd here performs the encoding, so Password must be assigned before
            // InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustProp);
            packer.AddValue(ExchangeType);
            // PtinvestAccount sits eleventh to match ptinvest_account in the field list, even
            // though the class declares it earlier.
            packer.AddValue(PtinvestAccount);
            packer.AddValue(StockCode);
        }
    }
}
