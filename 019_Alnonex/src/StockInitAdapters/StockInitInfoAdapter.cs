/*
 * Presents a CH5IStockInitInfo through IStockInitInfo. Every property reads the wrapped object
 * again on each access, and PrevPrice converts its value to decimal.
 */
using h5apiCharp;
using Alnonex.Framework.Communication;
using System;
namespace StockInitAdapters
{
	internal class StockInitInfoAdapter : IStockInitInfo
	{
		private CH5IStockInitInfo _init;

		internal StockInitInfoAdapter(CH5IStockInitInfo init)
		{
			_init = init;
		}

		public string StockCode
		{
			get { return _init.GetStockCode(); }
		}

		public string StockName
		{
			get { return _init.GetStockName(); }
		}

		public decimal PrevPrice
		{
			get { return Convert.ToDecimal(_init.GetPrevPrice()); }
		}

		public int StockStatus
		{
			get { return _init.GetStockStatus(); }
		}

		public int CodeType
		{
			get { return _init.GetCodeType(); }
		}

		public int MarketType
		{
			get { return _init.GetMkt(); }
		}
	}
}
