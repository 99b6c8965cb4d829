/*
 * Builds the request for function 339854 and writes it into a packer as one row of ten fields.
 * InitParams declares the typed fields first and then appends the values in the same positions.
 * UserToken comes first in this order. Password reaches the row only as the encoded bytes returned
 * by Pwd, and RequestID is not packed.
 */
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 客户权益查询
    /// </summary>
    public class Req339854 : Prironor.Api.Ufx.T2Conn.IApiReq
    {

        /// <summary>
        /// RequestID
        /// </summary>
        public int RequestID
        {
            // Not written by InitParams; it is kept only on the object.
            get;
            set;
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
            // Read only by the Pwd getter and never added to the packer directly.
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
                // Recomputed on every read from the current Password, first converted to bytes and
                // then encoded.
                return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 查询日期
        /// </summary>
        public int QueryDate
        {
            // Packed as a plain int. It is sent as 0 if never set.
            get;
            set;
        }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType
        {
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
                // A fixed value that does not depend on any property.
                return 339854;
            }
        }

        /// <summary>
        /// initial parameters
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">数据处理器</param>
        public void InitParams(Prironor.Api.Ufx.Comm.IT2Packer packer, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
        {
            // Fields are declared before values, and user_token is first. UserToken must therefore
            // also be the first value added below.
            packer.AddField("user_token", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW because Pwd yields a byte array.
            packer.AddField("pwd", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("query_date", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values bind to fields by position, so this order must mirror the AddField list
            // exactly; for example, Pwd is eighth in both lists.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding at the moment the row is packed.
            packer.AddValue(Pwd);
            packer.AddValue(QueryDate);
            // This tenth value completes the row, one for each declared field.
            packer.AddValue(MoneyType);
        }

    }
}
