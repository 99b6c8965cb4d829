/*
 * Keeps the quote snapshots for the current user combination page, reloads them whenever that page
 * is set, and listens for deletions. It lets the user replace the list through a selection dialog
 * and saves the result to SQLite. Grid clicks become EntrustHq messages published on the event
 * aggregator. CurrentUserCombPage must be set before AddUserCombCommand runs, because
 * SetSeflCombine writes into that page's UserCustomHqInfos and PageID.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.UserComb;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.CombHQ.View;
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.CombHQ.ViewModel
{
	public class CombHQViewModel
	{
		/// <summary>
		/// Last snapshot published by a single click, so clicking the same row again publishes
		/// nothing.
		/// </summary>
		private RspQryHQSnapshot selectedCombHQ;

		private ObservableCollection<RspQryHQSnapshot> selectedCombHQList;

		private UserCombPageModel currentUserCombPage;

		public ObservableCollection<RspQryHQSnapshot> SelectedCombHQList
		{
			get
			{
				return this.selectedCombHQList;
			}
			set
			{
				this.selectedCombHQList = value;
			}
		}

		public ICommand AddUserCombCommand
		{
			get
			{
				return new RelayCommand(new Action(this.AddCombHQs));
			}
		}

		public ICommand SetUserCombCommand
		{
			get
			{
				return new RelayCommand(delegate
				{
					try
					{
						// The settings window lives in a separate DLL in the base directory and is
						// created by reflection. A missing file or type raises an exception, which
						// is logged here instead of propagating.
						Window settingWindow = (Window)Activator.CreateInstance(Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "Prironor.Plugin.MarketSetting.dll").GetType("Prironor.Plugin.MarketSetting.View.MarketSettingView"));
						settingWindow.Owner = PBoxContext.MainWindow;
						settingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
						settingWindow.Show();
					}
					catch (Exception sysError)
					{
						Prironor.Log.NLogger.LogSysError(sysError, "");
					}
				});
			}
		}

		public UserCombPageModel CurrentUserCombPage
		{
			get
			{
				return this.currentUserCombPage;
			}
			set
			{
				this.currentUserCombPage = value;
				// Assigning a page clears the list at once and refills it from that page's saved
				// IDs, so the value must not be null.
				this.SetCombPageHQ(this.currentUserCombPage);
			}
		}

		public ICommand MouseDoubleClickCommand
		{
			get
			{
				return new RelayCommand<object>(new Action<object>(this.MouseDoubleClickDGRow));
			}
		}

		public ICommand CombHQSelectedCommand
		{
			get
			{
				return new RelayCommand<object>(new Action<object>(this.CombHQSelected));
			}
		}

		public CombHQViewModel()
		{
			this.SelectedCombHQList = new ObservableCollection<RspQryHQSnapshot>();
			// Deletions reported by the shared data service are removed from this list; Remove
			// leaves the list unchanged when the snapshot is not in it.
			PublicDataService.GetInstance().UserCombDeletedEvent += OnUserCombDeletedEvent;
		}

		private void OnUserCombDeletedEvent(RspQryHQSnapshot e)
		{
			this.SelectedCombHQList.Remove(e);
		}

		private void SetCombPageHQ(UserCombPageModel e)
		{
			this.SelectedCombHQList.Clear();
			// An ID whose snapshot GetUserCombHQ cannot find is skipped, so the list can be
			// shorter than UserCustomHqInfos.
			foreach (SelfHqInfo item in e.UserCustomHqInfos)
			{
				RspQryHQSnapshot userCombHQ = PublicDataService.GetInstance().GetUserCombHQ(item.LocalID);
				if (userCombHQ != null)
				{
					this.SelectedCombHQList.Add(userCombHQ);
				}
			}
		}

		private void AddCombHQs()
		{
			CombHQSelectionView combHQSelectionView = new CombHQSelectionView(this.SelectedCombHQList);
			bool? dialogResult = combHQSelectionView.ShowDialog();
			// ShowDialog returns a nullable bool, and only true applies the selection. A cancel or
			// null result leaves the list and database unchanged, and the dialog is disposed
			// either way.
			if (dialogResult.HasValue && dialogResult.Value)
			{
				ObservableCollection<RspQryHQSnapshot> selfMarket = combHQSelectionView.GetSelfMarket();
				this.SetSeflCombine(selfMarket);
			}
			combHQSelectionView.Dispose();
		}

		private void SetSeflCombine(ObservableCollection<RspQryHQSnapshot> self_market_temp)
		{
			this.SelectedCombHQList.Clear();
			// The page's ID list is rebuilt in the same order as the chosen snapshots, and each
			// snapshot is cast to IUserCombContractMarketData to read its LocalID.
			this.CurrentUserCombPage.UserCustomHqInfos.Clear();
			foreach (RspQryHQSnapshot item in self_market_temp)
			{
				this.SelectedCombHQList.Add(item);
				IUserCombContractMarketData marketData = item as IUserCombContractMarketData;
				this.CurrentUserCombPage.UserCustomHqInfos.Add(new SelfHqInfo
				{
					LocalID = marketData.GetUserCombContract().LocalID
				});
			}
			// Rows stored for this PageID are deleted before the current page is inserted, so the
			// saved rows are replaced by the new selection.
			UserCombHQSelectionSqlLiteService.GetInstance().DeleteCombPageHQ(this.CurrentUserCombPage.PageID);
			UserCombHQSelectionSqlLiteService.GetInstance().InsertCombPageHQ(this.CurrentUserCombPage);
		}

		public void CombHQSelected(object commandParameter)
		{
			ExCommandParameter exCommandParameter = commandParameter as ExCommandParameter;
			RspQryHQSnapshot rspQryHQSnapshot = exCommandParameter.Parameter as RspQryHQSnapshot;
			// Null snapshots, rows missing exchange or code, and the row already published last
			// are ignored.
			if (rspQryHQSnapshot == null || string.IsNullOrEmpty(rspQryHQSnapshot.ExchangeType) || string.IsNullOrEmpty(rspQryHQSnapshot.Code) || this.selectedCombHQ == rspQryHQSnapshot)
			{
				return;
			}
			EntrustHq entrustHq = new EntrustHq();
			entrustHq.Type = EntrustHqType.ClickQuote;
			entrustHq.ExchangeType = rspQryHQSnapshot.ExchangeType;
			entrustHq.LastPx = rspQryHQSnapshot.LastPx;
			entrustHq.Code = rspQryHQSnapshot.Code;
			entrustHq.SalePx = rspQryHQSnapshot.SalePx;
			entrustHq.BuyPx = rspQryHQSnapshot.BuyPx;
			// OftenETF codes get a minimum amount of 100; every other code type gets 1.
			if (PublicDataService.GetInstance().GetCodeType(entrustHq.Code, entrustHq.ExchangeType) == BusiType.OftenETF)
			{
				entrustHq.MinAmount = 100;
			}
			else
			{
				entrustHq.MinAmount = 1;
			}
			entrustHq.HQ = rspQryHQSnapshot;
			HsDataGrid hsDataGrid = exCommandParameter.Sender as HsDataGrid;
			DataGridCellInfo currentCell = hsDataGrid.CurrentCell;
			// With no current column the method returns before publishing, and selectedCombHQ
			// stays unchanged.
			if (currentCell.Column == null)
			{
				return;
			}
			string header = (string)currentCell.Column?.Header;
			// The column header is matched against localized strings: a buy price or amount column
			// gives '1', a sell column gives '2'. Any other column leaves TradeDirection unset,
			// but the message is still published.
			if (header == ResourceUtility.LoadString("BuyPrice") || header == ResourceUtility.LoadString("BuyAmount"))
			{
				entrustHq.TradeDirection = '1';
			}
			else if (header == ResourceUtility.LoadString("SellPrice") || header == ResourceUtility.LoadString("SellAmount"))
			{
				entrustHq.TradeDirection = '2';
			}
			UcfContext.EventAggregator.Publish(entrustHq);
			// Recorded only after publishing, so an early return lets the same row be tried again.
			this.selectedCombHQ = rspQryHQSnapshot;
		}

		public void MouseDoubleClickDGRow(object commandParameter)
		{
			ExCommandParameter exCommandParameter = commandParameter as ExCommandParameter;
			RspQryHQSnapshot rspQryHQSnapshot = exCommandParameter.Parameter as RspQryHQSnapshot;
			// Unlike a single click there is no repeat check, so double-clicking the same row
			// publishes again.
			if (rspQryHQSnapshot == null || string.IsNullOrEmpty(rspQryHQSnapshot.ExchangeType) || string.IsNullOrEmpty(rspQryHQSnapshot.Code))
			{
				return;
			}
			HsDataGrid hsDataGrid = exCommandParameter.Sender as HsDataGrid;
			DataGridCellInfo currentCell = hsDataGrid.CurrentCell;
			if (currentCell.Column == null)
			{
				return;
			}
			string header = (string)currentCell.Column?.Header;
			currentCell.Column.Header.ToString();
			EntrustHq entrustHq = new EntrustHq();
			entrustHq.Type = EntrustHqType.DblClickQuote;
			entrustHq.ExchangeType = rspQryHQSnapshot.ExchangeType;
			entrustHq.LastPx = rspQryHQSnapshot.LastPx;
			entrustHq.Code = rspQryHQSnapshot.Code;
			entrustHq.SalePx = rspQryHQSnapshot.SalePx;
			entrustHq.BuyPx = rspQryHQSnapshot.BuyPx;
			entrustHq.HQ = rspQryHQSnapshot;
			if (header == ResourceUtility.LoadString("BuyPrice") || header == ResourceUtility.LoadString("BuyAmount"))
			{
				entrustHq.TradeDirection = '1';
			}
			else if (header == ResourceUtility.LoadString("SellPrice") || header == ResourceUtility.LoadString("SellAmount"))
			{
				entrustHq.TradeDirection = '2';
			}
			// A double click publishes only when a buy or sell column was hit, and it sets no
			// MinAmount.
			if (entrustHq.TradeDirection == '1' || entrustHq.TradeDirection == '2')
			{
				UcfContext.EventAggregator.Publish(entrustHq);
			}
		}
	}
}
