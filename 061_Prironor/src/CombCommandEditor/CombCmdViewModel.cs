/*
 * Holds a list of combination commands for editing and, on confirm, submits each checked one as a
 * combination entrust. The constructor copies the given commands into CmdColl and turns select-all
 * on. The select-all command pushes that flag onto every item. The amount and price lost-focus
 * commands normalize the edited control value and write it back into the bound command. OnOk
 * builds and sends an entrust for each checked command whose contract is found, then invokes the
 * completion callback.
 */
namespace CombCommandEditor
{
	using HSUCF.WPF.Controls;
	using HSUCF.WPF.Core;
	using Localization;
	using Prironor.Business.Cmd.Services;
	using Prironor.Business.Core.Services;
	using Prironor.DataModel.Common;
	using Prironor.DataModel.TradeCmd;
	using Prironor.DataModel.UserComb;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq.Expressions;
	using System.Runtime.CompilerServices;
	using System.Windows.Input;

	internal class CombCmdViewModel : ViewModelBase
	{
		/// <summary>
		/// Invoked once at the end of OnOk; a null callback is skipped.
		/// </summary>
		private Action completedAction;
		private ObservableCollection< CombCmd > cmdColl;

		[MethodImpl( MethodImplOptions.NoInlining )]
		public CombCmdViewModel( List< CombCmd > cmds, Action completed )
		{
			this.completedAction = completed;
			this.CmdColl = new ObservableCollection< CombCmd >();
			// This only sets the header flag; the items' IsChecked values stay as passed in until
			// AllCheckedCommand runs.
			this.IsSelectAllChecked = true;
			foreach ( CombCmd cmd in cmds )
			{
				this.CmdColl.Add( cmd );
			}
		}

