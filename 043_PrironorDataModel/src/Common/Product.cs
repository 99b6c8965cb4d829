/*
 * Tracks a product account's positions and results (long and short amounts, close and float P&L,
 * totals and market values) for data binding through INotifyPropertyChanged. The setters for the
 * name, the amounts and every P&L field store the value and then raise PropertyChanged with the
 * string returned by a lookup call. The account, ArbId, ArbName and the three market-value setters
 * only store the value. Notification fires on every set, even when the value is unchanged, and no
 * total is ever recomputed from its parts.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common;

public class Product : INotifyPropertyChanged
{
	private string _productAccount;

	private string _productName;

	private string _arbId;

	private string _arbName;

	private int _longAmount;

	private int _shortAmount;

	private double _closePL;

	private double _floatPL;

	private double _shortClosePL;

	private double _longClosePL;

	private double _shortFloatPL;

	private double _longFloatPL;

	private double _totlePL;

	private double _totleMarketValue;

	private double _longMarketValue;

	private double _shortMarketValue;

	public string ProductAccount
	{
		get
		{
			return _productAccount;
		}
		set
		{
			_productAccount = value;
		}
	}

	public string ProductName
	{
		get
		{
			return _productName;
		}
		set
		{
			_productName = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11594));
		}
	}

	public string ArbId
	{
		get
		{
			return _arbId;
		}
		set
		{
			// This setter raises no notification, so bound views are not told when ArbId changes.
			_arbId = value;
		}
	}

	public string ArbName
	{
		get
		{
			return _arbName;
		}
		set
		{
			_arbName = value;
		}
	}

	public int LongAmount
	{
		get
		{
			return _longAmount;
		}
		set
		{
			_longAmount = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11620));
		}
	}

	public int ShortAmount
	{
		get
		{
			return _shortAmount;
		}
		set
		{
			_shortAmount = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11644));
		}
	}

	public double ClosePL
	{
		get
		{
			return _closePL;
		}
		set
		{
			_closePL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11670));
		}
	}

	public double FloatPL
	{
		get
		{
			return _floatPL;
		}
		set
		{
			_floatPL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11688));
		}
	}

	public double ShortClosePL
	{
		get
		{
			return _shortClosePL;
		}
		set
		{
			_shortClosePL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11706));
		}
	}

	public double LongClosePL
	{
		get
		{
			return _longClosePL;
		}
		set
		{
			_longClosePL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11734));
		}
	}

	public double ShortFloatPL
	{
		get
		{
			return _shortFloatPL;
		}
		set
		{
			_shortFloatPL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11760));
		}
	}

	public double LongFloatPL
	{
		get
		{
			return _longFloatPL;
		}
		set
		{
			_longFloatPL = value;
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11788));
		}
	}

	public double TotlePL
	{
		get
		{
			return _totlePL;
		}
		set
		{
			_totlePL = value;
			// TotlePL is set on its own, and nothing here keeps it equal to ClosePL plus FloatPL
			// or to the long and short parts.
			NotifyPropertyChange(s2p5Ngxp2YCQXAO0FK.RqKhqXsQvn3cugg5ZY.I1fDOGwrbLV(11814));
		}
	}

	public double TotleMarketValue
	{
		get
		{
			return _totleMarketValue;
		}
		set
		{
			// No notification is raised here, so bound views are not told when the market value
			// changes.
			_totleMarketValue = value;
		}
	}

	public double LongMarketValue
	{
		get
		{
			return _longMarketValue;
		}
		set
		{
			_longMarketValue = value;
		}
	}

	public double ShortMarketValue
	{
		get
		{
			return _shortMarketValue;
		}
		set
		{
			_shortMarketValue = value;
		}
	}

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Raises PropertyChanged with the given name. The null-conditional call makes this do nothing
	/// when no handler is subscribed.
	/// </summary>
	private void NotifyPropertyChange(string s)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(s));
	}
}
