/*
 * Runs the order-entry window, whose tab control tradeCtrl switches between normal, other and
 * combination order tabs and sizes the window to match. It subscribes to the event aggregator for
 * three message types, and each one passes an exchange type to MediaButtonClickEvent. That method
 * moves to the combination tab for the SB exchange and back to the last other tab for anything
 * else. tradeCtrl_SelectionChanged tracks oldIndex and m_LastSelectIndex, pushes the selected code
 * into the five-level quote control, and writes the trade mode to the shared OrderInsertWinVm
 * instance. Button_Click opens one shared condition window seeded from that same instance.
 */
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Log;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for OrderInsert.xaml
    /// </summary>
    public partial class OrderInsert
        : HsWindow, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<RequestCombEntrust>
    {
        /// <summary>
        /// Last tab index the selection handler acted on. The constructor sets it to -1, so the
        /// first selection, even of index 0, is processed.
        /// </summary>
        int oldIndex = 0;
        bool m_Scroed = false;
        /// <summary>
        /// Last selected tab other than CombiOrder, used to return there when a non-SB message
        /// arrives while the combination tab is showing.
        /// </summary>
        int m_LastSelectIndex = 0;

        public OrderInsert()
            : base()
        {
            // Exceptions are logged to file and swallowed. If InitializeComponent throws,
            // Subscribe is skipped and the window receives no aggregator messages.
            try
            {
                oldIndex = -1;
                this.InitializeComponent();

                m_Scroed = false;
                UcfContext.EventAggregator.Subscribe(this);
            }
            catch (Exception ex)
            {
                Loger.Trace2File(ex.ToString());
            }

        }


        private void SetWindowSize(double addWidth = 0)
        {

            // MinHeight is 390 when operating users exist, otherwise 360.
            if (ClientService.GetInstance().GetOprUsers() != null)//有经营用户的账户可能报单高了
            {
                this.MinHeight = 390;
            }
            else
            {
                this.MinHeight = 360;
            }
            // On tabs 0 and 1, height starts from MinHeight, adds 70 for the NewXhMail version on
            // tab 0 only, and adds 50 for NEEQ block trading. For example, 390 + 70 + 50 = 510.
            // Any index other than 0, 1 or 2 changes only MinHeight.
            if (this.tradeCtrl.SelectedIndex == 0 || this.tradeCtrl.SelectedIndex == 1)
            {
                if(this.fivehq?.Visibility == Visibility.Visible)
                {
                    this.MinWidth = 575;
                }
                else
                {
                    this.MinWidth = 360;
                }

                double height = this.MinHeight;

                if (Prironor.Common.Config.ConfigManager.GetInstance().ServerXmlConfig.LocalCmd.Version == MtConsts.Layout_NewXhMail && this.tradeCtrl.SelectedIndex == 0)
                {
                    height += 70;
                }

                if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.NEEQ_BlockTrading)
                {
                    height += 50;
                }
                this.Height = height;
            }
            else if (this.tradeCtrl.SelectedIndex == 2)
            {
                if (this.fivehq?.Visibility == Visibility.Visible)
                {
                    this.MinWidth = 715;
                }
                else
                {
                    this.MinWidth = 500;
                }

                // The combination tab uses wider minimums (715 with quotes shown, 500 without) and
                // a height 30 above MinHeight.
                this.Height = this.MinHeight + 30;
            }
        }

        private void bp_Click(object sender, RoutedEventArgs e)
        {
            // Toggles the quote panel. The button content is set to the resource key string
            // itself, not to text loaded with ResourceUtility.
            if (fivehq.Visibility == Visibility.Collapsed)//收起的时候再进行添加
            {
                bp.Content = "CAE.FiveQuote.Hide";
                fivehq.Visibility = Visibility.Visible;
            }
            else
            {
                bp.Content = "CAE.FiveQuote.Show";
                fivehq.Visibility = Visibility.Collapsed;
            }
        }

        private void Button_Close(object sender, RoutedEventArgs e)
        {
            // Hide rather than Close, so the same window instance can be shown again.
            this.Hide();
        }

        //切换是否两融的标题切换
        private void HedgeTypeClickEvent(object sender, HedgeTypeEventArgs args)
        {
            // HedgeType is compared against each enum value cast to char. A value matching none of
            // the four leaves the title unchanged.
            if (args.HedgeType == ((char)HedgeTypeEnum.HEDGE_STANDARD))
            {
                Title = ResourceUtility.LoadString("CAE.OrderInsert.DirectTitle");
            }
            else if (args.HedgeType == ((char)HedgeTypeEnum.HEDGE_POSITION_REPAY))
            {
                Title = ResourceUtility.LoadString("CAE.OrderInsert.HedgeTitle");
            }
            else if (args.HedgeType == ((char)HedgeTypeEnum.HEDGE_POSITION_DOLL))
            {
                Title = ResourceUtility.LoadString("CAE.OrderInsert.HedgeSubstituteTitle");

            }
            else if (args.HedgeType == ((char)HedgeTypeEnum.HEDGE_POSITION_DOLL_OTHER))
            {
                Title = ResourceUtility.LoadString("CAE.OrderInsert.HedgeAlternativeElse");
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 is marked handled so the window hides instead of closing, and focus goes to
            // the owner first. Alt+Space is also marked handled, which stops the system menu
            // opening.
            if (Keyboard.Modifiers == ModifierKeys.Alt && e.KeyStates == System.Windows.Input.Keyboard.GetKeyStates(Key.F4))
            {
                e.Handled = true;
                this.Owner?.Focus();
                this.Hide();
            }
            else if (Keyboard.Modifiers == ModifierKeys.Alt && e.KeyStates == System.Windows.Input.Keyboard.GetKeyStates(Key.Space))
            {
                e.Handled = true;
            }
        }

        private void tradeCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors nested inside the tabs. Events whose
            // source is not a TabControl are marked handled and ignored.
            if (e.Source.GetType() != typeof(TabControl))
            {
                e.Handled = true;
                return;
            }
            TabControl selectTabControl = sender as TabControl;
            // Every selection except CombiOrder is recorded before the duplicate check, so
            // MediaButtonClickEvent can return to it later.
            if (selectTabControl.SelectedIndex != (int)TradeIndex.CombiOrder)
            {
                m_LastSelectIndex = selectTabControl.SelectedIndex;
            }
            if (selectTabControl != null)
            {
                // Reselecting the index already handled does nothing further, including no
                // TradeModel update.
                if (selectTabControl.SelectedIndex == oldIndex)
                {
                    return;
                }
                oldIndex = selectTabControl.SelectedIndex;

                if (fiveQuote != null)
                {
                    // On the Normal tab the quote control follows the shared view model's code.
                    // Any other tab takes the code from the combination control's view model, but
                    // only when _orderUserComb exists.
                    if (oldIndex == (int)TradeIndex.Normal)
                    {
                        fiveQuote.SetCurrentCode(OrderInsertWinVm.GetInstance().SelectedCode);
                    }
                    else if (selectTabControl.SelectedItem is TabItem)
                    {
                        if (_orderUserComb != null)
                        {
                            if (!m_Scroed)
                            {
                                m_Scroed = true;
                            }
                            var orderUserComb = _orderUserComb.DataContext as OrderInsertUserCombViewModel;
                            fiveQuote.SetCurrentCode(orderUserComb.SelectedCode);
                        }
                    }
                }
                // The raw tab index is cast to TradeIndex, so the tab order must match the enum
                // values.
                OrderInsertWinVm.GetInstance().TradeModel = (TradeIndex)oldIndex;

                // Only a tab whose content's DataContext is an OrderInsertWinVm gets SetOpenState.
                var curTradeWindow = (selectTabControl?.SelectedContent as UserControl)?.DataContext as OrderInsertWinVm;
                if (curTradeWindow != null)
                {
                    curTradeWindow.SetOpenState();
                }

            }

        }

        /// <summary>
        /// The window grows only on the combination tab and only for a positive size, for example
        /// 500 + 40 = 540 wide. It never shrinks here.
        /// </summary>
        internal void ResizeWindow(double addSize)
        {
            if (tradeCtrl != null && tradeCtrl.SelectedIndex == (int)TradeIndex.CombiOrder && addSize > 0)
            {
                this.Width = this.Width + addSize;
            }
        }

        /// <summary>
        /// Each of the three message handlers forwards only the exchange type and code to the same
        /// tab-selection logic.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            MediaButtonClickEvent(value.ExchangeType, value.Code);
        }
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            MediaButtonClickEvent(value.ExchangeType, value.EntrustCode);
        }
        public void MsgHandle(RequestCombEntrust value, string srcHandleID = null)
        {
            MediaButtonClickEvent(value.ExchangeType, value.EntrustCode);
        }
        /// <summary>
        /// 选择板块委托，改变选中的tabIndex
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <param name="Code"></param>
        private void MediaButtonClickEvent(string exchangeType,string Code)
        {
            int nowTabIndex = this.tradeCtrl.SelectedIndex;
            int selectTabIndex = 0;

            // Example: on tab 1, an SB message stores 1 and selects CombiOrder. A later non-SB
            // message while on CombiOrder selects tab 1 again. A non-SB message while on tab 0
            // keeps tab 0.
            if (exchangeType == GlobalVariable.GetEnumDescription(ExchangeType.SB))
            {
                selectTabIndex = (int)TradeIndex.CombiOrder;
                if(nowTabIndex!= (int)TradeIndex.CombiOrder)
                {
                    m_LastSelectIndex = nowTabIndex;
                }
            }
            else
            {
                selectTabIndex = (nowTabIndex == (int)TradeIndex.CombiOrder ? m_LastSelectIndex : nowTabIndex);
            }

            // The index is assigned only when it changes, which avoids triggering SelectionChanged
            // needlessly.
            if (nowTabIndex != selectTabIndex)
            {
                this.tradeCtrl.SelectedIndex = selectTabIndex;
            }

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // PBoxContext holds one condition window. When it is null, a new one is created,
            // seeded from the shared order fields if a code is selected or blank otherwise, then
            // owned by the main window and shown. Otherwise the existing window is shown again
            // with its old contents.
            if (PBoxContext.ConditianWnd == null)
            {
                var hqParam = OrderInsertWinVm.GetInstance().SelectedCode;
                if (hqParam != null)
                {
                    EntrustCondition entrustCondition = new EntrustCondition()
                    {
                        Code = hqParam.Code,
                        ExchangeType = hqParam.ExchangeType,
                        LastPx = hqParam.LastPx,
                        EntrustBs = OrderInsertWinVm.GetInstance().EntrustBs,
                        EntrustKp = OrderInsertWinVm.GetInstance().EntrustKp,
                        EntrustAmount = OrderInsertWinVm.GetInstance().EntrustAmount,
                        EntrustPx = OrderInsertWinVm.GetInstance().EntrustPrice,
                        PriceType = OrderInsertWinVm.GetInstance().FollowPriceType,
                        HedgeType = OrderInsertWinVm.GetInstance().HedgeType,
                        IsComboShift = OrderInsertWinVm.GetInstance().IsComboShift,
                        FundAccount = OrderInsertWinVm.GetInstance().BindUserBase?.AccountID
                    };
                    PBoxContext.ConditianWnd = new ConditionView(entrustCondition);
                }
                else
                {
                    PBoxContext.ConditianWnd = new ConditionView();
                }
                PBoxContext.ConditianWnd.Owner = PBoxContext.MainWindow;
                PBoxContext.ConditianWnd.Show();
            }
            else
            {
                PBoxContext.ConditianWnd.Show();
            }
        }

    }
}
