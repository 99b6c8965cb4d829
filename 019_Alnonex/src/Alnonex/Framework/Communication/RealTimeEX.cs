/*
 * Wraps a native h5apiCharp real-time object together with a list of stock real-time entries that
 * starts empty, and releases both when disposed.
 */
using System;
using System.Collections.Generic;
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
	public class RealTimeEX : IRealTimeEX, IDisposable
	{
		internal RealTimeEX(CH5IRealTimeEX realTimeEX)
		{
			this.StockRealTimeInfoList = new List<IStockRealTimeInfo>();
			this.realNativeIFRealTimeEX = realTimeEX;
		}

		internal CH5IRealTimeEX GetNativeRealTimeEx()
		{
			return this.realNativeIFRealTimeEX;
		}

		/// <summary>
		/// Each field is set to null after release, so a second Dispose skips both steps;
		/// afterwards the list property and GetNativeRealTimeEx both return null.
		/// </summary>
		public void Dispose()
		{
			if (this.StockRealTimeInfoList != null)
			{
				this.StockRealTimeInfoList.Clear();
				this.StockRealTimeInfoList = null;
			}
			if (this.realNativeIFRealTimeEX != null)
			{
				this.realNativeIFRealTimeEX.Dispose();
				this.realNativeIFRealTimeEX = null;
			}
		}

		public List<IStockRealTimeInfo> StockRealTimeInfoList { get; private set; }

		private CH5IRealTimeEX realNativeIFRealTimeEX;
	}
}
