/*
 * Builds the request for function 339204. Callers set the plain properties, then a connection
 * layer passes a packer to InitParams, which declares eighteen named fields and appends one value
 * per field. The field list and the value list run in parallel, so each AddValue call is tied to
 * the AddField at the same position. The password is never packed as text: the Pwd property turns
 * it into a byte array on demand, and that array fills the raw "pwd" field.
 */
using Prironor.Log;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req339204 : IApiReq
    {
        #region Code user

        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 操作委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 操作用户代码
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int StartDate { get; set; }
        /// <summary>
        /// 截止日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 查询类型
        /// </summary>
        public char QueryType { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 银行账号
        /// </summary>
        public string BankAccount { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// Read-only and derived: every read recomputes the bytes from the current Password, so
        /// changing Password after a read changes what the next read returns.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                
                // The text password is first converted to bytes by Tool.PwdString2Byte, and that
                // byte array is then passed through Crypto.EncodeExCSharp; the result is what gets
                // packed.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
            
        }

        #endregion
        #region Tool Code

        /// <summary>
        /// Fixed function number that identifies this request type; it has no setter, so every
        /// instance reports the same value.
        /// </summary>
        public int FunctionID { get { return 339204; } }

        /// <summary>
        /// The optional t2 handler parameter is not used in this method; everything written comes
        /// from this object's properties.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field here is declared with the same two trailing arguments; only the name and
            // type differ. Declaration order defines the column order that the AddValue calls
            // below must follow.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password column is declared raw rather than string because it receives the byte
            // array from Pwd.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("start_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("bank_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are appended in exactly the order the fields were declared. Inserting,
            // removing or reordering a line here without the matching AddField change would shift
            // every later value into the wrong column.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            // Reading Pwd here triggers the conversion and encoding of Password at pack time,
            // using whatever Password holds at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FundAccount);
            packer.AddValue(StartDate);
            packer.AddValue(EndDate);
            packer.AddValue(BankNo);
            packer.AddValue(PositionStr);
            packer.AddValue(RequestNum);
            packer.AddValue(QueryType);
            packer.AddValue(SortDirection);
            packer.AddValue(BankAccount);
            packer.AddValue(MoneyType);
        }
        #endregion
    }
}
