/*
 * Holds an Exercise query as a mutable IRequest: ExchangeID, ExerciseOrderSysID and InstrumentID
 * strings plus an integer RequestID, each read and written directly through its property.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqQryExerciseField : IRequest
{
	/// <summary>
	/// The setters store references as given, so a null or empty string is kept, and no field
	/// depends on another.
	/// </summary>
	private string exchangeID;

	private string exerciseOrderSysID;

	private string instrumentID;

	/// <summary>
	/// requestID stays 0 until assigned.
	/// </summary>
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

	public string ExerciseOrderSysID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return exerciseOrderSysID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			exerciseOrderSysID = value;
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
