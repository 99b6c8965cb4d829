/*
 * Holds an Order query as a mutable IRequest: ExchangeID, InstrumentID and OrderSysID strings plus
 * an integer RequestID, each stored and returned unchanged by its property.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqQryOrderField : IRequest
{
	private string exchangeID;

	private string instrumentID;

	private string orderSysID;

	private int requestID;

	/// <summary>
	/// This class requires no field; any combination may be left null, and the setters do no
	/// trimming or checking.
	/// </summary>
	public string ExchangeID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return exchangeID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			exchangeID = value;
		}
	}

	public string InstrumentID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return instrumentID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			instrumentID = value;
		}
	}

	public string OrderSysID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return orderSysID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			orderSysID = value;
		}
	}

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
}
