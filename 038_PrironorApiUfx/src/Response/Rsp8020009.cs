/*
 * Holds the fields of a trade-fill response and fills them from a T2 unpacker. Parser reads
 * thirty-one fields from the unpacker, each looked up by the name that StringTable.Get returns for
 * an integer key, and stores each value through the matching property. RequestID, ErrorNo and
 * ErrorInfo are not read by Parser, so they keep whatever values are assigned to them separately.
 * Every property is a plain get/set over a private field with no checks, so the object carries
 * only what was last written to it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	///<summary >
	///委托接收反馈业务，查询成功成交流水信息
	///</summary >
	public class Rsp8020009 : IApiRsp
	{
		/// <summary>
		/// The field is private, so it changes only through the RequestID setter; Parser never
		/// writes it, so a fresh instance reads 0 until a caller sets it.
		/// </summary>
		private int _requestID;
	    ///<summary >
	    ///本次请求的请求编号
	    ///</summary >
	    ///<remarks >
        ///业务含义：此次响应对应的本地请求ID，原样返回给调用者
	    ///</remarks >
	    public  int RequestID
		{
			get
			{
				return _requestID ; 
			}
			set 
			{
				  _requestID=value ; 
			}
		}
		/// <summary>
		/// Parser does not fill this, so a fresh instance reads 0, the value the remark above
		/// treats as success, until something assigns it.
		/// </summary>
		private int _errorNo;
	    ///<summary >
	    ///本次请求的完成状态或者对错误的描述
	    ///</summary >
	    ///<remarks >
        ///业务含义：业务处理结果返回码，为0表示业务处理成功
	    ///</remarks >
	    public  int ErrorNo
		{
			get
			{
				return _errorNo ; 
			}
			set 
			{
				  _errorNo=value ; 
			}
		}
		/// <summary>
		/// Parser also skips this field, so it stays null, not an empty string, unless it is set
		/// elsewhere.
		/// </summary>
		private string _errorInfo;
	    ///<summary >
	    ///请求的错误原因
	    ///</summary >
	    public  string ErrorInfo
		{
			get
			{
				return _errorInfo ; 
			}
			set 
			{
				  _errorInfo=value ; 
			}
		}
		/// <summary>
		/// String fields start as null; after Parser runs they hold whatever GetStr returns, and
		/// Parser passes GetStr an empty string as the fallback argument.
		/// </summary>
		private string _tradeUnit;
	    ///<summary >
	    ///交易单元
	    ///</summary >
	    public  string TradeUnit
		{
			get
			{
				return _tradeUnit ; 
			}
			set 
			{
				  _tradeUnit=value ; 
			}
		}
		private string _traderId;
	    ///<summary >
	    ///交易员代码
	    ///</summary >
	    public  string TraderId
		{
			get
			{
				return _traderId ; 
			}
			set 
			{
				  _traderId=value ; 
			}
		}
		private string _prodAccount;
	    ///<summary >
	    ///产品账户代码
	    ///</summary >
	    public  string ProdAccount
		{
			get
			{
				return _prodAccount ; 
			}
			set 
			{
				  _prodAccount=value ; 
			}
		}
		private string _brokerId;
	    ///<summary >
	    ///券商总部ID
	    ///</summary >
	    public  string BrokerId
		{
			get
			{
				return _brokerId ; 
			}
			set 
			{
				  _brokerId=value ; 
			}
		}
		/// <summary>
		/// Char fields start as '\0', while Parser passes a space to GetChar as the fallback value.
		/// </summary>
		private char _accessPlatType;
	    ///<summary >
	    ///接入平台类别
	    ///</summary >
	    public  char AccessPlatType
		{
			get
			{
				return _accessPlatType ; 
			}
			set 
			{
				  _accessPlatType=value ; 
			}
		}
		private string _fundAccount;
	    ///<summary >
	    ///资金账户代码
	    ///</summary >
	    public  string FundAccount
		{
			get
			{
				return _fundAccount ; 
			}
			set 
			{
				  _fundAccount=value ; 
			}
		}
		/// <summary>
		/// Int fields start at 0, the same value Parser passes to GetInt as the fallback, so a 0
		/// here does not show whether Parser has run.
		/// </summary>
		private int _entrustNo;
	    ///<summary >
	    ///委托编号
	    ///</summary >
	    public  int EntrustNo
		{
			get
			{
				return _entrustNo ; 
			}
			set 
			{
				  _entrustNo=value ; 
			}
		}
		private string _ptEntrustReference;
	    ///<summary >
	    ///委托引用
	    ///</summary >
	    public  string PtEntrustReference
		{
			get
			{
				return _ptEntrustReference ; 
			}
			set 
			{
				  _ptEntrustReference=value ; 
			}
		}
		private int _ptSessionNo;
	    ///<summary >
	    ///区别不同连接的区分字段
	    ///</summary >
	    public  int PtSessionNo
		{
			get
			{
				return _ptSessionNo ; 
			}
			set 
			{
				  _ptSessionNo=value ; 
			}
		}
		private int _businessSerialNo;
	    ///<summary >
	    ///成交流水号
	    ///</summary >
	    public  int BusinessSerialNo
		{
			get
			{
				return _businessSerialNo ; 
			}
			set 
			{
				  _businessSerialNo=value ; 
			}
		}
		private string _exchangeType;
	    ///<summary >
	    ///交易市场类型代码
	    ///</summary >
	    public  string ExchangeType
		{
			get
			{
				return _exchangeType ; 
			}
			set 
			{
				  _exchangeType=value ; 
			}
		}
		private string _futuCode;
	    ///<summary >
	    ///期货合约代码
	    ///</summary >
	    public  string FutuCode
		{
			get
			{
				return _futuCode ; 
			}
			set 
			{
				  _futuCode=value ; 
			}
		}
		private string _moneyType;
	    ///<summary >
	    ///货币类型
	    ///</summary >
	    public  string MoneyType
		{
			get
			{
				return _moneyType ; 
			}
			set 
			{
				  _moneyType=value ; 
			}
		}
		private char _futuresDirection;
	    ///<summary >
	    ///期货方向
	    ///</summary >
	    public  char FuturesDirection
		{
			get
			{
				return _futuresDirection ; 
			}
			set 
			{
				  _futuresDirection=value ; 
			}
		}
		private char _entrustBs;
	    ///<summary >
	    ///买卖方向
	    ///</summary >
	    public  char EntrustBs
		{
			get
			{
				return _entrustBs ; 
			}
			set 
			{
				  _entrustBs=value ; 
			}
		}
		private char _hedgeType;
	    ///<summary >
	    ///投机套保类型
	    ///</summary >
	    public  char HedgeType
		{
			get
			{
				return _hedgeType ; 
			}
			set 
			{
				  _hedgeType=value ; 
			}
		}
		/// <summary>
		/// Price, fare, margin and balance are doubles, so these amounts carry binary
		/// floating-point rounding; for example, 0.1 + 0.2 is not exactly 0.3 as a double.
		/// </summary>
		private double _futuBusinessPrice;
	    ///<summary >
	    ///期货成交价格
	    ///</summary >
	    public  double FutuBusinessPrice
		{
			get
			{
				return _futuBusinessPrice ; 
			}
			set 
			{
				  _futuBusinessPrice=value ; 
			}
		}
		private char _entrustType;
	    ///<summary >
	    ///委托方式
	    ///</summary >
	    public  char EntrustType
		{
			get
			{
				return _entrustType ; 
			}
			set 
			{
				  _entrustType=value ; 
			}
		}
		private int _businessTime;
	    ///<summary >
	    ///成交时间
	    ///</summary >
	    public  int BusinessTime
		{
			get
			{
				return _businessTime ; 
			}
			set 
			{
				  _businessTime=value ; 
			}
		}
		/// <summary>
		/// BusinessAmount is an int while BusinessBalance is a double, and nothing in this class
		/// ties the two together.
		/// </summary>
		private int _businessAmount;
	    ///<summary >
	    ///成交数量
	    ///</summary >
	    public  int BusinessAmount
		{
			get
			{
				return _businessAmount ; 
			}
			set 
			{
				  _businessAmount=value ; 
			}
		}
		private double _businessFare;
	    ///<summary >
	    ///成交费用
	    ///</summary >
	    public  double BusinessFare
		{
			get
			{
				return _businessFare ; 
			}
			set 
			{
				  _businessFare=value ; 
			}
		}
		private string _businessId;
	    ///<summary >
	    ///成交编号
	    ///</summary >
	    public  string BusinessId
		{
			get
			{
				return _businessId ; 
			}
			set 
			{
				  _businessId=value ; 
			}
		}
		private double _businessMargin;
	    ///<summary >
	    ///成交保证金
	    ///</summary >
	    public  double BusinessMargin
		{
			get
			{
				return _businessMargin ; 
			}
			set 
			{
				  _businessMargin=value ; 
			}
		}
		private double _businessBalance;
	    ///<summary >
	    ///成交金额
	    ///</summary >
	    public  double BusinessBalance
		{
			get
			{
				return _businessBalance ; 
			}
			set 
			{
				  _businessBalance=value ; 
			}
		}
		private string _ptcombiNo;
	    ///<summary >
	    ///组合编码
	    ///</summary >
	    public  string PtcombiNo
		{
			get
			{
				return _ptcombiNo ; 
			}
			set 
			{
				  _ptcombiNo=value ; 
			}
		}
		private int _joinInitDate;
	    ///<summary >
	    ///委托日期
	    ///</summary >
	    public  int JoinInitDate
		{
			get
			{
				return _joinInitDate ; 
			}
			set 
			{
				  _joinInitDate=value ; 
			}
		}
		private int _businessDate;
	    ///<summary >
	    ///业务日期
	    ///</summary >
	    public  int BusinessDate
		{
			get
			{
				return _businessDate ; 
			}
			set 
			{
				  _businessDate=value ; 
			}
		}
		private int _initDate;
	    ///<summary >
	    ///委托时对应的交易日
	    ///</summary >
	    public  int InitDate
		{
			get
			{
				return _initDate ; 
			}
			set 
			{
				  _initDate=value ; 
			}
		}
		private int _serialNo;
	    ///<summary >
	    ///请求序号
	    ///</summary >
	    public  int SerialNo
		{
			get
			{
				return _serialNo ; 
			}
			set 
			{
				  _serialNo=value ; 
			}
		}
		private int _clearDate;
	    ///<summary >
	    ///清算日期
	    ///</summary >
	    public  int ClearDate
		{
			get
			{
				return _clearDate ; 
			}
			set 
			{
				  _clearDate=value ; 
			}
		}
		/// <summary>
		/// PositionStr is the last field Parser reads, with the same empty-string fallback as the
		/// other strings.
		/// </summary>
		private string _positionStr;
	    ///<summary >
	    ///定位串
	    ///</summary >
	    public  string PositionStr
		{
			get
			{
				return _positionStr ; 
			}
			set 
			{
				  _positionStr=value ; 
			}
		}
	    /// <summary>
		/// 解包接口函数
		/// </summary>
		/// <param name="unPacker">拆包器</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
					      // Each line asks the unpacker for one field by the name StringTable.Get
					      // yields for the integer key, passed as it stands, and writes the result
					      // through the property setter into the backing field.
					      TradeUnit =  unPacker.GetStr(StringTable.Get(2106), "");
					      TraderId =  unPacker.GetStr(StringTable.Get(2436), "");
					      ProdAccount =  unPacker.GetStr(StringTable.Get(2458), "");
					      BrokerId =  unPacker.GetStr(StringTable.Get(2486), "");
					      // GetChar is given a space as the fallback, not the '\0' a char field
					      // starts with.
					      AccessPlatType =  unPacker.GetChar(StringTable.Get(2508), ' ');
					      FundAccount =  unPacker.GetStr(StringTable.Get(928), "");
					      // GetInt is given 0 as the fallback, which matches the field's initial
					      // value.
					      EntrustNo =  unPacker.GetInt(StringTable.Get(1262), 0);
					      PtEntrustReference =  unPacker.GetStr(StringTable.Get(2208), "");
					      PtSessionNo =  unPacker.GetInt(StringTable.Get(2252), 0);
					      BusinessSerialNo =  unPacker.GetInt(StringTable.Get(2396), 0);
					      ExchangeType =  unPacker.GetStr(StringTable.Get(1004), "");
					      FutuCode =  unPacker.GetStr(StringTable.Get(3234), "");
					      MoneyType =  unPacker.GetStr(StringTable.Get(2544), "");
					      FuturesDirection =  unPacker.GetChar(StringTable.Get(2568), ' ');
					      EntrustBs =  unPacker.GetChar(StringTable.Get(1206), ' ');
					      HedgeType =  unPacker.GetChar(StringTable.Get(2606), ' ');
					      // GetDouble is given the int literal 0, which widens to 0.0.
					      FutuBusinessPrice =  unPacker.GetDouble(StringTable.Get(3616), 0);
					      EntrustType =  unPacker.GetChar(StringTable.Get(1542), ' ');
					      // BusinessTime is kept as the raw int the unpacker returns; no
					      // conversion to a time type happens here.
					      BusinessTime =  unPacker.GetInt(StringTable.Get(1378), 0);
					      BusinessAmount =  unPacker.GetInt(StringTable.Get(1312), 0);
					      BusinessFare =  unPacker.GetDouble(StringTable.Get(3658), 0);
					      BusinessId =  unPacker.GetStr(StringTable.Get(1570), "");
					      BusinessMargin =  unPacker.GetDouble(StringTable.Get(3688), 0);
					      // BusinessBalance is read on its own, not computed from
					      // FutuBusinessPrice times BusinessAmount; for example, a price of 10.5
					      // and an amount of 2 do not make this 21 unless the unpacked field says
					      // so.
					      BusinessBalance =  unPacker.GetDouble(StringTable.Get(1646), 0);
					      PtcombiNo =  unPacker.GetStr(StringTable.Get(2320), "");
					      // The date fields and SerialNo are raw ints copied as they come, with no
					      // format check and no conversion to DateTime.
					      JoinInitDate =  unPacker.GetInt(StringTable.Get(21038), 0);
					      BusinessDate =  unPacker.GetInt(StringTable.Get(11102), 0);
					      InitDate =  unPacker.GetInt(StringTable.Get(884), 0);
					      SerialNo =  unPacker.GetInt(StringTable.Get(3752), 0);
					      ClearDate =  unPacker.GetInt(StringTable.Get(21014), 0);
					      // When this last read finishes, RequestID, ErrorNo and ErrorInfo still
					      // hold what they held before the call, because Parser never assigns
					      // them.
					      PositionStr =  unPacker.GetStr(StringTable.Get(5758), "");
		    }
	}
}
