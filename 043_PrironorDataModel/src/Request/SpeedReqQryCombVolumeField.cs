/*
 * Holds the parameters of a CombVolume query as a mutable IRequest: four strings for the exchange,
 * instrument, comb strategy and comb position, a single-character CombDirection, and an integer
 * RequestID. Each property reads or writes its own private field directly, with no checks.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqQryCombVolumeField : IRequest
{
	/// <summary>
	/// Unset strings remain null rather than empty.
	/// </summary>
	private string exchangeID;

	private string instrumentID;

	private string combStrategyID;

	private string combPositionID;

	/// <summary>
	/// CombDirection is a char that holds '\0' when unset; no allowed values are checked, so any
	/// character is stored.
	/// </summary>
	private char combDirection;

	private int requestID;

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

	public string CombStrategyID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return combStrategyID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			combStrategyID = value;
		}
	}

	public string CombPositionID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return combPositionID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			combPositionID = value;
		}
	}

	public char CombDirection
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return combDirection;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			combDirection = value;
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
