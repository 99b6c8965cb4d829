/*
 * Shows the orders and fills that belong to one command id and keeps them current from live
 * notifications. LoadData rebuilds the order list from client orders that carry the command id and
 * also match a stored command entrust. It records their entrust numbers, collects trades for those
 * numbers, and then subscribes to order and trade notifications; unloading unsubscribes. Each
 * notification is logged and handed to the UI dispatcher through a small context object. A trade
 * whose order is not known yet waits in pendingTrades until an order with that entrust number
 * arrives. Fills are kept ordered by business time and orders by entrust number.
 */
namespace OrderSync
{
	using HSUCF.WPF.Core;
	using Localization;
	using Prironor.Business.Cmd.Services;
	using Prironor.Business.Core.Services;
	using Prironor.Common.Converters;
	using Prironor.DataModel.Rsponse;
	using Prironor.DataModel.TradeCmd;
	using Prironor.Log;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Application = System.Windows.Application;
	using System.Windows.Input;

	internal class CmdEntrustViewModel : ViewModelBase
	{
		/// <summary>
		/// Used as a set of entrust numbers (the values are always 0). It decides whether a trade
		/// goes straight to the fill list or waits in pendingTrades.
		/// </summary>
		private SortedList< int, int > cmdEntrustNos;
		private ObservableCollection< RspQryOrder > entrustColl;
		private ObservableCollection< RspQryBusiness > fillColl;
		private string cmdId;
		/// <summary>
		/// Trades waiting for their order, keyed by BusinessId.
		/// </summary>
		private Dictionary< string, RspQryBusiness > pendingTrades;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public CmdEntrustViewModel( string cmdId )
		{
			this.cmdEntrustNos = new SortedList< int, int >();
			this.cmdId = cmdId;
			this.cmdEntrustColl = new ObservableCollection< RspQryOrder >();
			this.cmdFillColl = new ObservableCollection< RspQryBusiness >();
			this.pendingTrades = new Dictionary< string, RspQryBusiness >();
		}

