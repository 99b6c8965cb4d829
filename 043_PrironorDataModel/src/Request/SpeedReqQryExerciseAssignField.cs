/*
 * Holds an ExerciseAssign query as a mutable IRequest: ExchangeID and InstrumentID strings, a
 * single-character PositionType and an integer RequestID, each passed straight through its
 * property to a private field.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqQryExerciseAssignField : IRequest
{
	private string exchangeID;

	private string instrumentID;

	/// <summary>
	/// PositionType holds '\0' until set, and the setter accepts any character without checking it.
	/// </summary>
	private char positionType;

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

	public char PositionType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return positionType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			positionType = value;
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
