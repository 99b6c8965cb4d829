/*
 * Builds the request for function 330853. Callers fill the properties, then InitParams writes one
 * record into a T2 packer. It first declares twelve columns and then appends twelve values in the
 * same order, so each value pairs with its column by position. The password goes out as a raw byte
 * column produced by the Pwd property. RequestID is kept on the object but is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req330853 : IApiReq
    {
        public int FunctionID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Fixed identifier returned through IApiReq. It is the only thing besides the two
                // extra columns that sets this request apart from Req330854, which packs the same
                // leading ten fields.
                return 330853;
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
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 交易账户类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 仲裁类型
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 请求个数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        public byte[] Pwd
        {
            get
            {
                // Recomputed on every read from the current Password, so changing Password after
                // the object is built changes what InitParams packs. The plain string goes through
                // Tool.PwdString2Byte, and the resulting bytes go through Crypto.EncodeExCSharp.
                return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every column is declared before any AddValue call. The eighth column is TYPE_RAW
            // because it receives the byte array from Pwd rather than a string.
            packer.AddField(StringPool.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringPool.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(StringPool.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringPool.Get(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(StringPool.Get(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(StringPool.Get(3356), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The last two columns (int, then string) are for RequestNum and PositionStr and exist
            // only in this request. The first ten match Req330854 column for column.
            packer.AddField(StringPool.Get(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(StringPool.Get(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the column order exactly, with UserToken first and PositionStr
            // twelfth. Adding, removing or reordering a value without the matching AddField shifts
            // every later value into the wrong column and type.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding at packing time, so the packed bytes reflect
            // Password as it is at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(ArbitCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }

}
