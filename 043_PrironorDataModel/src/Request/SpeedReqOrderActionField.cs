/*
 * Holds one order-action request as a mutable IRequest: ExchangeID, OrderRef and OrderSysID
 * strings and SessionID and RequestID integers, each read and written through a property that
 * passes the value straight to or from its private field.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqOrderActionField : IRequest
{
	private string exchangeID;

	private string orderRef;

	private string orderSysID;

	private int sessionID;

	private int requestID;

	/// <summary>
	/// Setters keep values as given, so null strings are stored; unset strings stay null and unset
	/// ints stay 0.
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

	public string OrderRef
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return orderRef;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			orderRef = value;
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

	public int SessionID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return sessionID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			sessionID = value;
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
