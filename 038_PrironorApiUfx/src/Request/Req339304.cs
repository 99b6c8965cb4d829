/*
 * Builds the request for function 339304 from operator, client, account, password and query-filter
 * properties. InitParams first declares eighteen fields on the packer and then appends one value
 * per field in the same order, so the two lists must stay aligned whenever a field is added or
 * moved. The password is not sent as text: the Pwd property converts Password to bytes and encodes
 * it on every read, and the result goes out as a raw field. RequestID is kept on the object but is
 * not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 339304-可申购转股余额查询
    /// </summary>
    public class Req339304 : IApiReq
    {
        /// <summary>
        /// 系统id
        /// </summary>
        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public int BranchNo { get; set; }

        public string ClientId { get; set; }

        public string FundAccount { get; set; }

        public string Password { get; set; }

        public char PasswordType { get; set; }

        public string UserToken { get; set; }

        public int StartDate { get; set; }

        public int EndDate { get; set; }

        public char QueryType { get; set; }

        public string ExchangeType { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }

        public string SortDirection { get; set; }

        public string PositionStr { get; set; }

        public int RequestNum { get; set; }

        /// <summary>
        /// Recomputed on each access: Password is turned into bytes by Tool.PwdString2Byte and then
        /// passed through Crypto.EncodeExCSharp. Nothing is cached, so changing Password changes
        /// the next packed value.
        /// </summary>
        public byte[] Pwd
        {
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// 获取功能号
        /// </summary>
        public int FunctionID
        {
            get { return 339304;}
        }

        /// <summary>
        /// 设置请求参数
        /// </summary>
        /// <param name="packer">打解包实现接口</param>
        /// <param name="t2">调用动态库接口</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Declared as raw bytes to match the byte array produced by Pwd, rather than the plain
            // Password string.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("start_date",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("end_date",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("query_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Packing order follows these declarations, not the property order above:
            // position_str, request_num and then sort_direction come last, even though
            // SortDirection is declared before PositionStr.
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("sort_direction",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);//客户来源地址
            packer.AddValue(BranchNo);//branch_no
            packer.AddValue(ClientId);//client_id
            packer.AddValue(FundAccount);//fund_account
            // Sends the encoded bytes from Pwd, never the Password string itself.
            packer.AddValue(Pwd);//password
            packer.AddValue(PasswordType);//password_type
            packer.AddValue(UserToken);//user_token
            packer.AddValue(StartDate);//start_date
            packer.AddValue(EndDate);//end_date
            packer.AddValue(QueryType);//query_type
            packer.AddValue(ExchangeType);//exchange_type
            packer.AddValue(StockAccount);//stock_account
            packer.AddValue(StockCode);//stock_code
            packer.AddValue(PositionStr);//position_str
            // RequestNum goes before SortDirection here to match the field order declared above;
            // swapping either pair would put a value under the wrong field.
            packer.AddValue(RequestNum);//request_num
            packer.AddValue(SortDirection);//sort_direction
        }
    }
}
