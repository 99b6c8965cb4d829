/*
 * Builds request number 6111501 for the packer-based API. Callers set plain properties, then
 * InitParams writes those values into the IT2Packer it is given. Each property has one backing
 * field and no logic of its own. The one exception is Pwd, which derives bytes from Password
 * through Tool.PwdString2Byte and Crypto.EncodeExCSharp each time it is read. InitParams first
 * declares 26 fields and then adds 26 values, pairing them by position, so the two lists must stay
 * in the same order. InitParams reads the properties only when it runs, so every value must be set
 * before the call.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
  /// <summary>
  /// Fields left unset keep the C# defaults: 0 for int, '\0' for char and null for string. Those
  /// defaults are exactly what InitParams passes on.
  /// </summary>
  public class Req6111501:IApiReq
  {
    /// <summary>
    /// Read-only and recomputed from the current Password on each access, so a later change to
    /// Password shows up the next time InitParams reads it. InitParams sends this byte array in the
    /// RAW slot, not the Password string.
    /// </summary>
    public byte[] Pwd
    {
        // Every accessor in the class carries NoInlining, which keeps the JIT from inlining the
        // call; it does not change what the accessor returns.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
              // The string-to-byte conversion runs first and its result is what gets encoded.
              // Nothing is cached, so two reads repeat both steps.
              return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)) ;
        }
    }

	private int requestID;
	///<summary>
    /// 请求编号
    /// 默认值：
    ///</summary>
    public int RequestID
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return requestID;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          requestID = value;
        }
    }
	/// <summary>
	/// First value handed to the packer, matched to the INT field declared first in InitParams.
	/// </summary>
	private int opBranchNo;
	///<summary>
    /// 操作分支机构
    /// 默认值：
    ///</summary>
    public int OpBranchNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return opBranchNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          opBranchNo = value;
        }
    }
	/// <summary>
	/// The listed choices are characters, so counter entry is '0' (code 48), not (char)0. An unset
	/// field stays '\0'.
	/// </summary>
	private char opEntrustWay;
	///<summary>
    /// 操作通道
    /// 默认值：
    /// 0 柜台委托
    /// 1 电话委托
    /// 2 网上委托
    /// 3 钱龙卡委托
    /// 4 金钥匙委托
    /// 5 密码服务
    ///</summary>
    public char OpEntrustWay
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return opEntrustWay;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          opEntrustWay = value;
        }
    }
	private string opStation;
	///<summary>
    /// 站点地址
    /// 默认值：
    /// UT 客户端无法获取，默认 UT
    /// XT 客户端可获取的本机的 IP 地址
    /// PC等各种客户端获取客户端编号（一般为MAC 地址）
    /// 其他渠道，2B 端视情况也可为机构，3B或5B端客户端可填手机 IMEI 串号
    /// 按照固定位置填入，如果不是预留规定使用，则依次上传
    /// 注意：如果厂家信息无法上送站点，可上送“厂家编码+对方通道”，例如金证，东财等
    ///</summary>
    public string OpStation
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return opStation;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          opStation = value;
        }
    }
	private string operatorNo;
	///<summary>
    /// 操作员
    /// 默认值：
    /// 内部账户
    ///</summary>
    public string OperatorNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return operatorNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          operatorNo = value;
        }
    }
	/// <summary>
	/// Char code packed in the fifth slot as CHAR; for a fund account a caller assigns '1', the
	/// character, not the number 1.
	/// </summary>
	private char roleType;
	///<summary>
    /// 客户角色
    /// 默认值：
    /// 0 客户号
    /// 1 资金账户
    /// 2 多股东账户
    /// 3 B股
    ///</summary>
    public char RoleType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return roleType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          roleType = value;
        }
    }
	/// <summary>
	/// Reaches the packer only through Pwd; InitParams never passes this plain string to AddValue.
	/// </summary>
	private string password;
	///<summary>
    /// 登陆客户密码
    /// 默认值：
    //"0"-"9"
    //"a"-"z"
    //"A"-"Z"
    //"`|~~!$%^*()_+={}[]:?-.,/"
    ///</summary>
    public string Password
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return password;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          password = value;
        }
    }
	private string userToken;
	///<summary>
    /// 用户令牌
    /// 默认值：
    //"置空，后续由先导产品自动带出"
    ///</summary>
    public string UserToken
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return userToken;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          userToken = value;
        }
    }
	private string ptinvestAccount;
	///<summary>
    /// 资金账户
    /// 默认值：
    //"展开查询，选股交易置空，股票不自动带出"
    ///</summary>
    public string PtinvestAccount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return ptinvestAccount;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          ptinvestAccount = value;
        }
    }
	private int branchNo;
	///<summary>
    /// 交易分支机构
    /// 默认值：
    //"筛选条件，选股交易不选择"
    ///</summary>
    public int BranchNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return branchNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          branchNo = value;
        }
    }
	private string tradeUnit;
	///<summary>
    /// 交易单元
    /// 默认值：
    //"展开查询，选股交易置空"
    ///</summary>
    public string TradeUnit
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return tradeUnit;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          tradeUnit = value;
        }
    }
	/// <summary>
	/// Kept as a string because some listed codes, such as 24 and 25, have two digits and cannot
	/// fit in one char like the other code fields.
	/// </summary>
	private string exchangeType;
	///<summary>
    /// 市场
    /// 默认值：
    /// 0 全部市场
    /// 1 上海
    /// 2 深圳
    /// 3 香港联交所
    /// 4 美国市场
    /// 5 伦敦市场
    /// 6 东京市场
    /// 7 新加坡
    /// 8 悉尼
    /// 24 沪港通
    /// 25 深港通
    ///</summary>
    public string ExchangeType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return exchangeType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          exchangeType = value;
        }
    }
	private string stockCode;
	///<summary>
    /// 股票代码
    /// 默认值：
    /// UT
    /// 选股交易置空
    ///</summary>
    public string StockCode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return stockCode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          stockCode = value;
        }
    }
	/// <summary>
	/// Char code as listed, so '1' asks for reverse order. ActionIn below holds its direction codes
	/// as int, so there 3 is the integer 3, not '3'.
	/// </summary>
	private char sortDirection;
	///<summary>
    /// 排序方向
    /// 默认值：
    /// 0顺序
    /// 1倒序
    /// 3ctrl+向上箭头,请求当前页面的上一页数据
    /// 4ctrl+向下箭头,请求当前页面的下一页数据
    ///</summary>
    public char SortDirection
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return sortDirection;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          sortDirection = value;
        }
    }
	private int actionIn;
	///<summary>
    /// 操作方向
    /// 默认值：
    /// 0 定位下翻3 定位上翻
    ///</summary>
    public int ActionIn
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return actionIn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          actionIn = value;
        }
    }
	/// <summary>
	/// Packed as INT in the fifteenth slot, apart from the string PositionStr, which fills the
	/// twentieth.
	/// </summary>
	private int locateEntrustNo;
	///<summary>
    /// 定位串
    /// 默认值：
    //"定位查询串"
    ///</summary>
    public int LocateEntrustNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return locateEntrustNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          locateEntrustNo = value;
        }
    }
	private char queryType;
	///<summary>
    /// 查询类型
    /// 默认值：
    /// 0非智能查询
    /// 1智能查询
    ///</summary>
    public char QueryType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return queryType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          queryType = value;
        }
    }
	private char queryMode;
	///<summary>
    /// 查询模式
    /// 默认值：
    /// 0 单账户查询 
    ///1 多账户查询 
    ///2 产品查询
    /// 4 分级基金下用于查上端份额只查母基金
    ///</summary>
    public char QueryMode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return queryMode;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          queryMode = value;
        }
    }
	/// <summary>
	/// A char, so the letter code U fits alongside the digit codes; each choice is one character.
	/// </summary>
	private char etfFlag;
	///<summary>
    /// etf标志
    /// 默认值：
    /// 0 全部
    /// 1 etf股票 
    /// 2 etf现金替代, 
    /// 3 etf非现金替代 
    /// 4 etf欠款 5 ETF成份证券 
    /// U 一篮子ETF成份证券
    ///</summary>
    public char EtfFlag
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return etfFlag;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          etfFlag = value;
        }
    }
	private int directNo;
	///<summary>
    /// 机构号
    /// 默认值：
    ///</summary>
    public int DirectNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return directNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          directNo = value;
        }
    }
	private string positionStr;
	///<summary>
    /// 定位串
    /// 默认值：
    ///</summary>
    public string PositionStr
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return positionStr;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          positionStr = value;
        }
    }
	/// <summary>
	/// Passed as INT. If a caller leaves it unset it goes out as 0, since nothing in the class
	/// fills in the row count the summary mentions.
	/// </summary>
	private int requestNum;
	///<summary>
    /// 请求行数
    /// 默认值：
    /// 当前根据设置页数为77，推荐行数可通过配置回滚
    ///</summary>
    public int RequestNum
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return requestNum;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          requestNum = value;
        }
    }
	private string enPtEntrustProp;
	///<summary>
    /// 增强委托属性
    /// 默认值：
    //"0"-"9"
    //"a"-"z"
    //"A"-"Z"
    //"`|~~!$%^*()_+={}[]:?-.,/"
    ///</summary>
    public string EnPtEntrustProp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return enPtEntrustProp;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          enPtEntrustProp = value;
        }
    }
	private char ofFlag;
	///<summary>
    /// 开平标志
    /// 默认值：
    //"0"-"9"
    //"a"-"z"
    //"A"-"Z"
    //"`|~~!$%^*()_+={}[]:?-.,/"
    ///</summary>
    public char OfFlag
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return ofFlag;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          ofFlag = value;
        }
    }
	private char queryKind;
	///<summary>
    /// 查询种类
    /// 默认值：
    /// 0正常查询
    /// 1证券代码查询
    /// 2证券所有查询
    ///</summary>
    public char QueryKind
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return queryKind;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          queryKind = value;
        }
    }
	private int serialNo;
	///<summary>
    /// 委托序号
    /// 默认值：
    ///</summary>
    public int SerialNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return serialNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          serialNo = value;
        }
    }
	/// <summary>
	/// The class does not fill in the 8888 the summary mentions; unless a caller sets it,
	/// InitParams passes null.
	/// </summary>
	private string combiNo;
	///<summary>
    /// 组合交易影响串
    /// 默认值：
    /// 8888
    /// 固定字符串
    ///</summary>
    public string CombiNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return combiNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          combiNo = value;
        }
    }
	private int reportNo;
	///<summary>
    /// 申报合同序号
    /// 默认值：
    ///</summary>
    public int ReportNo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return reportNo;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          reportNo = value;
        }
    }
	private string orderId;
	///<summary>
    /// 普通委托编号
    /// 默认值：
    /// 狭义的普通委托序号，广义的普通委托编号，在委托列表餐数项，交易参数新定义中，因此不用上送其他2个参数
    ///</summary>
    public string OrderId
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return orderId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          orderId = value;
        }
    }
	private string origOrderId;
	///<summary>
    /// 本地原始委托ID
    /// 默认值：
    /// UT处理，插入
    /// 选股交易传空
    ///</summary>
    public string OrigOrderId
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return origOrderId;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          origOrderId = value;
        }
    }
	private string enExchangeType;
	///<summary>
    /// 增强交易类型
    /// 默认值：
    //"置空"
    ///</summary>
    public string EnExchangeType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return enExchangeType;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          enExchangeType = value;
        }
    }
	private string enEntrustProp;
	///<summary>
    /// 增强属性
    /// 默认值：
    //"000000"
    //"置空"
    ///</summary>
    public string EnEntrustProp
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
          return enEntrustProp;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
          enEntrustProp = value;
        }
    }
	
    /// <summary>
    /// Constant 6111501, independent of any property, naming which request this object packs.
    /// </summary>
    public int FunctionID
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get{return 6111501 ;}
    }

    /// <summary>
    /// Works in two passes over one packer. AddField calls first declare a name, a type and the
    /// same two numbers for each slot. AddValue calls then fill the slots in that same order.
    /// Adding or removing a field means editing both lists at the same position. Each declared type
    /// must match the property's C# type: INT for int, CHAR for char, STRING for string, and RAW
    /// for the byte[] from Pwd.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
    {

       // Declaration pass. The numeric names, and the arguments 16000000 and 4, are passed
       // unchanged for every field; this first slot pairs with OpBranchNo.
       packer.AddField("23780",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("18858",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("11078",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("2080",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("18946",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       // The only RAW slot; it lines up with the sixth value, Pwd, whose getter returns byte[].
       packer.AddField("23838",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4) ;
       packer.AddField("8502",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("3198",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("906",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("2106",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("1004",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("1114",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("23982",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       // Slots fourteen and fifteen are INT, for ActionIn and LocateEntrustNo; SortDirection just
       // before them is CHAR.
       packer.AddField("18968",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("25232",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("24892",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("24110",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("25270",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("2186",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("5758",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       // Twenty-first slot, INT, paired with RequestNum.
       packer.AddField("23956",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       packer.AddField("26192",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       packer.AddField("2344",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("26232",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4) ;
       packer.AddField("2282",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_INT, 16000000, 4) ;
       // Last declared slot, STRING, paired with CombiNo, the twenty-sixth value; both lists must
       // end at the same count.
       packer.AddField("2320",Prironor.Api.Ufx.Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4) ;
       // Value pass. Each AddValue fills the next declared slot, so this first value lands in the
       // INT field declared first.
       packer.AddValue(this.OpBranchNo);
       packer.AddValue(this.OpEntrustWay);
       packer.AddValue(this.OpStation);
       packer.AddValue(this.OperatorNo);
       packer.AddValue(this.RoleType);
       // Reading Pwd here runs the conversion and encoding at this moment, using whatever Password
       // holds now.
       packer.AddValue(this.Pwd);
       packer.AddValue(this.UserToken);
       packer.AddValue(this.PtinvestAccount);
       packer.AddValue(this.BranchNo);
       packer.AddValue(this.TradeUnit);
       // ExchangeType goes in as the string it holds, so a code like "24" stays two characters in
       // its STRING slot.
       packer.AddValue(this.ExchangeType);
       packer.AddValue(this.StockCode);
       packer.AddValue(this.SortDirection);
       packer.AddValue(this.ActionIn);
       // LocateEntrustNo fills the fifteenth slot, declared INT.
       packer.AddValue(this.LocateEntrustNo);
       packer.AddValue(this.QueryType);
       packer.AddValue(this.QueryMode);
       packer.AddValue(this.EtfFlag);
       packer.AddValue(this.DirectNo);
       packer.AddValue(this.PositionStr);
       // RequestNum fills the twenty-first slot, declared INT; if it was never set, this sends 0.
       packer.AddValue(this.RequestNum);
       packer.AddValue(this.EnPtEntrustProp);
       packer.AddValue(this.OfFlag);
       packer.AddValue(this.QueryKind);
       packer.AddValue(this.SerialNo);
       // Twenty-sixth and final value. It closes the pairing with the last declared field, so the
       // packer receives as many values as fields.
       packer.AddValue(this.CombiNo);
    }
  }
}
