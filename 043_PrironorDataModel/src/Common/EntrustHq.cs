/*
 * Holds one order entry's data: instrument code, exchange type, prices, trade direction and
 * amount, plus a minimum amount and a quote snapshot. Every property is a plain get/set over its
 * field, with no checks and no change notification, so callers must validate values themselves.
 */
namespace Prironor.DataModel.Common;

public class EntrustHq
{
	private bool _bol;

	private EntrustHqType _type;

	private string _code;

	private string _exchangeType;

	private double _lastPx;

	/// <summary>
	/// This is a char and defaults to '\0' until assigned, so an unset direction reads as that
	/// value.
	/// </summary>
	private char _tradeDirection;

	private int _entrustAmount;

	/// <summary>
	/// Prices are doubles, so comparing BuyPx, SalePx, LastPx or EntrustPx exactly is subject to
	/// floating-point rounding.
	/// </summary>
	private double _buyPx;

	private double _salePx;

	private double _entrustPx;

	public bool bol
	{
		get
		{
			return _bol;
		}
		set
		{
			_bol = value;
		}
	}

	public EntrustHqType Type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}

	public string Code
	{
		get
		{
			return _code;
		}
		set
		{
			_code = value;
		}
	}

	public string ExchangeType
	{
		get
		{
			return _exchangeType;
		}
		set
		{
			_exchangeType = value;
		}
	}

	public double LastPx
	{
		get
		{
			return _lastPx;
		}
		set
		{
			_lastPx = value;
		}
	}

	public char TradeDirection
	{
		get
		{
			return _tradeDirection;
		}
		set
		{
			_tradeDirection = value;
		}
	}

	public int EntrustAmount
	{
		get
		{
			return _entrustAmount;
		}
		set
		{
			_entrustAmount = value;
		}
	}

	public double BuyPx
	{
		get
		{
			return _buyPx;
		}
		set
		{
			_buyPx = value;
		}
	}

	public double SalePx
	{
		get
		{
			return _salePx;
		}
		set
		{
			_salePx = value;
		}
	}

	public double EntrustPx
	{
		get
		{
			return _entrustPx;
		}
		set
		{
			_entrustPx = value;
		}
	}

	/// <summary>
	/// 最小委托数量
	/// </summary>
	public int MinAmount { get; set; }

	/// <summary>
	/// 行情快照
	/// </summary>
	public Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot HQ { get; set; }
}
