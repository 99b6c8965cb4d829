/*
 * Holds the filter for a CombAction query as a mutable IRequest: the CombOrderSysID and ExchangeID
 * strings and an integer RequestID, each kept in its own private field and passed through
 * unchanged by its property.
 */
using System.Runtime.CompilerServices;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request;

public class SpeedReqQryCombActionField : IRequest
{
	private string combOrderSysID;

	private string exchangeID;

	private int requestID;

	public string CombOrderSysID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return combOrderSysID;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			combOrderSysID = value;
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
