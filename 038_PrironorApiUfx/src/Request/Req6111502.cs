using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 港股通普通委托
    /// 
    /// --Input----
	///  int  operation_branch_no# /*操作营业部*/
	///  char operation_entrust_way /*委托方式*/
	///  string operation_station /*操作站点*/
	///  string operator_no /*操作员*/
	///  char role_type /*角色类型*/
	///  raw password /*操作密码*/
	///  string user_token /*用户令牌*/
	///  string ptinvest_account /*登录账号*/
	///  int  branch_no# /*营业部代码*/
	///  string trade_unit /*交易单元*/
	///  string exchange_type /*交易市场*/
	///  string stock_code /*证券代码*/
	///  char query_type! /*查询类型*/
	///  char query_mode! /*查询模式*/
	///  char etf_flag /*ETF标志*/
	///  int  direct_no# /*定位串*/
	///  string position_str /*定位串*/
	///  int  request_num# /*请求个数*/ 
	///  string en_pt_entrust_prop /*市场类型加密串*/
	///  char of_flag /*港股业务标志*/
	///  int  serial_no# /*流水号*/
	///  string combi_no /*组合编号*/
	///  int  business_serial_no# /*业务序列号*/
	///  char retrans_type /*重传类型*/
	///  char query_direction! /*查询方向*/
	///--Output----
    ///  int  request_id# /*请求代码*/
    ///  int  operation_branch_no# /*操作营业部*/
    ///  char operation_entrust_way /*委托方式*/
    ///  string operation_station /*操作站点*/
    ///  string operator_no /*操作员*/
    ///  char role_type /*角色类型*/
    ///  raw password /*操作密码*/
    ///  string user_token /*用户令牌*/
    ///  string ptinvest_account /*登录账号*/
    ///  int  branch_no# /*营业部代码*/
    ///  string trade_unit /*交易单元*/
    ///  string exchange_type /*交易市场*/
    ///  string stock_code /*证券代码*/
    ///  int  serial_no# /*流水号*/
    ///  char query_direction! /*查询方向*/
    ///  char query_mode! /*查询模式*/
    ///  char etf_flag /*ETF标志*/
    ///  int  direct_no# /*定位串*/
    ///  string position_str /*定位串*/
    ///  int  request_num# /*请求个数*/
    ///  string en_pt_entrust_prop /*市场类型加密串*/
    ///  char of_flag /*港股业务标志*/
    ///  int  serial_no# /*流水号*/
    ///  string combi_no /*组合编号*/
    ///  int  business_serial_no# /*业务序列号*/
    ///  int  report_no# /*支持号*/
    ///  char retrans_type /*重传类型*/
    ///  string order_id /*申报序号*/
    ///  string orig_order_id /*原申报序号*/
    ///  string en_exchange_type /*交易市场加密串*/
    ///  char query_type /*查询类型*/
    /// </summary>
    public class Req6111502 : IApiReq
    {
        /// <summary>
        /// 明文转密文Api
        /// </summary>
        public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
        /// <summary>
        /// 营业部
        /// </summary>
        public int OpBranchNo { get;set; }
        /// <summary>
        /// 1,柜台；2,网上；3,电话；4,批量；5,ATM；6,网上交易；10,外围接入
        /// </summary>
        public char OpEntrustWay { get;set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get;set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get;set; }
        /// <summary>
        /// 0,客户；1,管理人员；2,用户人员
        /// </summary>
        public char RoleType { get;set; }
        /// <summary>
        /// 操作密码
        /// </summary>
        public string Password { get;set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get;set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string PtinvestAccount { get;set; }
        /// <summary>
        /// 营业部
        /// </summary>
        public int BranchNo { get;set; }
        /// <summary>
        /// 填8888
        /// </summary>
        public string TradeUnit { get;set; }
        /// <summary>
        /// 沪市：1，深市：2
        /// </summary>
        public string ExchangeType { get;set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get;set; }
        /// <summary>
        /// 0,存量股票；1,现金资产；2,可当天交割的现金资产
        /// </summary>
        public char QueryType { get;set; }
        /// <summary>
        /// 0,坐席查询；1,柜台查询；2,外围系统查询
        /// </summary>
        public char QueryMode { get;set; }
        /// <summary>
        /// ETF代码标志
        /// </summary>
        public char EtfFlag { get;set; }
        /// <summary>
        /// 未用字段 上一次操作员流水号
        /// </summary>
        public int DirectNo { get;set; }
        /// <summary>
        /// 未用字段 上一次定位串
        /// </summary>
        public string PositionStr { get;set; }
        /// <summary>
        /// 未用字段 单次请求最大个数
        /// </summary>
        public int RequestNum { get;set; }
        /// <summary>
        /// 市场类型加密串
        /// </summary>
        public string EnPtEntrustProp { get;set; }
        /// <summary>
        /// 港股业务标志
        /// </summary>
        public char OfFlag { get;set; }
        /// <summary>
        /// 用来确保支持号连续递增
        /// </summary>
        public int SerialNo { get;set; }
        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get;set; }
        /// <summary>
        /// 用于全额即时成交，IOC类指令超时必报的检查
        /// </summary>
        public int BusinessSerialNo { get;set; }
        /// <summary>
        /// 未用字段 表示补传支持号
        /// </summary>
        public int ReportNo { get;set; }
        /// <summary>
        /// 申报序号，用来标识多次申报的交易指令
        /// </summary>
        public string OrderId { get;set; }
        /// <summary>
        /// 原申报序号，用指令改单申报,用来标识申报序号对应的原交易指令
        /// </summary>
        public string OrigOrderId { get;set; }
        /// <summary>
        /// 交易市场加密串
        /// </summary>
        public string EnExchangeType { get;set; }
        /// <summary>
        /// 内部类要作为输出的
        /// </summary>
        public int FunctionID { get{ return 6111502; }}
        /// <summary>
        /// 重传类型
        /// </summary>
        public char RetransType { get;set; }
        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get;set; }
        /// <summary>
        /// 请求
        /// </summary>
        public int RequestID { get;set; }
        /// <summary>
        /// Builds the 6111502 request body on the given packer. Only input fields are written.
        /// ReportNo, OrderId, OrigOrderId, EnExchangeType and RequestID are never packed here, even
        /// though they are properties. The t2 argument is not used.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
           	// All fields are declared first, then their values are added in the same order. The
           	// packer pairs each value with a field by position, so a field added, removed or moved
           	// in one list must be matched at the same place in the other.
           	packer.AddField("operation_branch_no#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Every field uses the same width 16000000 and scale 4, whatever its type. The hash,
			// bang and plain suffixes in the names are kept as they appear in the field list in
			// the summary, since they are part of the names sent.
			packer.AddField("operation_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("operation_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Fields with a bang suffix are char values. QueryType, QueryMode and QueryDirection
			// default to the char '\0' if they are never set.
			packer.AddField("query_type!", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("query_mode!", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// DirectNo, PositionStr and RequestNum are marked unused but are still packed. Their
			// default values of 0 or null go out when they are not set.
			packer.AddField("direct_no#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("request_num#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("en_pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("of_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// SerialNo is packed here, and the summary's output list names serial_no twice. The
			// input side is sent only once.
			packer.AddField("serial_no#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("combi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("business_serial_no#", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Neither RetransType nor QueryDirection has its codes listed here. Whatever char is
			// set is sent as it is.
			packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("query_direction!", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Values follow the field order above exactly, twenty-five in all. A value of the
			// wrong C# type at any position is packed against the type declared for that field.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(RoleType);
			// Pwd, not Password, goes out. It is computed on each read from the current Password,
			// so setting Password any time before this call is enough. The field is declared
			// TYPE_RAW to match the byte array.
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(PtinvestAccount);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(ExchangeType);
			packer.AddValue(StockCode);
			packer.AddValue(QueryType);
			packer.AddValue(QueryMode);
			packer.AddValue(EtfFlag);
			packer.AddValue(DirectNo);
			packer.AddValue(PositionStr);
			packer.AddValue(RequestNum);
			packer.AddValue(EnPtEntrustProp);
			packer.AddValue(OfFlag);
			packer.AddValue(SerialNo);
			packer.AddValue(CombiNo);
			packer.AddValue(BusinessSerialNo);
			packer.AddValue(RetransType);
			packer.AddValue(QueryDirection);
        }
    }
}