		public ICommand LoadedCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return new RelayCommand( this.OnLoaded );
			}
		}

		public ICommand UnLoadedCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return new RelayCommand( this.OnUnloaded );
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnTradeNotify( RspQryBusiness trade )
		{
			CmdEntrustViewModel.TradeNotifyContext context = new CmdEntrustViewModel.TradeNotifyContext();
			context.owner = this;
			context.trade = trade;
			NLogger.LogSysInfo( Localization.ResourceStringTable.Ww9JhoOZ0O( 6594 ) + context.trade.BusinessId + Localization.ResourceStringTable.Ww9JhoOZ0O( 6610 ) + EntrustConverter.GetBs( ( object )context.trade.EntrustBs ) + Localization.ResourceStringTable.Ww9JhoOZ0O( 6628 ) + EntrustConverter.GetKp( ( object )context.trade.EntrustKp ) + Localization.ResourceStringTable.Ww9JhoOZ0O( 6646 ) + context.trade.BusinessAmount + Localization.ResourceStringTable.Ww9JhoOZ0O( 6664 ) + context.trade.EntrustNo, "" );
			// Every trade is queued; the check that it belongs to this command happens in
			// InsertTrade on the UI thread.
			Application.Current.Dispatcher.BeginInvoke( new Action( context.InsertTrade ), new object[ 0 ] );
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnOrderNotify( RspQryOrder order )
		{
			CmdEntrustViewModel.OrderNotifyContext context = new CmdEntrustViewModel.OrderNotifyContext();
			context.owner = this;
			context.order = order;
			NLogger.LogSysInfo( Localization.ResourceStringTable.Ww9JhoOZ0O( 6682 ) + context.order.EntrustNo + Localization.ResourceStringTable.Ww9JhoOZ0O( 6610 ) + EntrustConverter.GetBs( ( object )context.order.EntrustBs ) + Localization.ResourceStringTable.Ww9JhoOZ0O( 6628 ) + EntrustConverter.GetKp( ( object )context.order.EntrustKp ) + Localization.ResourceStringTable.Ww9JhoOZ0O( 6698 ) + context.order.EntrustAmount + Localization.ResourceStringTable.Ww9JhoOZ0O( 6716 ) + context.order.CmdId, "" );
			// Orders for other commands are only logged.
			if ( context.order.CmdId == this.cmdId )
			{
				Application.Current.Dispatcher.BeginInvoke( new Action( context.ApplyOrder ), new object[ 0 ] );
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void LoadData()
		{
			// The same collection objects are locked by the dispatched handlers, so loading and
			// live updates do not interleave.
			lock ( this.cmdEntrustColl )
			{
				this.cmdEntrustColl.Clear();
				this.cmdEntrustNos.Clear();
				List< CmdEntrustInfo > cmdEntrusts = CMDCoreDataService.GetInstance().GetCmdEntrusts( this.cmdId );
				List< RspQryOrder > orders = new List< RspQryOrder >( ClientService.GetInstance().GetAllOrders( "" ).Where( this.IsCmdOrder ) );
				foreach ( RspQryOrder order in orders )
				{
					CmdEntrustViewModel.EntrustMatchContext context = new CmdEntrustViewModel.EntrustMatchContext();
					context.item = order;
					// An order is kept only if a stored command entrust matches it by entrust
					// number, session number and reference.
					if ( cmdEntrusts.FirstOrDefault( context.MatchesCmdEntrust ) != null )
					{
						this.cmdEntrustColl.Add( context.item );
						// SortedList.Add throws on a duplicate key, so matched orders must have
						// distinct entrust numbers.
						this.cmdEntrustNos.Add( context.item.EntrustNo, 0 );
					}
				}
			}

			lock ( this.cmdFillColl )
			{
				this.cmdFillColl.Clear();
				// Trades are kept in the order the service returns them; only live inserts are
				// placed by time.
				foreach ( RspQryBusiness trade in ClientService.GetInstance().GetAllTrades( "" ) )
				{
					if ( this.cmdEntrustNos.ContainsKey( trade.EntrustNo ) )
					{
						this.cmdFillColl.Add( trade );
					}
				}
			}

			// Removing before adding keeps repeated loads from subscribing the handler twice.
			ClientService.GetInstance().OrderNotify -= this.OnOrderNotify;
			ClientService.GetInstance().OrderNotify += this.OnOrderNotify;
			ClientService.GetInstance().TradeNotify -= this.OnTradeNotify;
			ClientService.GetInstance().TradeNotify += this.OnTradeNotify;
		}

		public ObservableCollection< RspQryOrder > cmdEntrustColl
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return this.entrustColl;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				this.entrustColl = value;
			}
		}

		public ObservableCollection< RspQryBusiness > cmdFillColl
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return this.fillColl;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				this.fillColl = value;
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnLoaded()
		{
			this.LoadData();
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnUnloaded()
		{
			// OnLoaded subscribes again by way of LoadData.
			ClientService.GetInstance().OrderNotify -= this.OnOrderNotify;
			ClientService.GetInstance().TradeNotify -= this.OnTradeNotify;
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private bool IsCmdOrder( RspQryOrder order )
		{
			return order.CmdId == this.cmdId;
		}

		private sealed class TradeNotifyContext
		{
			public RspQryBusiness trade;
			public CmdEntrustViewModel owner;

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal void InsertTrade()
			{
				lock ( this.owner.cmdFillColl )
				{
					if ( this.owner.cmdEntrustNos.ContainsKey( this.trade.EntrustNo ) )
					{
						// A trade already listed under the same BusinessId is ignored.
						if ( this.owner.cmdFillColl.Any( f => f.BusinessId == this.trade.BusinessId ) )
						{
							return;
						}

						if ( this.owner.cmdFillColl.Count == 0 )
						{
							this.owner.cmdFillColl.Insert( 0, this.trade );
							return;
						}

						// The scan runs from the end to the last fill whose time is not later than
						// the new trade's, and inserts after it. For example, with times 10, 20,
						// 30 and a new trade at 25, the scan stops at 20 (index 1) and inserts at
						// 2. A trade earlier than all fills is inserted at 0 when the scan reaches
						// index 0.
						for ( int index = this.owner.cmdFillColl.Count - 1; index >= 0; index-- )
						{
							if ( this.trade.BusinessTime >= this.owner.cmdFillColl[ index ].BusinessTime )
							{
								this.owner.cmdFillColl.Insert( index + 1, this.trade );
								return;
							}

							if ( index == 0 )
							{
								this.owner.cmdFillColl.Insert( index, this.trade );
							}
						}

						return;
					}

					// Unknown entrust number: the trade is parked, and only the first copy per
					// BusinessId is kept.
					lock ( this.owner.pendingTrades )
					{
						if ( !this.owner.pendingTrades.ContainsKey( this.trade.BusinessId ) )
						{
							this.owner.pendingTrades.Add( this.trade.BusinessId, this.trade );
						}

						return;
					}
				}
			}
		}

		private sealed class OrderNotifyContext
		{
			public RspQryOrder order;
			public CmdEntrustViewModel owner;
			public Func< RspQryOrder, bool > matchPredicate;

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal void ApplyOrder()
			{
				lock ( this.owner.cmdEntrustColl )
				{
					// An order whose entrust number is already listed is neither inserted again
					// nor replaced.
					if ( this.owner.cmdEntrustColl.FirstOrDefault< RspQryOrder >( this.matchPredicate ?? ( this.matchPredicate = new Func< RspQryOrder, bool >( this.MatchesEntrustNo ) ) ) == null )
					{
						// For an empty list the order is inserted here; the loop then finds that
						// same object at index 0, and the reference check below stops a second
						// insert.
						if ( this.owner.cmdEntrustColl.Count == 0 )
						{
							this.owner.cmdEntrustColl.Insert( 0, this.order );
						}

						// Orders are kept ascending by entrust number. For example, with 3, 5, 9
						// and a new 7, the scan stops at 5 (index 1) and inserts at 2.
						for ( int index = this.owner.cmdEntrustColl.Count - 1; index >= 0; index-- )
						{
							if ( this.order.EntrustNo >= this.owner.cmdEntrustColl[ index ].EntrustNo )
							{
								if ( this.owner.cmdEntrustColl[ index ] != this.order )
								{
									this.owner.cmdEntrustColl.Insert( index + 1, this.order );
								}

								break;
							}

							if ( index == 0 )
							{
								this.owner.cmdEntrustColl.Insert( index, this.order );
							}
						}
					}

					// Recording the number lets later trades for this order go straight to the
					// fill list.
					if ( !this.owner.cmdEntrustNos.ContainsKey( this.order.EntrustNo ) )
					{
						this.owner.cmdEntrustNos.Add( this.order.EntrustNo, 0 );
					}

					lock ( this.owner.pendingTrades )
					{
						// Matches are collected first because removing from the dictionary while
						// enumerating its Values would throw.
						List< RspQryBusiness > matchedTrades = new List< RspQryBusiness >();
						foreach ( RspQryBusiness pending in this.owner.pendingTrades.Values )
						{
							if ( pending.EntrustNo == this.order.EntrustNo )
							{
								matchedTrades.Add( pending );
							}
						}

						foreach ( RspQryBusiness matched in matchedTrades )
						{
							this.owner.pendingTrades.Remove( matched.BusinessId );
							lock ( this.owner.cmdFillColl )
							{
								if ( this.owner.cmdFillColl.Count == 0 )
								{
									this.owner.cmdFillColl.Insert( 0, matched );
									continue;
								}
							}

							// Uses the same time-ordered insertion as InsertTrade.
							for ( int index = this.owner.cmdFillColl.Count - 1; index >= 0; index-- )
							{
								lock ( this.owner.cmdFillColl )
								{
									if ( matched.BusinessTime >= this.owner.cmdFillColl[ index ].BusinessTime )
									{
										this.owner.cmdFillColl.Insert( index + 1, matched );
										break;
									}

									if ( index == 0 )
									{
										this.owner.cmdFillColl.Insert( index, matched );
									}
								}
							}
						}

						return;
					}
				}
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal bool MatchesEntrustNo( RspQryOrder other )
			{
				return other.EntrustNo == this.order.EntrustNo;
			}
		}

		private sealed class EntrustMatchContext
		{
			public RspQryOrder item;

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal bool MatchesCmdEntrust( CmdEntrustInfo x )
			{
				// All three fields must be equal for a match.
				return x.EntrustNo == this.item.EntrustNo && x.SessionNo == this.item.SessionNo && x.EntrustReference == this.item.EntrustReference;
			}
		}
	}
}
