/*
 * Holds one combined option position copied from a RspQryPositionCombineDetailField query
 * response, and starts it unselected. It implements INotifyPropertyChanged, but only
 * AvailablePositionVolume, TotalCombVolume, TotalSplitVolume, PositionMargin and Checked raise
 * change events. The other properties are plain fields, so reassigning them later will not refresh
 * anything bound to them. PositionMargin is never set by the constructor and stays 0 until a
 * caller assigns it.
 */
using System.ComponentModel;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.OptComb.Model
{
	public class OptPositionCombInfo : INotifyPropertyChanged
	{
		public OptPositionCombInfo()
		{
		}

		/// <summary>
		/// Copies the response field by field, so field must not be null or a
		/// NullReferenceException is thrown. Leg names are copied only for legs 1 and 2, because
		/// legs 3 and 4 have codes but no name properties. The notifying setters run here too, but
		/// no handler can be attached yet, so no event reaches anyone.
		/// </summary>
		public OptPositionCombInfo(RspQryPositionCombineDetailField field)
		{
		    AccountID = field.AccountID;
            CombPositionID = field.CombPositionID;
            ExchangeID = field.ExchangeID;
            InstrumentID = field.InstrumentID;
            InstrumentID1 = field.InstrumentID1;
            InstrumentID1Name = field.InstrumentID1Name;
            InstrumentID2 = field.InstrumentID2;
            InstrumentID2Name = field.InstrumentID2Name;
            InstrumentID3 = field.InstrumentID3;
		    InstrumentID4 = field.InstrumentID4;
            CombStrategyID = field.CombStrategyID;
            HedgeType = field.HedgeType;
            Direction = field.Direction;
            YdPositionVolume = field.YdPositionVolume;
            AvailablePositionVolume = field.AvailablePositionVolume;
            TotalCombVolume = field.TotalCombVolume;
            TotalSplitVolume = field.TotalSplitVolume;
            OpenDate = field.OpenDate;
            Checked = false;
		}

		#region NotifyPropertyChange接口实现
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing when no handler is attached. Otherwise it calls each handler synchronously
		/// on the caller's thread with this object as sender.
		/// </summary>
		private void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion

		private string accountId;
		public string AccountID
		{
			get { return accountId; }
			set { accountId = value; }
		}

		private string combPositionId;
		public string CombPositionID
		{
			get { return combPositionId; }
			set { combPositionId = value; }
		}


		private string exchangeId;
		public string ExchangeID
		{
			get { return exchangeId; }
			set { exchangeId = value; }
		}

		private string instrumentId;
		public string InstrumentID
		{
			get { return instrumentId; }
			set { instrumentId = value; }
		}

		private string instrumentId1;
		/// <summary>
		/// 组合策略中腿编号1的合约代码
		/// </summary>
		public string InstrumentID1
		{
			get { return instrumentId1; }
			set { instrumentId1 = value; }
		}

		private string instrumentId1Name;
		/// <summary>
		/// 组合策略中腿编号1的合约名称
		/// </summary>
		public string InstrumentID1Name
		{
			get { return instrumentId1Name; }
			set { instrumentId1Name = value; }
		}

		private string instrumentId2;
		/// <summary>
		/// 组合策略中腿编号2的合约代码
		/// </summary>
		public string InstrumentID2
		{
			get { return instrumentId2; }
			set { instrumentId2 = value; }
		}

		private string instrumentId2Name;
		/// <summary>
		/// 组合策略中腿编号2的合约名称
		/// </summary>
		public string InstrumentID2Name
		{
			get { return instrumentId2Name; }
			set { instrumentId2Name = value; }
		}

		private string instrumentId3;
		/// <summary>
		/// 组合策略中腿编号3的合约代码
		/// </summary>
		public string InstrumentID3
		{
			get { return instrumentId3; }
			set { instrumentId3 = value; }
		}

		private string instrumentId4;
		/// <summary>
		/// 组合策略中腿编号4的合约代码
		/// </summary>
		public string InstrumentID4
		{
			get { return instrumentId4; }
			set { instrumentId4 = value; }
		}


		private string combStrategyId;
		/// <summary>
		/// 组合策略类型
		/// </summary>
		public string CombStrategyID
		{
			get { return combStrategyId; }
			set { combStrategyId = value; }
		}

		/// <summary>
		/// Holds the char flag exactly as the response supplied it. No value is checked here.
		/// </summary>
		private char hedgeType;
		/// <summary>
		/// 投机套保标志类型
		/// </summary>
		public char HedgeType
		{
			get { return hedgeType; }
			set { hedgeType = value; }
		}


		private char direction;
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		/// <summary>
		/// Changing this value raises no event, unlike the available, combined and split volumes
		/// below.
		/// </summary>
		private double ydPositionVolume;
		/// <summary>
		/// 昨持仓
		/// </summary>
		public double YdPositionVolume
		{
			get { return ydPositionVolume; }
			set { ydPositionVolume = value; }
		}

		private double availablePositionVolume;
		/// <summary>
		/// 可用持仓
		/// </summary>
		public double AvailablePositionVolume
		{
			get { return availablePositionVolume; }
			set
			{
				availablePositionVolume = value;
				// Notifies on every assignment, even when the value is unchanged. For example,
				// setting 3 twice raises two events.
				NotifyPropertyChanged(M5PKdmqSqjMMp92Ll6.mukSwmhKT229MJJf4w.IHgN3nqexd(5382));
			}
		}

		private double totalCombVolume;
		/// <summary>
		/// 组合持仓
		/// </summary>
		public double TotalCombVolume
		{
			get { return totalCombVolume; }
			set
			{
				// Uses exact double comparison, so only a real change notifies. Setting 5 when it
				// is already 5 raises nothing, while going from 5 to 6 raises one event.
				if (totalCombVolume != value)
				{
					totalCombVolume = value;
					NotifyPropertyChanged(M5PKdmqSqjMMp92Ll6.mukSwmhKT229MJJf4w.IHgN3nqexd(5432));
				}
			}
		}

		private double totalSplitVolume;
		/// <summary>
		/// 拆分持仓
		/// </summary>
		public double TotalSplitVolume
		{
			get { return totalSplitVolume; }
			set
			{
				if (totalSplitVolume != value)
				{
					totalSplitVolume = value;
					NotifyPropertyChanged(M5PKdmqSqjMMp92Ll6.mukSwmhKT229MJJf4w.IHgN3nqexd(5466));
				}
			}
		}

		private double positionMargin;
		/// <summary>
		/// 持仓保证金
		/// </summary>
		public double PositionMargin
		{
			get { return positionMargin; }
			set
			{
				// Follows the same change-only rule as the combined and split volumes. The margin
				// starts at 0, so assigning 0 first raises no event.
				if (positionMargin != value)
				{
					positionMargin = value;
					NotifyPropertyChanged(M5PKdmqSqjMMp92Ll6.mukSwmhKT229MJJf4w.IHgN3nqexd(5502));
				}
			}
		}

		/// <summary>
		/// Stored as the int supplied by the response. It is not parsed or checked here.
		/// </summary>
		private int openDate;
		/// <summary>
		/// 开仓日期
		/// </summary>
		public int OpenDate
		{
			get { return openDate; }
			set { openDate = value; }
		}

		private bool isChecked;
		/// <summary>
		/// 组合或拆分时选择
		/// </summary>
		public bool Checked
		{
			get { return isChecked; }
			set
			{
				// Notifies on every assignment with no equality check. Re-selecting an already
				// selected row still raises an event, which lets a bound view refresh its
				// selection state.
				isChecked = value;
				NotifyPropertyChanged(M5PKdmqSqjMMp92Ll6.mukSwmhKT229MJJf4w.IHgN3nqexd(5534));
			}
		}
	}
}