		public ObservableCollection< CombCmd > CmdColl
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return this.cmdColl;
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				this.cmdColl = value;
			}
		}

		public bool IsSelectAllChecked
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return this.GetValue< bool >( ( Expression< Func< bool > > )( () => this.IsSelectAllChecked ) );
			}
			[MethodImpl( MethodImplOptions.NoInlining )]
			set
			{
				this.SetValue< bool >( ( Expression< Func< bool > > )( () => this.IsSelectAllChecked ), value );
			}
		}

		public ICommand EntrustAmountLostFocusCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				// The handler delegate is created on first use and cached in a static field, so
				// every instance shares it. Each get still returns a new RelayCommand. The handler
				// keeps no per-view-model state and works only on the control passed as the
				// command parameter.
				return new RelayCommand< object >( ( CombCmdViewModel.LostFocusHandlers.amountLostFocusAction ?? ( CombCmdViewModel.LostFocusHandlers.amountLostFocusAction = new Action< object >( CombCmdViewModel.LostFocusHandlers.Instance.OnAmountLostFocus ) ) ) );
			}
		}

		public ICommand EntrustPriceLostFocusCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return new RelayCommand< object >( ( CombCmdViewModel.LostFocusHandlers.priceLostFocusAction ?? ( CombCmdViewModel.LostFocusHandlers.priceLostFocusAction = new Action< object >( CombCmdViewModel.LostFocusHandlers.Instance.OnPriceLostFocus ) ) ) );
			}
		}

		public ICommand AllCheckedCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return new RelayCommand( this.OnAllChecked );
			}
		}

		public ICommand OkCommand
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return new RelayCommand( this.OnOk );
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnAllChecked()
		{
			foreach ( CombCmd cmd in this.CmdColl )
			{
				cmd.IsChecked = this.IsSelectAllChecked;
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		private void OnOk()
		{
			for ( int index = this.CmdColl.Count - 1; index >= 0; index-- )
			{
				CombCmd cmd = this.CmdColl[ index ];
				if ( cmd.IsChecked )
				{
					// Commands whose code has no combination contract are skipped without any
					// message.
					UserCombContractModel contract = PublicDataService.GetInstance().GetUserCombContract( cmd.Code );
					if ( ( object )contract != null )
					{
						UserCombEntrust entrust = new UserCombEntrust();
						entrust.IsCmdServer = cmd.IsServer;
						entrust.EntrustCode = cmd.Code;
						entrust.ExchangeType = cmd.ExchangeType;
						entrust.EntrustBs = cmd.EntrustBs;
						// The order amount is the command's unfilled amount, which the amount
						// lost-focus handler may have edited.
						entrust.EntrustAmount = ( double )cmd.UnfilledAmount;
						entrust.EntrustPrice = cmd.EntrustPrice;
						entrust.StrategyNo = cmd.CombiNo;
						entrust.ProductNo = cmd.ProdAccount;
						entrust.TraderId = cmd.TraderId;
						entrust.combContract = contract;
						entrust.Remark = cmd.Remark;
						entrust.entrustLegInfo = new List< CombEntrustLeg >();
						foreach ( CombLeg leg in cmd.LegInfo )
						{
							CombEntrustLeg entrustLeg = new CombEntrustLeg();
							entrustLeg.Code = leg.Contract;
							entrustLeg.ExchangeType = leg.ExchangeType;
							entrustLeg.ProductID = leg.ProductID;
							// Each leg's account is resolved from the leg's fund account string.
							entrustLeg.Account = ClientService.GetInstance().GetUserBaseByStrAcount( leg.FundAccount, "", '\0' );
							entrustLeg.Hedge = leg.HedgeFlag;
							entrustLeg.KpFlag = leg.OCFlag;
							entrustLeg.Direction = leg.Direction;
							entrust.entrustLegInfo.Add( entrustLeg );
						}

						// The third argument is true only when the command's run status is
						// Running. A failed send shows a message with the code, price and amount,
						// and the loop continues with the next command.
						if ( !CMDClientService.GetInstance().EntrustUserComb( entrust, 0, cmd.RunStatus == CmdRunStatus.Running, true ) )
						{
							HsMessageBox.Show( string.Format( Localization.ResourceStringTable.Ww9JhoOZ0O( 6734 ), ( object )entrust.EntrustCode, ( object )entrust.EntrustPrice, ( object )entrust.EntrustAmount ) );
						}
					}
				}
			}

			// Runs after all commands are processed, whether or not any send failed.
			if ( this.completedAction != null )
			{
				this.completedAction();
			}
		}

		/// <summary>
		/// A single shared instance, created in the static constructor; its two cached delegates
		/// back the lost-focus commands.
		/// </summary>
		private sealed class LostFocusHandlers
		{
			public static readonly CombCmdViewModel.LostFocusHandlers Instance;
			public static Action< object > amountLostFocusAction;
			public static Action< object > priceLostFocusAction;

			[MethodImpl( MethodImplOptions.NoInlining )]
			static LostFocusHandlers()
			{
				CombCmdViewModel.LostFocusHandlers.Instance = new CombCmdViewModel.LostFocusHandlers();
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal void OnAmountLostFocus( object obj )
			{
				HsNumericUpDown upDown = obj as HsNumericUpDown;
				// Leaving focus locks the control and hides both spin buttons.
				upDown.IsReadOnly = true;
				upDown.HideUpDownButtons = HideUpDownButtons.Both;
				decimal? value = upDown.Value;
				int amount;
				// Negative values become 0; other values are truncated by the int cast, so 12.7
				// becomes 12 and -3 becomes 0.
				if ( !( value.HasValue && value.GetValueOrDefault() < 0m ) )
				{
					amount = ( int )value.Value;
				}
				else
				{
					amount = 0;
				}

				// The control is written back so it shows the whole number actually stored.
				upDown.Value = new decimal?( ( decimal )amount );
				CombCmd cmd = upDown.DataContext as CombCmd;
				value = upDown.Value;
				// The command is assigned only when the value differs, which avoids a redundant
				// property change.
				if ( ( double )value.Value != cmd.UnfilledAmount )
				{
					cmd.UnfilledAmount = ( int )value.Value;
				}
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			internal void OnPriceLostFocus( object obj )
			{
				HsNumericUpDown upDown = obj as HsNumericUpDown;
				upDown.IsReadOnly = true;
				upDown.HideUpDownButtons = HideUpDownButtons.Both;
				CombCmd cmd = upDown.DataContext as CombCmd;
				// When the command name equals this resource string, a message is shown first. The
				// price below is still applied afterwards.
				if ( cmd.CmdName == Localization.ResourceStringTable.Ww9JhoOZ0O( 4338 ) )
				{
					HsMessageBox.Show( Localization.ResourceStringTable.Ww9JhoOZ0O( 6338 ) );
				}

				if ( ( double )upDown.Value.Value != cmd.EntrustPrice )
				{
					cmd.EntrustPrice = ( double )upDown.Value.Value;
				}
			}
		}
	}
}
