using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
    * 功能交易码：证券持仓查询
    * 说明：This class is auto-generated, do not modified.
    */
    public class Req339303 : IApiReq
    {
        /// <summary>
        /// RequestID is never written by InitParams, so it does not appear in the packed request.
        /// </summary>
        public int RequestID { get; set; }//int.1字段*/

        public int OpBranchNo { get; set; }//int.2字段*/

        public char OpEntrustWay { get; set; }//char.3字段*/

        public string OpStation { get; set; }//string.4字段*/

        public int BranchNo { get; set; }//int.5字段*/

        public string ClientId { get; set; }//string.6字段*/

        public string FundAccount { get; set; }//string.7字段*/

        /**This field use to get or set the value:交易密码*/
        public string Password { get; set; }//string.8字段*/

        public char PasswordType { get; set; }//char.9字段*/

        public string UserToken { get; set; }//string.10字段*/

        /**This field use to get or set the value:起始日期*/
        public int StartDate { get; set; }//int.11字段*/

        /**This field use to get or set the value:截止日期*/
        public int EndDate { get; set; }//int.12字段*/

        /**This field use to get or set the value:交易市场*/
        public string ExchangeType { get; set; }//string.13字段*/

        /**This field use to get or set the value:股东代码*/
        public string StockAccount { get; set; }//string.14字段*/

        /**This field use to get or set the value:证券代码*/
        public string StockCode { get; set; }//string.15字段*/

        public string PositionStr { get; set; }//string.16字段*/

        public int RequestNum { get; set; }//int.17字段*/

        /**This field use to get or set the value:asc 升序 desc 倒序*/
        public string SortDirection { get; set; }//string.18字段*/

        /**This field use to get or set the value:查询类型 0 全部 1 可用股份*/
        public char QueryType { get; set; }//char.19字段*/

        /**
        * This field use to get or set the value in byte[]:交易密码
        */
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /**功能交易码属性*/
        public int FunctionID { get { return 339303; } }

        /// <summary>
        /// Declares the 18 field headers, then adds one value per header in the same order, so each
        /// AddValue call must line up with the AddField at the same position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Header names are numbered labels, not the property numbers; the type is what has to
            // match the value that follows, with header "7" declared TYPE_RAW for the Pwd bytes.
            packer.AddField("1".ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("2".ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("3".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("4".ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("5".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("6".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("7".ToString(), T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("8".ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("9".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("10".ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("11".ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The labels skip 12, 16, 18, 20, 21 and 23, so a header's label cannot be used to
            // find its value's position.
            packer.AddField("13".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("14".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("15".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Header "17" is declared TYPE_STRING while the value in this slot is the string
            // PositionStr.
            packer.AddField("17".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("19".ToString(), T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("22".ToString(), T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("24".ToString(), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddValue((int)OpBranchNo);
            packer.AddValue((char)OpEntrustWay);
            packer.AddValue((string)OpStation);
            packer.AddValue((int)BranchNo);
            packer.AddValue((string)ClientId);
            packer.AddValue((string)FundAccount);
            // Pwd is computed on each read from Password, so the encrypted bytes always follow the
            // current Password value.
            packer.AddValue((byte[])Pwd);
            packer.AddValue((char)PasswordType);
            packer.AddValue((string)UserToken);
            // StartDate and EndDate are packed as plain ints.
            packer.AddValue((int)StartDate);
            packer.AddValue((int)EndDate);
            packer.AddValue((string)ExchangeType);
            packer.AddValue((string)StockAccount);
            packer.AddValue((string)StockCode);
            packer.AddValue((string)PositionStr);
            packer.AddValue((int)RequestNum);
            packer.AddValue((string)SortDirection);
            // QueryType is the last value, paired with header "24".
            packer.AddValue((char)QueryType);
        }
    }
}
