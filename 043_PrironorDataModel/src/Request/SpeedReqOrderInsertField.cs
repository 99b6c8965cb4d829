/*
 * Carries the inputs of an order-insert request as a mutable IRequest object: exchange and
 * instrument strings, order reference and command strings, price and volume doubles,
 * single-character direction, offset, hedge and swap flags, and an integer RequestID. Every
 * property is a plain getter and setter on its own private field, with no validation, defaulting
 * or links between fields, so the caller must fill every value the receiver needs.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqOrderInsertField : IRequest
{
	/// <summary>
	/// The char fields hold '\0' until set; this class enforces no set of allowed codes, so any
	/// character is stored as given.
	/// </summary>
	private char direction;

	private string exchangeID;

	private char hedgeType;

	private string instrumentID;

	/// <summary>
	/// Volumes and prices are doubles, so values such as 0.1 or NaN are accepted unchanged, and no
	/// check ties MinVolume to OrderVolume.
	/// </summary>
	private double minVolume;

	private char offsetFlag;

	private string orderCommand;

	private double orderPrice;

	private string orderRef;

	private double orderVolume;

	private double springPrice;

	private char swapOrderFlag;

	private int requestID;

	public char Direction
	{
		// NoInlining keeps the JIT from inlining each accessor, so every read or write stays a
		// separate method call.
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return direction;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			direction = value;
		}
	}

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

	public char HedgeType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return hedgeType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			hedgeType = value;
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

	public double MinVolume
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return minVolume;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			minVolume = value;
		}
	}

	public char OffsetFlag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return offsetFlag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			offsetFlag = value;
		}
	}

	public string OrderCommand
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return orderCommand;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			orderCommand = value;
		}
	}

	public double OrderPrice
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return orderPrice;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			orderPrice = value;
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

	public double OrderVolume
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return orderVolume;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			orderVolume = value;
		}
	}

	public double SpringPrice
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return springPrice;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			springPrice = value;
		}
	}

	public char SwapOrderFlag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return swapOrderFlag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			swapOrderFlag = value;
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
