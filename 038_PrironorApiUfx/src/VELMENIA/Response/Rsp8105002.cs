/*
 * Holds one reply record as plain properties and fills them from a T2 unpacker. A caller creates
 * an instance with the empty constructor, then calls Parser with an IT2UnPacker. Parser reads each
 * field under a key returned by aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 and stores it through the matching
 * property setter. RequestID, ErrorNo and ErrorInfo are kept apart from the parsed fields, and
 * Parser never assigns them. Every accessor and the constructor carry NoInlining, so the JIT keeps
 * each one as a separate call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.VELMENIA;
using Prironor.Api.Ufx.T2Conn;
using A83qES85rpywKVsjn0;
using System.Runtime.CompilerServices;
namespace Prironor.Api.Ufx.VELMENIA.Response
{
	/// <summary>
	/// Rsp8105002 的摘要说明
	/// </summary>
	public class Rsp8105002 : Prironor.Api.Ufx.T2Conn.IApiRsp
	{

		/// <summary>
		/// Only the RequestID property reads or writes this field, so its value comes only from
		/// whoever sets RequestID.
		/// </summary>
		int requestID;
		
		/// <summary>
		/// RequestID
		/// </summary>
		public int RequestID {
			// NoInlining makes this getter a real method call on every access rather than a field
			// read folded into the caller. The same attribute is on every accessor below.
			[MethodImpl(MethodImplOptions.NoInlining)]get { return requestID; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { requestID = value; }
		}

		/// <summary>
		/// Parser does not write this field or errorInfo, so after parsing they still hold 0 and
		/// null unless a caller has set them.
		/// </summary>
		int errorNo;
		
		/// <summary>
		/// ErrorNo
		/// </summary>
		public int ErrorNo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return errorNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { errorNo = value; }
		}

		string errorInfo;
		
		/// <summary>
		/// ErrorInfo
		/// </summary>
		public string ErrorInfo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return errorInfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { errorInfo = value; }
		}

		/// <summary>
		/// Parser reads this field first, as an int, passing 0 as the second argument of GetInt.
		/// The field also holds 0 if Parser is never called.
		/// </summary>
		int directNo;
		
		/// <summary>
		/// 直接号
		/// </summary>
		public int DirectNo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return directNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { directNo = value; }
		}

		int entrustNo;
		
		/// <summary>
		/// 委托号
		/// </summary>
		public int EntrustNo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustNo = value; }
		}

		/// <summary>
		/// Before Parser runs, this string is null, the language default. Parser's GetStr call
		/// passes an empty string as its second argument, so null and empty can mean different
		/// things for these string fields.
		/// </summary>
		string ptEntrustReference;
		
		/// <summary>
		/// 系统委托号
		/// </summary>
		public string PtEntrustReference {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return ptEntrustReference; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { ptEntrustReference = value; }
		}

		int ptSessionNo;
		
		/// <summary>
		/// 会话号
		/// </summary>
		public int PtSessionNo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return ptSessionNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { ptSessionNo = value; }
		}

		string exchangeType;
		
		/// <summary>
		/// 交易所类别
		/// </summary>
		public string ExchangeType {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return exchangeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { exchangeType = value; }
		}

		string futuCode;
		
		/// <summary>
		/// 期货代码
		/// </summary>
		public string FutuCode {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return futuCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { futuCode = value; }
		}

		/// <summary>
		/// Char fields start as '\0' before parsing, while Parser passes a space to GetChar as the
		/// second argument. Code that tests whether a flag is blank should allow for both values.
		/// </summary>
		char entrustBs;
		
		/// <summary>
		/// 买卖标志
		/// </summary>
		public char EntrustBs {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustBs; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustBs = value; }
		}

		char futuresDirection;
		
		/// <summary>
		/// 开平仓方向
		/// </summary>
		public char FuturesDirection {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return futuresDirection; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { futuresDirection = value; }
		}

		char hedgeType;
		
		/// <summary>
		/// 套保标志
		/// </summary>
		public char HedgeType {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return hedgeType; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { hedgeType = value; }
		}

		int entrustAmount;
		
		/// <summary>
		/// This quantity field is the one Parser's comment calls 委托数量. It is stored as an int, so
		/// amounts outside the int range cannot be held here.
		/// </summary>
		public int EntrustAmount {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustAmount; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustAmount = value; }
		}

		/// <summary>
		/// This is the only double field. GetDouble is given 0 as its second argument, and this
		/// class stores the result as returned, with no rounding.
		/// </summary>
		double futuEntrustPrice;
		
		/// <summary>
		/// 委托价格
		/// </summary>
		public double FutuEntrustPrice {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return futuEntrustPrice; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { futuEntrustPrice = value; }
		}

		string ptEntrustProp;
		
		/// <summary>
		/// 系统委托类型
		/// </summary>
		public string PtEntrustProp {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return ptEntrustProp; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { ptEntrustProp = value; }
		}

		char entrustStatus;
		
		/// <summary>
		/// 委托状态
		/// </summary>
		public char EntrustStatus {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustStatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustStatus = value; }
		}

		/// <summary>
		/// The value is kept as the plain int that GetInt produced. This class does not convert it
		/// to any time type.
		/// </summary>
		int entrustTime;
		
		/// <summary>
		/// 委托时间
		/// </summary>
		public int EntrustTime {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustTime; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustTime = value; }
		}

		char entrustType;
		
		/// <summary>
		/// 委托类型
		/// </summary>
		public char EntrustType {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return entrustType; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { entrustType = value; }
		}

		string traderAccount;
		
		/// <summary>
		/// 交易账号
		/// </summary>
		public string TraderAccount {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return traderAccount; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { traderAccount = value; }
		}

		char weaveType;
		
		/// <summary>
		/// 成交量创建模式
		/// </summary>
		public char WeaveType {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return weaveType; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { weaveType = value; }
		}

		string arbitCode;
		
		/// <summary>
		/// 套利代码
		/// </summary>
		public string ArbitCode {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return arbitCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { arbitCode = value; }
		}

		string secondCode;
		
		/// <summary>
		/// 第二合约代码
		/// </summary>
		public string SecondCode {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return secondCode; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { secondCode = value; }
		}

		char timeCondition;
		
		/// <summary>
		/// 委托期限
		/// </summary>
		public char TimeCondition {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return timeCondition; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { timeCondition = value; }
		}

		char volumeCondition;
		
		/// <summary>
		/// 申报方式
		/// </summary>
		public char VolumeCondition {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return volumeCondition; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { volumeCondition = value; }
		}

		/// <summary>
		/// This is read as an int with 0 as GetInt's second argument, the same as the other
		/// count-like fields.
		/// </summary>
		int fexMinVolume;
		
		/// <summary>
		/// 最小成交量
		/// </summary>
		public int FexMinVolume {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return fexMinVolume; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { fexMinVolume = value; }
		}

		string ptcombiNo;
		
		/// <summary>
		/// 系统组合合约号
		/// </summary>
		public string PtcombiNo {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return ptcombiNo; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { ptcombiNo = value; }
		}

		/// <summary>
		/// Like EntrustTime, this is a bare int taken straight from GetInt, with no conversion to a
		/// date type.
		/// </summary>
		int initDate;
		
		/// <summary>
		/// 初始日期
		/// </summary>
		public int InitDate {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return initDate; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { initDate = value; }
		}

		char fundRiskFlag;
		
		/// <summary>
		/// 基金风险确认标志
		/// </summary>
		public char FundRiskFlag {
			[MethodImpl(MethodImplOptions.NoInlining)]get { return fundRiskFlag; }
			[MethodImpl(MethodImplOptions.NoInlining)]set { fundRiskFlag = value; }
		}

		/// <summary>
		/// Copies fields from unPacker into properties, one call per property. It picks GetInt,
		/// GetStr, GetChar or GetDouble to match each property's type. Each key comes from
		/// aa3ZUEpaWbDgcMjtef.zgnUYztRHj2 called with a fixed number. The method returns nothing
		/// and does no checking of its own. A null unPacker throws NullReferenceException at the
		/// first read, before any property has changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(Prironor.Api.Ufx.Comm.IT2UnPacker unPacker, Prironor.Api.Ufx.Comm.IT2DataHandler t2 = null)
		{
			// The number passed to zgnUYztRHj2 is the only thing that ties this line to its field.
			// A line copied to add a new field therefore needs its own number; reusing this one
			// would read the same key twice.
			DirectNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2186), 0); // 直接号
			EntrustNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0); // 委托号
			PtEntrustReference = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2208), ""); // 系统委托号
			PtSessionNo = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2252), 0); // 会话号
			ExchangeType = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), ""); // 交易所类别
			FutuCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), ""); // 期货代码
			EntrustBs = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' '); // 买卖标志
			FuturesDirection = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2568), ' '); // 开平仓方向
			HedgeType = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' '); // 套保标志
			// The trailing comment gives the field name that the EntrustAmount property itself
			// lacks.
			EntrustAmount = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1460), 0); // 委托数量
			FutuEntrustPrice = unPacker.GetDouble(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3060), 0); // 委托价格
			PtEntrustProp = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2362), ""); // 系统委托类型
			EntrustStatus = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1230), ' '); // 委托状态
			EntrustTime = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2768), 0); // 委托时间
			EntrustType = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1542), ' '); // 委托类型
			// The result goes through the setter like every other field. If the read throws, the
			// properties set on earlier lines keep their new values and the later ones keep their
			// old ones.
			TraderAccount = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(22970), ""); // 交易账号
			WeaveType = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3332), ' '); // 成交量创建模式
			ArbitCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), ""); // 套利代码
			SecondCode = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3386), ""); // 第二合约代码
			TimeCondition = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2702), ' '); // 委托期限
			VolumeCondition = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2666), ' '); // 申报方式
			FexMinVolume = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3166), 0); // 最小成交量
			PtcombiNo = unPacker.GetStr(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), ""); // 系统组合合约号
			InitDate = unPacker.GetInt(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(884), 0); // 初始日期
			// This is the last read. After it, every property except RequestID, ErrorNo and
			// ErrorInfo has been assigned by this call.
			FundRiskFlag = unPacker.GetChar(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(21130), ' '); // 基金风险确认标志
		}
		/// <summary>
		/// The constructor does nothing beyond the field defaults: ints and the double are 0, chars
		/// are '\0' and strings are null until Parser or the setters assign them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]public Rsp8105002()
		{
		}
	}
}
