/*
 * Builds the request body for function 338401 by declaring a fixed list of named fields on a T2
 * packer and then filling one row with this object's property values. A caller sets the operator,
 * client, account, password and terminal properties, then hands a packer to InitParams. The
 * password is never sent as text: the Pwd getter turns Password into bytes and encodes them, and
 * that result goes into the only raw-typed field. Every field is declared before any value is
 * added, and the values follow the declaration order.
 */
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 个股期权时间管理补录
    /// </summary>
    public class Req338401 : Prironor.Api.Ufx.T2Conn.IApiReq
    {

        /// <summary>
        /// 唯一业务请求号
        /// </summary>
        public int RequestID { set; get; }


        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { set; get; }


        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { set; get; }


        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { set; get; }


        /// <summary>
        /// 客户所属分支机构号
        /// </summary>
        public int BranchNo { set; get; }


        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { set; get; }


        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { set; get; }


        /// <summary>
        /// 密码
        /// </summary>
        public string Password { set; get; }


        /// <summary>
        /// 加密后的密码
        /// </summary>
        public byte[] Pwd
        {
            // Computed on every read rather than stored, so it reflects whatever Password holds at
            // that moment.
            get
            {
                // Password is first converted to bytes by Tool.PwdString2Byte, and those bytes are
                // passed to Crypto.EncodeExCSharp; the returned array is what gets packed.
                return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType { set; get; }


        /// <summary>
        /// 客户证书令牌
        /// </summary>
        public string UserToken { set; get; }


        /// <summary>
        /// 登录站点
        /// </summary>
        public string LoginStation { set; get; }


        /// <summary>
        /// 客户端类型
        /// </summary>
        public char ClientType { set; get; }


        /// <summary>
        /// 客户端版本号
        /// </summary>
        public string TerminalVersion { set; get; }


        /// <summary>
        /// 客户端系统类型
        /// </summary>
        public string ClientOsType { set; get; }


        /// <summary>
        /// 客户端计算机名
        /// </summary>
        public string ClientCompName { set; get; }


        /// <summary>
        /// 客户端操作用户名
        /// </summary>
        public string ClientUserName { set; get; }


        /// <summary>
        /// 客户端IP
        /// </summary>
        public string ClientIp { set; get; }


        /// <summary>
        /// 客户端MAC
        /// </summary>
        public string ClientMac { set; get; }


        /// <summary>
        /// 登录类型
        /// </summary>
        public char LoginType { set; get; }


        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { set; get; }

        /// <summary>
        /// Leaves every property at its default (0, '\0' or null); any property not set afterwards
        /// is packed with that default.
        /// </summary>
        public Req338401()
        {
        }

        /// <summary>
        /// Read-only constant that matches the class name.
        /// </summary>
        public int FunctionID { get { return 338401; } }

        /// <summary>
        /// <para>初始化交易参数 </para>
        /// </summary>
        /// <param name="packer">IT2Packer 对象</param>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Nineteen declarations, each with a field name, a type and the same two trailing
            // arguments; each type must fit the property that is added at the same position below.
            packer.AddField("23780", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("18858", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("11078", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("906", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("9286", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("928", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The only TYPE_RAW field, paired with Pwd, the seventh value, because the encoded
            // password is a byte array.
            packer.AddField("23838", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("23808", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("8502", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25420", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25450", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("25476", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25512", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25544", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25580", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25616", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25638", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("25662", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("11062", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values fill the declared fields strictly by position, so reordering or inserting a
            // property on one side only shifts every later value into the wrong field; for example
            // BranchNo, the fourth value, lands in the fourth declaration, which is TYPE_INT.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here is what encodes Password, so Password must be set before InitParams
            // runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(LoginStation);
            packer.AddValue(ClientType);
            packer.AddValue(TerminalVersion);
            packer.AddValue(ClientOsType);
            packer.AddValue(ClientCompName);
            packer.AddValue(ClientUserName);
            packer.AddValue(ClientIp);
            packer.AddValue(ClientMac);
            packer.AddValue(LoginType);
            // The nineteenth value, closing the row to match the nineteenth declaration.
            packer.AddValue(Remark);
        }
    }
}
