/*
 * Hosts the order-entry plugin: a tab control of order pages next to a quote panel that can be
 * collapsed, inside a docking layout. Quote (EntrustHq) and order-field (ReqEntrustField) messages
 * from the event aggregator go through HandleTabIndex, which picks the tab to show. A tab change
 * then pushes the selected code to the quote panel and sets TradeModel on the shared
 * OrderInsertWinVm instance. _old_tab_index remembers the last tab other than index 2, so leaving
 * the SPOT tab (index 2) returns there. A button opens one shared condition-order window filled
 * from the current order fields.
 */
#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.Common;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.Plugin.Trade.Model;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Controls;
using HSUCF.WPF.Controls;
using Prironor.DataModel;
using Prironor.CustomControls;
using QUABERIX.Common.Keys;
using Prironor.Plugin.Trade.UC;
using Prironor.Plugin.Trade.ViewModel;

#endregion

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    ///     Insert.xaml 的交互逻辑
    /// </summary>
    public partial class NewInsert : HSUCF.WPF.Core.PluginBase, IPluginHotKey, IHandle<EntrustHq>, IHandle<ReqEntrustField>
    {
        public NewInsert()
        {
            InitializeComponent();
            // Subscribing registers this instance for both IHandle interfaces, so EntrustHq and
            // ReqEntrustField messages reach the MsgHandle overloads below.
            UcfContext.EventAggregator.Subscribe(this);
        }

        /// <summary>
        /// RegisterPluginHotKey sets this list. While it is null, ExceteHotKey returns false
        /// without scanning.
        /// </summary>
        public List<HotKey> ControlKeys { get; set; }


        /// <summary>
        /// Starts at 0 and is never set to 2. Both tradeCtrl_SelectionChanged and HandleTabIndex
        /// update it, and HandleTabIndex restores it when a non-SPOT message arrives while tab 2 is
        /// showing.
        /// </summary>
        private int _old_tab_index = 0;//默认是独立下单页面

        /// <summary>
        /// Finds the dock pane group and pane that contain the bp button, then sets that pane's
        /// grid column to Auto so the column refits its content.
        /// </summary>
        private void SetAutoLayoutWidth(double width = 0)
        {
            //设置grid列的宽度
            LayoutDocumentPaneGroupControl p = TreeHelper.TryFindParent<LayoutDocumentPaneGroupControl>(bp);
            LayoutDocumentPaneControl pa = TreeHelper.TryFindParent<LayoutDocumentPaneControl>(bp);

            // If either ancestor is not found, or the group has no column definitions, the layout
            // is left unchanged.
            if (pa != null && p != null && p.ColumnDefinitions != null)
            {
                // The pane's Grid.Column value selects which column definition of the group is
                // resized.
                int n = Grid.GetColumn(pa);
                p.ColumnDefinitions[n].Width = GridLength.Auto;
            }
        }

        public EnumFunctionKey GetPluginKey()
        {
            return EnumFunctionKey.Order;
        }


        public void RegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys != null && pluginKeys.ControlKeys != null)
            {
                ControlKeys = pluginKeys.ControlKeys;
                foreach (var item in pluginKeys.ControlKeys)
                {
                    // Every entry is registered with the same ControlKeyCommand and differs only
                    // by key, modifier and function key.
                    KeyManager.RegisterGlobalKey(this, ControlKeyCommand, item.Key, item.ModifierKey, item.FunctionKey);
                }
            }
        }


        public void UnRegisterPluginHotKey(PluginHotKey pluginKeys)
        {
            if (pluginKeys != null && pluginKeys.ControlKeys != null)
            {
                foreach (var item in pluginKeys.ControlKeys)
                {
                    // Removal matches entries by key and modifier only.
                    KeyManager.UnRegisterGlobalKey(this, item.Key, item.ModifierKey);
                }
            }
        }


        public bool ExceteHotKey(Key key, ModifierKeys modifier = ModifierKeys.None)
        {
            if (ControlKeys == null)
                return false;
            foreach (HotKey hotKey in ControlKeys)
            {
                if (hotKey.Key.Equals(key) && IsActivated && hotKey.ModifierKey.Equals(modifier))
                {
                    break;
                }
            }
            return false;
        }

        public RegisterKeyCommand ControlKeyCommand
        {
            // Each read builds a new RegisterKeyCommand that wraps ExcuteOutSideKey with this
            // plugin as owner.
            get { return new RegisterKeyCommand(ExcuteOutSideKey, this, false); }
        }

        private void ExcuteOutSideKey(object key)
        {
            // Key commands take effect only while this plugin is the activated one.
            if (IsActivated)
            {
                switch ((EnumFunctionKey)key)
                {
                    case EnumFunctionKey.ModifyEntrustNumber:
                        break;
                    case EnumFunctionKey.ModifyEntrustPrice:
                        break;
                    default:
                        break;
                }
            }
        }



        private void tradeCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // SelectionChanged bubbles, so selection changes in controls inside the tabs arrive
            // here too. Those are marked handled and ignored, so only the tab control's own
            // switches go on.
            if (e.Source.GetType() != typeof(TabControl))
            {
                e.Handled = true;
                return;
            }
            var tc = sender as TabControl;
   


            //记录上次选择的下单标签页
            if (tc.SelectedIndex!=2)
            {
                this._old_tab_index = tc.SelectedIndex;

            }


            if (tc != null)
            {
               
                if (this.fiveQuote != null)
                {
                    // Tab 0 takes its code from the OrderInsertWinVm instance. Other tabs take it
                    // from the view model of an OrderInsertUserComb page, if the selected tab
                    // hosts one. Any other tab content leaves the quote panel's code as it was.
                    if (tc.SelectedIndex == 0)
                    {
               
                        this.fiveQuote.SetCurrentCode(OrderInsertWinVm.GetInstance().SelectedCode);

                    }
                    else
                    {
                        var tb = tc.SelectedItem as TabItem;
                        if (tb != null)
                        {
                            var view= tb.Content as OrderInsertUserComb;
                            if (view!=null)
                            {
                                var vm =view.DataContext as OrderInsertUserCombViewModel;
                                this.fiveQuote.SetCurrentCode(vm.SelectedCode);
                            }
                           
                        }
                    }

                   
                }

                // The tab index is cast straight to TradeIndex, so the enum values must follow the
                // tab order.
                OrderInsertWinVm.GetInstance().TradeModel = (TradeIndex)tc.SelectedIndex;
                SetAutoLayoutWidth(0);
            }
         
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Both handlers reduce their message to an exchange type and a code before choosing a
            // tab.
            string c = value.ExchangeType;
            string code = value.Code;
            HandleTabIndex(c, code);
        }

        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            string c = value.ExchangeType;
            string code = value.EntrustCode;
            HandleTabIndex(c, code);
        }

        /// <summary>
        /// Chooses the tab for an incoming code. Example: on tab 1, a "SPOT" message gives index 2,
        /// stores 1 in _old_tab_index, and switches to tab 2. A later non-SPOT message while on tab
        /// 2 gives index 1 and switches back.
        /// </summary>
        private void HandleTabIndex(string c, string code)
        {
            //需要根据情况切换
            int old_index = this.tradeCtrl.SelectedIndex;
            int index = 0;
            if (c == "SPOT")
            {
                index = 2;
                if (old_index != 2)
                {
                    _old_tab_index = old_index;
                }
            }
            else
            {
                // Outside tab 2, the current tab is kept only when the code's last quote passes
                // HQIsKpEnable. Otherwise the view falls back to _old_tab_index.
                if (old_index == 2 || !BusinessUtility.HQIsKpEnable(PublicDataService.GetInstance().GetLastHQ(code, c)))
                {
                    index = this._old_tab_index;
                }
                else
                {
                    index = old_index;
                }
            }

            // Setting SelectedIndex raises tradeCtrl_SelectionChanged, which then updates the
            // quote panel and TradeModel.
            if (old_index != index)
            {
                this.tradeCtrl.SelectedIndex = index;
            }

        }


        /// <summary>
        /// PBoxContext.ConditianWnd holds one condition window. It is created on the first click
        /// and only shown again on later clicks, so its fields come from the order state at the
        /// moment it was created.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (PBoxContext.ConditianWnd == null)
            {
                var code = OrderInsertWinVm.GetInstance().SelectedCode;
                // With no selected code, the window opens with no order fields filled in.
                if (code != null)
                {
                    PBoxContext.ConditianWnd = new ConditionView(new EntrustCondition()
                    {

                        Code = code.Code,
                        ExchangeType = code.ExchangeType,
                        LastPx = code.LastPx,

                        EntrustBs = OrderInsertWinVm.GetInstance().EntrustBs,
                        EntrustKp = OrderInsertWinVm.GetInstance().EntrustKp,
                        EntrustAmount = OrderInsertWinVm.GetInstance().EntrustAmount,
                        EntrustPx = OrderInsertWinVm.GetInstance().EntrustPrice,
                        PriceType = OrderInsertWinVm.GetInstance().FollowPriceType,
                        HedgeType = OrderInsertWinVm.GetInstance().HedgeType,
                        IsComboShift = OrderInsertWinVm.GetInstance().IsComboShift,
                        FundAccount= OrderInsertWinVm.GetInstance().BindUserBase?.AccountID
                    });


                }
                else
                {
                    PBoxContext.ConditianWnd = new ConditionView();
                }
                // The owner is set before the first Show, so the window stays tied to the main
                // window.
                PBoxContext.ConditianWnd.Owner = PBoxContext.MainWindow;
                PBoxContext.ConditianWnd.Show();
            }
            else
            {
                PBoxContext.ConditianWnd.Show();
            }
        }

        /// <summary>
        /// Toggles the fivehq panel and switches the button text between the collapse label and the
        /// detail label. The column is refit first, and e.Handled stops the click from bubbling
        /// further.
        /// </summary>
        private void bp_Click(object sender, RoutedEventArgs e)
        {
            this.SetAutoLayoutWidth(0);

            if (fivehq.Visibility == Visibility.Collapsed)
            {
                bp.Content = "收 起";
                fivehq.Visibility = Visibility.Visible;

            }
            else
            {
                bp.Content = "详盘口";
                fivehq.Visibility = Visibility.Collapsed;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Once loaded, the three order pages get fixed minimum widths and the dock column is refit
        /// to them.
        /// </summary>
        private void MaximumWidth_Loaded(object sender, RoutedEventArgs e)
        {
            this._orderStandard.MinWidth = 300;
            this._orderUserComb.MinWidth = 380;
            this._orderThreeBtn.MinWidth = 300;
            this.SetAutoLayoutWidth(0);
        }
    }




}
