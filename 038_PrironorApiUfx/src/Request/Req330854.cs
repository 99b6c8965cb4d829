/*
 * Builds the request for function 330854 in the same way as Req330853. InitParams declares ten
 * columns on the T2 packer, then appends ten values in the same order. The packed record equals
 * the first ten columns of Req330853, without the request count and position columns. The Pwd
 * property turns Password into the bytes for the raw column, and RequestID is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req330854 : IApiReq
    {
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Fixed identifier returned through IApiReq. It is what separates this request
                // from Req330853 apart from the two columns this one leaves out.
                return 330854;
            }
        }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 用户TOKEN
        /// </summary>
        public string UserToken { get; set; }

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
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 仲裁类型
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        public byte[] Pwd
        {
            get
            {
                // Encoded afresh on each read from the current Password, through
                // Tool.PwdString2Byte and then Crypto.EncodeExCSharp.
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField(StringPool.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringPool.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringPool.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringPool.Get(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The eighth column is TYPE_RAW to take the byte array from Pwd.
            packer.AddField(StringPool.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(StringPool.Get(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(3356), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Packing order comes from these calls, not from property declaration order. Password
            // is declared after ArbitCode, yet its encoded form goes out eighth to line up with
            // the TYPE_RAW column.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            // ArbitCode is the tenth and last value, matching the ten declared columns. Appending
            // anything further without a new AddField would leave a value with no column.
            packer.AddValue(ArbitCode);
        }
    }
}
