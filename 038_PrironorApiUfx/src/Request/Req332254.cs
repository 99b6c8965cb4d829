/*
 * Holds the inputs of request 332254 and writes eight of them into a T2 packer. A caller sets the
 * properties first. InitParams then declares eight fields on the packer and adds one value for
 * each, in the same order, reading the properties at that moment. The password is never packed as
 * text: the Pwd getter converts Password to bytes and encodes them with Crypto.EncodeExCSharp, and
 * that result fills a raw field. Nothing is checked here, so a property that was never set is
 * packed with its default value: 0, '\0' or null.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Each instance holds the values for one call in plain instance fields, with no static or
    /// shared state; a fresh instance starts with every field at its default.
    /// </summary>
    public class Req332254: IApiReq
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
        /// 操作员号
        /// </summary>
        private string m_OperatorNo;
        /// <summary>
        /// 登录密码
        /// </summary>
        private string m_Password;
        /// <summary>
        /// 用户令牌
        /// </summary>
        private string m_UserToken;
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
        /// 币种
        /// </summary>
        private string m_MoneyType;
        /// <summary>
        /// 定位串
        /// </summary>
        private string m_PositionStr;
        /// <summary>
        /// 请求数量
        /// </summary>
        private int m_RequestNum;

        /// <summary>
        /// Worked out again on every read and never stored: Password goes through
        /// Tool.PwdString2Byte and then Crypto.EncodeExCSharp. If Password changes, the next read
        /// changes too. InitParams reads it exactly once.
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
            // As on every accessor in this class, NoInlining stops the JIT from inlining the
            // getter or setter into callers; the accessor itself only stores or returns the
            // backing field.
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
            // An int that InitParams sends as the first value, under a TYPE_INT field; it is 0 if
            // never set.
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
            // A char, packed into a TYPE_CHAR field, so the C# type and the declared field type
            // agree; it is '\0' if never set.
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
            // A string that is null until set and is handed to AddValue unchanged, with no
            // trimming or length check.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_OpStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_OpStation = value; }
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
            // Plain text held in memory; the packer receives only the encoded bytes that Pwd
            // derives from it, never this string itself.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_Password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_Password = value; }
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
        /// 分支机构
        /// </summary>
        public int BranchNo
        {
            // Packed as the fourth value under branch_no, separately from OpBranchNo, which fills
            // op_branch_no.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_BranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_BranchNo = value; }
        }

        /// <summary>
        /// PT交易账户
        /// </summary>
        public string PtinvestAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_PtinvestAccount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_PtinvestAccount = value; }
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
        /// 币种
        /// </summary>
        public string MoneyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_MoneyType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_MoneyType = value; }
        }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_PositionStr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_PositionStr = value; }
        }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return m_RequestNum; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            { m_RequestNum = value; }
        }

        /// <summary>
        /// Read-only and fixed at 332254 for every instance, with no backing field; the number is
        /// the same one the class name carries.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return 332254; }
        }
        #endregion

        /// <summary>
        /// Builds the request in two passes: first every field name and type, then every value. The
        /// positions in the two passes must line up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The order of these AddField calls sets the column order. Every call passes the same
            // two trailing numbers, 16000000 and 4.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because its value is the byte array returned by Pwd, not a string
            // like the text fields around it.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the field list one to one. OpBranchNo, the first value, fills
            // op_branch_no, and Pwd, the sixth, fills password. Adding a field means adding its
            // value at the same position.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            // Reading Pwd here runs the encoding at pack time, so Password must already be set
            // when InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            // MoneyType is the eighth and last value and matches money_type, the last field
            // declared above.
            packer.AddValue(MoneyType);
        }
    }
}
