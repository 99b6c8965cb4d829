/*
 * Builds the request for function 362002, which sends operator credentials: branch and station
 * fields, the operator code, the password type, the encoded password and a user token. InitParams
 * declares eight fields and then appends eight values in the same order, and the packer pairs them
 * by position. Pwd is derived from Password when InitParams reads it, so Password must be set
 * first. The properties only store values, and FunctionID always returns 362002.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号 362002 请求类
    /// </summary>
    public class Req362002 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary> 
        public int RequestID
        {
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
        /// <para>操作员代码</para>
        /// </summary> 
        public string OperatorNo
        {
            // The operator code is stored as given. Leading zeros or spaces reach field 8193
            // unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.operatorNo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.operatorNo = value; }
        }

        /// <summary>
        /// <para>密码类型</para>
        /// <para>0:旧密码，1:短信验证码</para>
        /// </summary> 
        public char PasswordType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.passwordType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.passwordType = value; }
        }

        /// <summary>
        /// <para>操作员密码</para>
        /// </summary> 
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.password; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.password = value; }
        }

        /// <summary>
        /// <para>操作员UserToken</para>
        /// </summary> 
        public string UserToken
        {
            // The token is stored as given and is sent last, in field 36982, after the encoded
            // password.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.userToken; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.userToken = value; }
        }

        /// <summary>
        /// <para>旧密码加密</para>
        /// </summary> 
        public byte[] Pwd
        {
            // This follows the same derivation as Req362000: Password goes through
            // Tool.PwdString2Byte, then Crypto.EncodeExCSharp, on every read. It is read-only, so
            // it reflects whatever Password holds at that moment.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }

        /// <summary>
        /// These fields hold their type defaults (0, '\0' or null) until set. A field left unset is
        /// still packed with that default.
        /// </summary>
        private int requestID;
        private int opBranchNo;
        private char opEntrustWay;
        private string opStation;
        private int branchNo;
        private string operatorNo;
        private char passwordType;
        private string password;
        private string userToken;

        /// <summary>
        /// 构造体
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Req362002()
        {
            // The constructor assigns nothing, so the caller must set every property that
            // InitParams packs.
            ;
        }

        /// <summary>
        /// This is a constant per class, with no setter.
        /// </summary>
        public int FunctionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 362002;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first four fields and their types match Req362000 (18849, 6000, 8320, 8025), so
            // the same branch, channel, station and branch number lead both requests.
            packer.AddField("18849", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("6000", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8320", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("8025", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Field 8193 is declared TYPE_STRING here, as it is given the string OperatorNo.
            // Req362015 declares the same field as TYPE_STRING.
            packer.AddField("8193", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 6068 is the char password type, 2167 is the raw encoded password, and 36982 is the
            // token string.
            packer.AddField("6068", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("2167", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("36982", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values bind to fields by position. The fifth value, OperatorNo, fills 8193, the
            // seventh, Pwd, fills 2167, and the eighth, UserToken, fills 36982.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            // The encoding runs here, at packing time, so the packed bytes reflect the Password
            // value current at this call.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
        }
    }
}
