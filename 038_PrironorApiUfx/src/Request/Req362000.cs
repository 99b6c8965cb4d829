/*
 * Builds the request for function 362000. The caller fills the branch, channel, station, account,
 * password and authorization properties, then passes a packer to InitParams. InitParams declares
 * eleven fields and then appends eleven values in matching order. The password is sent only as the
 * byte array from Pwd, which is computed from Password at the moment InitParams reads it, so
 * Password must be set before packing. FunctionID always returns 362000, and RequestID is stored
 * on the object but is not written into the packer.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号 362000 请求类
    /// </summary>
    public class Req362000 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary> 
        public int RequestID
        {
            // Every accessor in this class is marked NoInlining, so the JIT keeps each one as a
            // separate call. The setters store values as given, with no checks.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.requestID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.requestID = value; }
        }

        /// <summary>
        /// <para>子业务要求必输字段</para>
        /// <para>(0)：委托方营业部</para>
        /// </summary> 
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.opBranchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.opBranchNo = value; }
        }

        /// <summary>
        /// <para>子业务要求必输字段</para>
        /// <para>1: 柜台；2: 电话；3: 远程</para>
        /// <para>8: 接口；A: 自助终端</para>
        /// </summary> 
        public char OpEntrustWay
        {
            // The channel code is held as one char, so the codes are the characters '1', '2', '3',
            // '8' or 'A', not numbers. If it is never set, it stays '\0'.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.opEntrustWay; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.opEntrustWay = value; }
        }

        /// <summary>
        /// <para>子业务要求必输字段</para>
        /// <para>(0)：委托方物理地址，IP，MAC，保留静态IP</para>
        /// </summary> 
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.opStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.opStation = value; }
        }

        /// <summary>
        /// <para>子业务要求必输字段</para>
        /// <para>(0)：操作员所在营业部</para>
        /// </summary> 
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.branchNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.branchNo = value; }
        }

        /// <summary>
        /// <para>输入内容</para>
        /// </summary> 
        public char InputContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.inputContent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.inputContent = value; }
        }

        /// <summary>
        /// <para>(0) 0：旧密码；1：短信验证码</para>
        /// </summary> 
        public char PasswordType
        {
            // The char '0' selects the old password and '1' an SMS code. The number 0 or 1 would
            // be a different char value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.passwordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.passwordType = value; }
        }

        /// <summary>
        /// <para>授权关键字</para>
        /// <para>(24) 授权项目 23 + 加密模式 1 = 24</para>
        /// </summary> 
        public string AuthKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.authKey; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.authKey = value; }
        }

        /// <summary>
        /// <para>绑定终端号</para>
        /// </summary> 
        public string AuthBindStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.authBindStation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.authBindStation = value; }
        }

        /// <summary>
        /// <para>授权产品类型</para>
        /// </summary> 
        public char AuthProductType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.authProductType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.authProductType = value; }
        }

        /// <summary>
        /// <para>账号内容（输入方式选项）</para>
        /// </summary> 
        public string AccountContent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.accountContent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.accountContent = value; }
        }

        /// <summary>
        /// <para>旧密码</para>
        /// </summary> 
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.password = value; }
        }

        /// <summary>
        /// <para>旧密码加密</para>
        /// </summary> 
        public byte[] Pwd
        {
            // The encoded form is rebuilt on every read: Password goes through
            // Tool.PwdString2Byte, and the result through Crypto.EncodeExCSharp. There is no
            // setter and nothing is cached, so this value changes only when Password changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }

        /// <summary>
        /// These are the backing fields for the properties above. Each starts at its type default
        /// (0, '\0' or null) until a setter runs.
        /// </summary>
        private int requestID;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private char inputContent;
        private char passwordType;
        private string authKey;
        private string authBindStation;
        private char authProductType;
        private string accountContent;
        private string password;

        /// <summary>
        /// 构造体
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req362000()
        {
            // Nothing is initialised here, so every field keeps its default until the caller
            // assigns it through the properties.
            ;
        }

        /// <summary>
        /// This is a constant for the class. Unlike RequestID, it has no backing field or setter.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 362000;
            }
        }

        /// <summary>
        /// The field layout is declared first and the values follow. The eleven fields differ only
        /// in name and type; the two numeric arguments are the same for all of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Field names are numeric strings, and each type must match the value appended later
            // at the same position. For example, 18849 is TYPE_INT and receives the int
            // OpBranchNo.
            packer.AddField("18849", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("6000", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8320", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("8025", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("26160", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8504", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("6068", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // 2167 is the only TYPE_RAW field, and it carries the byte array from Pwd, not the
            // Password string.
            packer.AddField("2167", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("23776", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("24104", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("35090", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // AddValue names no field, so each value binds to the field declared at the same
            // position. The fifth value, InputContent, lands in 26160 (TYPE_CHAR), and the sixth,
            // AccountContent, lands in 8504 (TYPE_STRING). Reordering one list without the other
            // shifts every later value onto the wrong field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InputContent);
            packer.AddValue(this.AccountContent);
            packer.AddValue(this.PasswordType);
            // Reading Pwd here runs the encoding, so a Password assigned after InitParams never
            // reaches this packer.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.AuthKey);
            packer.AddValue(this.AuthBindStation);
            packer.AddValue(this.AuthProductType);
        }
    }
}
