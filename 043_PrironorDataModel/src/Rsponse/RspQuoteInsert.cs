/*
 * Carries one quote-insert response as a plain record: the request it answers, a return code and
 * message, a bid leg and an ask leg each with its own order IDs, offset and hedge flags, price and
 * volume, then the quote identifiers, instrument, time, status and type. There is no logic,
 * validation or required call order; each property only reads or writes its own private field.
 * Every accessor and the constructor is marked NoInlining, so the JIT keeps each one as a separate
 * method call. Until a setter runs, numbers read as zero, chars as '\0' and strings as null.
 */
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    //交易所报价回报(RspQuoteInsert)
    public class RspQuoteInsert
    {
		//请求 ID
		private int requestID;
		public int RequestID
		{
			// NoInlining keeps this getter from being folded into its callers. The same attribute
			// repeats on every getter and setter below, so removing it here alone would make this
			// accessor behave unlike the rest.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  requestID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 requestID= value;
			}
		}
		
		//返回码
		private int errorNo;
		/// <summary>
		/// Stored exactly as given. Nothing here ties it to ErrorInfo, so the code and the message
		/// agree only if whoever fills the object sets both.
		/// </summary>
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 errorNo= value;
			}
		}
		
		//返回消息
		private string errorInfo;
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 errorInfo= value;
			}
		}
		
		//买方报单编号
		private string bidOrderSysID;
		public string BidOrderSysID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidOrderSysID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidOrderSysID= value;
			}
		}
		
		//买方来源报单号
		private string bidOrderRef;
		public string BidOrderRef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidOrderRef;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidOrderRef= value;
			}
		}
		
		//开平标志
		private char bidOffsetFlag;
		/// <summary>
		/// A single char flag with no allowed values defined in this class. An unset flag reads
		/// '\0', which a consumer cannot tell apart from a NUL stored on purpose.
		/// </summary>
		public char BidOffsetFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidOffsetFlag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidOffsetFlag= value;
			}
		}
		
		//投机套保标志
		private char bidHedgeType;
		public char BidHedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidHedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidHedgeType= value;
			}
		}
		
		//委托价格
		private double bidOrderPrice;
		public double BidOrderPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidOrderPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidOrderPrice= value;
			}
		}
		
		/// <summary>
		/// The volume is a double, not an int, so a fractional volume is stored as given and is
		/// never rounded or checked here.
		/// </summary>
		private double bidOrderVolume;
		public double BidOrderVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  bidOrderVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 bidOrderVolume= value;
			}
		}
		
		//开平标志
		private char askOffsetFlag;
		public char AskOffsetFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askOffsetFlag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askOffsetFlag= value;
			}
		}
		
		//投机套保标志
		private char askHedgeType;
		public char AskHedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askHedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askHedgeType= value;
			}
		}
		
		//委托价格
		private double askOrderPrice;
		public double AskOrderPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askOrderPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askOrderPrice= value;
			}
		}
		
		/// <summary>
		/// Mirrors BidOrderVolume for the ask leg. The two legs are independent fields, so nothing
		/// keeps their prices, volumes or flags consistent with each other.
		/// </summary>
		private double askOrderVolume;
		public double AskOrderVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askOrderVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askOrderVolume= value;
			}
		}
		
		//OrderSysID
		private string askOrderSysID;
		public string AskOrderSysID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askOrderSysID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askOrderSysID= value;
			}
		}
		
		//报单引用
		private string askOrderRef;
		public string AskOrderRef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  askOrderRef;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 askOrderRef= value;
			}
		}
		
		//报价方发出，是报价单的标识，用于trader查找对应的报价
		private string quoteRef;
		/// <summary>
		/// QuoteRef, QuoteBrokerID, QuoteSysID and ForQuoteSysID are separate strings with no
		/// cross-check. Any one of them may still be null while the others are set.
		/// </summary>
		public string QuoteRef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  quoteRef;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 quoteRef= value;
			}
		}
		
		//Broker运行之后每1次连接产生的唯一编号
		private int sessionID;
		public int SessionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  sessionID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 sessionID= value;
			}
		}
		
		//报价方内部产生，是Broker收到新报价的标识，用于区分不同的报价
		private string quoteBrokerID;
		public string QuoteBrokerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  quoteBrokerID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 quoteBrokerID= value;
			}
		}
		
		//报价编号
		private string quoteSysID;
		public string QuoteSysID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  quoteSysID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 quoteSysID= value;
			}
		}
		
		//相当于Rsp答应的询价编号
		private string forQuoteSysID;
		public string ForQuoteSysID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  forQuoteSysID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 forQuoteSysID= value;
			}
		}
		
		//合约代码
		private string instrumentID;
		public string InstrumentID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  instrumentID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 instrumentID= value;
			}
		}
		
		//报价时间
		private int insertTime;
		/// <summary>
		/// Kept as a plain int with no parsing or range check, so any integer is accepted, and zero
		/// also means the value was never set.
		/// </summary>
		public int InsertTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  insertTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 insertTime= value;
			}
		}
		
		//报单提交状态
		private char orderStatus;
		/// <summary>
		/// OrderStatus and TopOrderType are raw chars whose meanings this class does not define. A
		/// consumer must not assume a non-default value was ever assigned.
		/// </summary>
		public char OrderStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  orderStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 orderStatus= value;
			}
		}
		
		//报单类型
		private char topOrderType;
		public char TopOrderType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  topOrderType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 topOrderType= value;
			}
		}
		
		//报价的用途
		private string entrustOccasion;
		public string EntrustOccasion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return  entrustOccasion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{			
				 entrustOccasion= value;
			}
		}
		
		
		/// <summary>
		/// The constructor assigns nothing, so a new instance starts with every field at its
		/// default until the setters fill it, in any order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RspQuoteInsert()
		{
		}                        
	}
}
