/*
 * Converts native trading-API reply callbacks into managed objects and raises the matching managed
 * event. The covered replies are exercise orders, locks, combinations, quotes, option self-hedging
 * settings, positions and account funds. Each static method receives the wrapper pointer c, a
 * pointer to a reply struct, a pointer to an error-info struct, a request id and a last-in-series
 * flag. It copies the error info and the reply into newly allocated managed objects, leaving
 * either one null when its pointer is null. It then calls the same-named handler on
 * c->CLRCallEvent, passing the request id and flag through unchanged; no state is kept between
 * calls.
 */
using System.Runtime.InteropServices;
using System.Security;
namespace CLRHSInsTraderApi
{
    //支持API与C#交互的SPI_impl包装类
    internal unsafe partial class Module1
    {
        #region 执行宣告响应,ExecOrder系列,跟Order系列比较类似
        
        /// <summary>
        /// Handles the reply to an exercise order insertion. bIsLast is marshalled as a single byte
        /// (UnmanagedType.U1), matching a one-byte native bool rather than the default four-byte
        /// Win32 BOOL. Every method in this file uses the same attribute, so a new forwarder should
        /// copy it too.
        /// </summary>
        internal static void ForwardRspExerciseOrderInsert(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspExerciseOrderInsertField* pRspExerciseOrderInsert,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			// The error object stays null when no error struct is passed. Handlers must check for
			// null before reading ErrorID or ErrorMsg.
			TALBERIAInsRspInfoField csobj6 = null;
			if (pRspInfo != null)
			{
				csobj6 = new TALBERIAInsRspInfoField();
				csobj6.ErrorID =(*pRspInfo).ErrorID;
				// ErrorMsg is converted from the field value itself, while the reply's text fields
				// below are converted from the address of each inline field. Each ErrorMsg
				// conversion in this file follows this form.
				csobj6.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspExerciseOrderInsertField csobj = null;
			// A null reply pointer leaves csobj null, but the handler is still called, so it
			// receives the error info and bIsLast even when there is no data.
			if (pRspExerciseOrderInsert != null)
			{
				csobj = new TALBERIAInsRspExerciseOrderInsertField();
				// Each text field is read from its own storage inside the native struct by taking
				// its address. CCLRTools.PtrCharToString then turns it into a managed string.
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).AccountID));
				csobj.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).BrokerOrderID));
				csobj.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).ExerciseOrderSysID));
				// Numeric, status and type fields such as SessionID, OrderVolume, ExerciseType and
				// OrderStatus are copied verbatim, with no range check or translation.
				csobj.SessionID = (*pRspExerciseOrderInsert).SessionID;
				csobj.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).ExerciseRef));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderInsert).InstrumentID));
				csobj.OrderVolume = (*pRspExerciseOrderInsert).OrderVolume;
				csobj.ExerciseType = (*pRspExerciseOrderInsert).ExerciseType;
				csobj.HedgeType = (*pRspExerciseOrderInsert).HedgeType;
				csobj.OrderStatus = (*pRspExerciseOrderInsert).OrderStatus;
				csobj.InsertTime = (*pRspExerciseOrderInsert).InsertTime;
				csobj.OffsetFlag = (*pRspExerciseOrderInsert).OffsetFlag;
			}
			// The handler runs only after both managed objects are fully built, so it never reads
			// the native structs. nRequestID and bIsLast pass through untouched, so the handler
			// can tie the reply to its request and see whether more calls follow in the series.
			c->CLRCallEvent.OnRspExerciseOrderInsert(csobj,
				csobj6,
				nRequestID, 
				bIsLast);
		}
		#endregion

		#region 执行撤单响应

		/// <summary>
		/// Reply to cancelling an exercise order. It follows the same flow as the insertion reply,
		/// but carries ExecOrderActionRef in place of the volume, type and time fields.
		/// </summary>
		internal static void ForwardRspExerciseOrderAction(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspExerciseOrderActionField* pRspExerciseOrderAction,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj6 = null;
			if (pRspInfo != null)
			{
				csobj6 = new TALBERIAInsRspInfoField();
				csobj6.ErrorID =(*pRspInfo).ErrorID;
				csobj6.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			// Only the fields assigned below reach the managed object. Any other member of the
			// native struct is not carried over.
			TALBERIAInsRspExerciseOrderActionField csobj = null;
			if (pRspExerciseOrderAction != null)
			{
				csobj = new TALBERIAInsRspExerciseOrderActionField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).AccountID));
				csobj.BrokerOrderID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).BrokerOrderID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).ExchangeID));
				csobj.ExerciseOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).ExerciseOrderSysID));
                csobj.ExerciseRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).ExerciseRef));
				csobj.SessionID = (*pRspExerciseOrderAction).SessionID;
				csobj.OrderStatus = (*pRspExerciseOrderAction).OrderStatus;
				csobj.ExecOrderActionRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspExerciseOrderAction).ExecOrderActionRef));		
			}
			// The error object is passed in the second position, as in every forwarder here,
			// whatever its local name.
			c->CLRCallEvent.OnRspExerciseOrderAction(csobj,
				csobj6,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region  锁定查询可用，用户查询可锁定仓位数量响应
		
		/// <summary>
		/// Reply to the lockable-volume query. Each call delivers at most one record, and the
		/// handler receives the calls one by one. Gathering several records under one nRequestID is
		/// left to the handler, which can use bIsLast to know when the series ends.
		/// </summary>
		internal static void ForwardRspQueryLockVolume(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQueryLockVolumeField* pRspQueryLockVolume,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			// The numeric suffixes on the error-object locals (csobj3 here, csobj6, csobj46
			// elsewhere) differ from method to method. In the code they are only local names and
			// play the same role throughout.
			TALBERIAInsRspInfoField csobj3 = null;
			if (pRspInfo != null)
			{
				csobj3 = new TALBERIAInsRspInfoField();
				csobj3.ErrorID =(*pRspInfo).ErrorID;
				csobj3.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQueryLockVolumeField csobj = null;
			if (pRspQueryLockVolume != null)
			{
				csobj = new TALBERIAInsRspQueryLockVolumeField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQueryLockVolume).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQueryLockVolume).ExchangeID));
				csobj.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQueryLockVolume).UnderlyingInstrID));
				csobj.LockType = (*pRspQueryLockVolume).LockType;
				// AvailablePositionVolume is passed as reported, with no clamping. For example, a
				// native 0 reaches the handler as 0, not null.
				csobj.AvailablePositionVolume = (*pRspQueryLockVolume).AvailablePositionVolume;
			}
			c->CLRCallEvent.OnRspQueryLockVolume(csobj,
				csobj3,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 锁定请求响应
		
		/// <summary>
		/// Reply to a lock request. It mirrors the exercise insertion reply and adds
		/// LockOrderSysID, LockRef and UnderlyingAccountID.
		/// </summary>
		internal static void ForwardRspLockInsert(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspLockInsertField* pRspLockInsert,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj6 = null;
			if (pRspInfo != null)
			{
				csobj6 = new TALBERIAInsRspInfoField();
				csobj6.ErrorID =(*pRspInfo).ErrorID;
				csobj6.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspLockInsertField csobj = null;
			if (pRspLockInsert != null)
			{
				csobj = new TALBERIAInsRspLockInsertField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).AccountID));
				csobj.LockOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).LockOrderSysID));
				csobj.SessionID = (*pRspLockInsert).SessionID;
                csobj.LockRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).LockRef));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).ExchangeID));
				csobj.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).UnderlyingInstrID));
				csobj.LockType = (*pRspLockInsert).LockType;
				csobj.OrderVolume = (*pRspLockInsert).OrderVolume;
				// UnderlyingAccountID is converted between numeric assignments. The order of these
				// assignments has no effect, because each line reads an independent field of the
				// struct.
				csobj.UnderlyingAccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspLockInsert).UnderlyingAccountID));
				csobj.OrderStatus = (*pRspLockInsert).OrderStatus;
				csobj.InsertTime = (*pRspLockInsert).InsertTime;
			}
			c->CLRCallEvent.OnRspLockInsert(csobj,
				csobj6,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region  组合持仓明细查询响应
		
		/// <summary>
		/// Reply to the combination position detail query. It copies the instrument, the
		/// combination strategy and position ids as text, and CombDirection and MaxOrderVolumeUnit
		/// as raw values.
		/// </summary>
		internal static void ForwardRspQryCombVolume(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQryCombVolumeField* pRspQryCombVolume,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj5 = null;
			if (pRspInfo != null)
			{
				csobj5 = new TALBERIAInsRspInfoField();
				csobj5.ErrorID =(*pRspInfo).ErrorID;
				csobj5.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQryCombVolumeField csobj = null;
			if (pRspQryCombVolume != null)
			{
				csobj = new TALBERIAInsRspQryCombVolumeField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryCombVolume).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryCombVolume).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryCombVolume).InstrumentID));
				csobj.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryCombVolume).CombStrategyID));
				csobj.CombPositionID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryCombVolume).CombPositionID));
				csobj.CombDirection = (*pRspQryCombVolume).CombDirection;
				csobj.MaxOrderVolumeUnit = (*pRspQryCombVolume).MaxOrderVolumeUnit;
			}
			c->CLRCallEvent.OnRspQryCombVolume(csobj,
				csobj5,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 组合请求响应
		
		/// <summary>
		/// Reply to a combination request. HedgeType and SecondHedgeType are two separate raw
		/// fields, and both are copied without comparing one to the other.
		/// </summary>
		internal static void ForwardRspCombActionInsert(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspCombActionInsertField* pRspCombActionInsert,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj7 = null;
			if (pRspInfo != null)
			{
				csobj7 = new TALBERIAInsRspInfoField();
				csobj7.ErrorID =(*pRspInfo).ErrorID;
				csobj7.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspCombActionInsertField csobj = null;
			if (pRspCombActionInsert != null)
			{
				csobj = new TALBERIAInsRspCombActionInsertField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).AccountID));
				csobj.SessionID = (*pRspCombActionInsert).SessionID;
				csobj.ComOrderRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).ComOrderRef));
				csobj.CombOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).CombOrderSysID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).InstrumentID));
				csobj.CombStrategyID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).CombStrategyID));
				csobj.CombPositionID = CCLRTools.PtrCharToString((sbyte*)&((*pRspCombActionInsert).CombPositionID));
				csobj.CombDirection = (*pRspCombActionInsert).CombDirection;
				csobj.OrderVolume = (*pRspCombActionInsert).OrderVolume;
				csobj.HedgeType = (*pRspCombActionInsert).HedgeType;
				csobj.OrderStatus = (*pRspCombActionInsert).OrderStatus;
				csobj.InsertTime = (*pRspCombActionInsert).InsertTime;
				// Direction is copied here alongside CombDirection. The two are distinct fields
				// and neither is derived from the other.
				csobj.Direction = (*pRspCombActionInsert).Direction;
				csobj.SecondHedgeType = (*pRspCombActionInsert).SecondHedgeType;
			}
			c->CLRCallEvent.OnRspCombActionInsert(csobj,
				csobj7,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 询价请求响应
		
		/// <summary>
		/// Reply to a request for quote. Only four fields are copied (AccountID, ExchangeID,
		/// InstrumentID, OrderStatus), so a handler needing anything else from the native struct
		/// will not find it on the managed object.
		/// </summary>
		internal static void ForwardRspForQuoteInsert(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspForQuoteInsertField* pRspForQuoteInsert,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj6 = null;
			if (pRspInfo != null)
			{
				csobj6 = new TALBERIAInsRspInfoField();
				csobj6.ErrorID =(*pRspInfo).ErrorID;
				csobj6.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspForQuoteInsertField csobj = null;
			if (pRspForQuoteInsert != null)
			{
				csobj = new TALBERIAInsRspForQuoteInsertField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspForQuoteInsert).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspForQuoteInsert).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspForQuoteInsert).InstrumentID));
				csobj.OrderStatus = (*pRspForQuoteInsert).OrderStatus;
			}
			c->CLRCallEvent.OnRspForQuoteInsert(csobj,
				csobj6,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 报价请求响应
		
		/// <summary>
		/// Reply to a quote insertion. Bid and ask sides each get their own offset flag, hedge
		/// type, price, volume, order reference and later a system id. Both sides therefore reach
		/// the handler in a single call, together with the quote-level references and status.
		/// </summary>
		internal static void ForwardRspQuoteInsert(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQuoteInsertField* pRspQuoteInsert,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			// The error local here is csobj16. Despite the number, it holds the same error info as
			// in every other method.
			TALBERIAInsRspInfoField csobj16 = null;
			if (pRspInfo != null)
			{
				csobj16 = new TALBERIAInsRspInfoField();
				csobj16.ErrorID =(*pRspInfo).ErrorID;
				csobj16.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQuoteInsertField csobj = null;
			if (pRspQuoteInsert != null)
			{
				csobj = new TALBERIAInsRspQuoteInsertField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).InstrumentID));
				csobj.BidOffsetFlag = (*pRspQuoteInsert).BidOffsetFlag;
				csobj.BidHedgeType = (*pRspQuoteInsert).BidHedgeType;
				// Prices are copied with no rounding. Whatever value the native struct holds is
				// exactly what the managed field receives.
				csobj.BidOrderPrice = (*pRspQuoteInsert).BidOrderPrice;
				csobj.BidOrderVolume = (*pRspQuoteInsert).BidOrderVolume;
				csobj.BidOrderRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).BidOrderRef));
				csobj.AskOffsetFlag = (*pRspQuoteInsert).AskOffsetFlag;
				csobj.AskHedgeType = (*pRspQuoteInsert).AskHedgeType;
				csobj.AskOrderPrice = (*pRspQuoteInsert).AskOrderPrice;
				csobj.AskOrderVolume = (*pRspQuoteInsert).AskOrderVolume;
				csobj.AskOrderRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).AskOrderRef));
				// ForQuoteSysID, QuoteRef and QuoteBrokerID are all converted as text through
				// their field addresses, like the account and exchange ids.
				csobj.ForQuoteSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).ForQuoteSysID));
				csobj.QuoteRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).QuoteRef));
				csobj.QuoteBrokerID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).QuoteBrokerID));
				csobj.BidOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).BidOrderSysID));
				csobj.AskOrderSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).AskOrderSysID));
				csobj.SessionID = (*pRspQuoteInsert).SessionID;
				csobj.InsertTime = (*pRspQuoteInsert).InsertTime;
				csobj.OrderStatus = (*pRspQuoteInsert).OrderStatus;
				// TopOrderType is copied raw, like OrderStatus, with no mapping to another set of
				// values.
				csobj.TopOrderType = (*pRspQuoteInsert).TopOrderType;
				csobj.QuoteSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteInsert).QuoteSysID));
			}
			c->CLRCallEvent.OnRspQuoteInsert(csobj,
				csobj16,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 报价撤单响应
		
		/// <summary>
		/// Reply to a quote cancellation. It carries both QuoteRef and QuoteActionRef as separate
		/// text fields, plus the quote system id, status and insert time.
		/// </summary>
		internal static void ForwardRspQuoteAction(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQuoteActionField* pRspQuoteAction,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj8 = null;
			if (pRspInfo != null)
			{
				csobj8 = new TALBERIAInsRspInfoField();
				csobj8.ErrorID =(*pRspInfo).ErrorID;
				csobj8.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQuoteActionField csobj = null;
			if (pRspQuoteAction != null)
			{
				csobj = new TALBERIAInsRspQuoteActionField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteAction).AccountID));
				csobj.QuoteSysID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteAction).QuoteSysID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteAction).ExchangeID));
				csobj.SessionID = (*pRspQuoteAction).SessionID;
				csobj.QuoteRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteAction).QuoteRef));
				csobj.QuoteActionRef = CCLRTools.PtrCharToString((sbyte*)&((*pRspQuoteAction).QuoteActionRef));
				csobj.OrderStatus = (*pRspQuoteAction).OrderStatus;
				csobj.InsertTime = (*pRspQuoteAction).InsertTime;
			}
			c->CLRCallEvent.OnRspQuoteAction(csobj,
				csobj8,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 期权自对冲设置响应

		/// <summary>
		/// Reply to an option self-hedging setting. OrderVolume and SelfCloseType are copied raw
		/// next to the account, exchange and instrument strings.
		/// </summary>
		internal static void ForwardRspOptOffsetSet(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspOptOffsetSetField* pRspOptOffsetSet,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj6 = null;
			if (pRspInfo != null)
			{
				csobj6 = new TALBERIAInsRspInfoField();
				csobj6.ErrorID =(*pRspInfo).ErrorID;
				csobj6.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspOptOffsetSetField csobj = null;
			if (pRspOptOffsetSet != null)
			{
				csobj = new TALBERIAInsRspOptOffsetSetField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetSet).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetSet).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetSet).InstrumentID));
				csobj.OrderVolume = (*pRspOptOffsetSet).OrderVolume;
				csobj.SelfCloseType = (*pRspOptOffsetSet).SelfCloseType;
			}
			c->CLRCallEvent.OnRspOptOffsetSet(csobj,
				csobj6,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 期权自对冲撤单响应
		
		/// <summary>
		/// Reply to cancelling a self-hedging setting. Unlike the setting reply, no volume is
		/// copied, only the identifiers and SelfCloseType.
		/// </summary>
		internal static void ForwardRspOptOffsetAction(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspOptOffsetActionField* pRspOptOffsetAction,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj8 = null;
			if (pRspInfo != null)
			{
				csobj8 = new TALBERIAInsRspInfoField();
				csobj8.ErrorID =(*pRspInfo).ErrorID;
				csobj8.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspOptOffsetActionField csobj = null;
			if (pRspOptOffsetAction != null)
			{
				csobj = new TALBERIAInsRspOptOffsetActionField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetAction).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetAction).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspOptOffsetAction).InstrumentID));
				csobj.SelfCloseType = (*pRspOptOffsetAction).SelfCloseType;
			}
			c->CLRCallEvent.OnRspOptOffsetAction(csobj,
				csobj8,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 持仓响应
		
		/// <summary>
		/// Reply to a position query, the largest mapping in this file. Each call carries at most
		/// one position record, built from its account, exchange, instrument, direction and hedge
		/// type. Volumes, margins, premiums, commissions, costs and profits are then copied one to
		/// one.
		/// </summary>
		internal static void ForwardRspQryPosition(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQryPositionField* pRspQryPosition,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj46 = null;
			if (pRspInfo != null)
			{
				csobj46 = new TALBERIAInsRspInfoField();
				csobj46.ErrorID =(*pRspInfo).ErrorID;
				csobj46.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQryPositionField csobj = null;
			if (pRspQryPosition != null)
			{
				csobj = new TALBERIAInsRspQryPositionField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryPosition).AccountID));
				csobj.ExchangeID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryPosition).ExchangeID));
				csobj.InstrumentID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryPosition).InstrumentID));
				csobj.Direction = (*pRspQryPosition).Direction;
				csobj.HedgeType = (*pRspQryPosition).HedgeType;
				// YdPositionVolume, PositionVolume and TodayPositionVolume are three independent
				// fields. Nothing here checks or derives one from the others, so a struct holding
				// 3, 5 and 1 reaches the handler as 3, 5 and 1 even though those do not add up.
				csobj.YdPositionVolume = (*pRspQryPosition).YdPositionVolume;
				csobj.PositionVolume = (*pRspQryPosition).PositionVolume;
				csobj.TodayPositionVolume = (*pRspQryPosition).TodayPositionVolume;
				csobj.AvailablePositionVolume = (*pRspQryPosition).AvailablePositionVolume;
				csobj.TodayAvailablePositionVolume = (*pRspQryPosition).TodayAvailablePositionVolume;
				csobj.PositionMargin = (*pRspQryPosition).PositionMargin;
				csobj.Premium = (*pRspQryPosition).Premium;
				csobj.Commission = (*pRspQryPosition).Commission;
				// Frozen volumes, margins, premiums and commissions are each copied from their own
				// native field. No total is computed here.
				csobj.OpenFrozenVolume = (*pRspQryPosition).OpenFrozenVolume;
				csobj.CloseFrozenVolume = (*pRspQryPosition).CloseFrozenVolume;
				csobj.CombVolume = (*pRspQryPosition).CombVolume;
				csobj.ExerciseFrozenVolume = (*pRspQryPosition).ExerciseFrozenVolume;
				csobj.FrozenMargin = (*pRspQryPosition).FrozenMargin;
				csobj.ExerciseFrozenMargin = (*pRspQryPosition).ExerciseFrozenMargin;
				csobj.FrozenPremium = (*pRspQryPosition).FrozenPremium;
				csobj.FrozenCommission = (*pRspQryPosition).FrozenCommission;
				csobj.OpenVolume = (*pRspQryPosition).OpenVolume;
				csobj.CloseVolume = (*pRspQryPosition).CloseVolume;
				// Balances, costs and both sets of profit figures (plain and ByDate) are separate
				// values copied verbatim. No profit is recomputed from prices or volumes.
				csobj.OpenBalance = (*pRspQryPosition).OpenBalance;
				csobj.CloseBalance = (*pRspQryPosition).CloseBalance;
				csobj.OpenCost = (*pRspQryPosition).OpenCost;
				csobj.PositionCost = (*pRspQryPosition).PositionCost;
				csobj.PositionProfit = (*pRspQryPosition).PositionProfit;
				csobj.CloseProfit = (*pRspQryPosition).CloseProfit;
				csobj.PositionProfitByDate = (*pRspQryPosition).PositionProfitByDate;
				csobj.CloseProfitByDate = (*pRspQryPosition).CloseProfitByDate;
				csobj.OptionsMarketValue = (*pRspQryPosition).OptionsMarketValue;
				// UnderlyingInstrID is the only text field after the long numeric block. It is
				// converted through its address like the ids above.
				csobj.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryPosition).UnderlyingInstrID));
				// CurrencyID is assigned directly rather than through PtrCharToString. It is
				// therefore a non-text field in the native struct and reaches the handler in its
				// raw form.
				csobj.CurrencyID = (*pRspQryPosition).CurrencyID;
				csobj.TASPositionVolume = (*pRspQryPosition).TASPositionVolume;
				csobj.TASPositionCost = (*pRspQryPosition).TASPositionCost;
			}
			c->CLRCallEvent.OnRspQryPosition(csobj,
				csobj46,
				nRequestID, 
				bIsLast);
		}
		#endregion
		#region 资金账户响应
		
		/// <summary>
		/// Reply to the trading account funds query. It holds one text field, AccountID, followed
		/// by balances, margins, premiums, commissions, profits, deposits, withdrawals, mortgages
		/// and frozen amounts, each copied verbatim.
		/// </summary>
		internal static void ForwardRspQryTradingAccount(CCLRHSInsTraderSpi_impl* c,
			CHSInsRspQryTradingAccountField* pRspQryTradingAccount,
			CHSInsRspInfoField* pRspInfo,
			int nRequestID, 
			[MarshalAs(UnmanagedType.U1)] bool bIsLast)
		{
			TALBERIAInsRspInfoField csobj25 = null;
			if (pRspInfo != null)
			{
				csobj25 = new TALBERIAInsRspInfoField();
				csobj25.ErrorID =(*pRspInfo).ErrorID;
				csobj25.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)(*pRspInfo).ErrorMsg);
			}
			TALBERIAInsRspQryTradingAccountField csobj = null;
			if (pRspQryTradingAccount != null)
			{
				csobj = new TALBERIAInsRspQryTradingAccountField();
				csobj.AccountID = CCLRTools.PtrCharToString((sbyte*)&((*pRspQryTradingAccount).AccountID));
				// The Yd-prefixed balances and their current counterparts are copied as separate
				// values. No movement between them is calculated here.
				csobj.YdBalance = (*pRspQryTradingAccount).YdBalance;
				csobj.YdPositionMargin = (*pRspQryTradingAccount).YdPositionMargin;
				csobj.YdFundEquity = (*pRspQryTradingAccount).YdFundEquity;
				csobj.YdWarrantMortgage = (*pRspQryTradingAccount).YdWarrantMortgage;
				csobj.FundEquity = (*pRspQryTradingAccount).FundEquity;
				csobj.OptionsMarketValue = (*pRspQryTradingAccount).OptionsMarketValue;
				csobj.Equity = (*pRspQryTradingAccount).Equity;
				csobj.AvailableBalance = (*pRspQryTradingAccount).AvailableBalance;
				csobj.WithdrawBalance = (*pRspQryTradingAccount).WithdrawBalance;
				csobj.Margin = (*pRspQryTradingAccount).Margin;
				csobj.FrozenMargin = (*pRspQryTradingAccount).FrozenMargin;
				csobj.ExerciseFrozenMargin = (*pRspQryTradingAccount).ExerciseFrozenMargin;
				// RiskDegree is copied as reported, and so is HedgeRiskDegree below. Neither is
				// recomputed from Equity, Margin or AvailableBalance in this method.
				csobj.RiskDegree = (*pRspQryTradingAccount).RiskDegree;
				csobj.Premium = (*pRspQryTradingAccount).Premium;
				csobj.FrozenPremium = (*pRspQryTradingAccount).FrozenPremium;
				csobj.Commission = (*pRspQryTradingAccount).Commission;
				csobj.FrozenCommission = (*pRspQryTradingAccount).FrozenCommission;
				csobj.CloseProfit = (*pRspQryTradingAccount).CloseProfit;
				csobj.PositionProfit = (*pRspQryTradingAccount).PositionProfit;
				csobj.CloseProfitByDate = (*pRspQryTradingAccount).CloseProfitByDate;
				csobj.PositionProfitByDate = (*pRspQryTradingAccount).PositionProfitByDate;
				csobj.Deposit = (*pRspQryTradingAccount).Deposit;
				csobj.Withdraw = (*pRspQryTradingAccount).Withdraw;
				csobj.FundMortgage = (*pRspQryTradingAccount).FundMortgage;
				csobj.WarrantMortgage = (*pRspQryTradingAccount).WarrantMortgage;
				csobj.FrozenBalance = (*pRspQryTradingAccount).FrozenBalance;
				csobj.UnFrozenBalance = (*pRspQryTradingAccount).UnFrozenBalance;
				// As in the position reply, CurrencyID is a direct assignment with no string
				// conversion, so it keeps the raw native value.
				csobj.CurrencyID = (*pRspQryTradingAccount).CurrencyID;
                csobj.HedgeRiskDegree = (*pRspQryTradingAccount).HedgeRiskDegree;
			}
			// The handler receives the account object, or null when no reply struct was passed,
			// together with the error info, the request id and the series flag.
			c->CLRCallEvent.OnRspQryTradingAccount(csobj,
				csobj25,
				nRequestID, 
				bIsLast);
		}
		#endregion

	}
}
