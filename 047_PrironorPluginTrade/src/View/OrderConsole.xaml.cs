/*
 * Hosts a panel of quick order-entry cards, each an OrderInsertFast control bound to its own
 * OrderInsertFastVm. On load, the saved card settings for the main account are turned into view
 * models on a worker task. The cards are then added on the UI thread while a percentage is shown.
 * Buttons and context menus add, remove and save cards. Closing hides the window and cancels the
 * close, and it writes the cards back only if they were displayed, so an early close cannot
 * overwrite saved cards with an empty panel.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// OrderConsole.xaml 的交互逻辑
    /// </summary>
    public partial class OrderConsole : HsWindow
    {
        /// <summary>
        /// 保存上次开启的窗口
        /// </summary>
        List<OrderInsertFastVm> LastCards = new List<OrderInsertFastVm>();

        /// <summary>
        /// Stays false until displayConsole finishes, which stops a close during loading from
        /// saving a partial or empty list.
        /// </summary>
        private bool cardsDisplayed = false;

        public OrderConsole()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            UC.OrderInsertFast orderInsert = new UC.OrderInsertFast()
            {
                DataContext = new OrderInsertFastVm()
            };
            orderInsert.Margin = new Thickness(6);
            // Every card shares the window's ContextMenu resource, and MenuItem_Click finds the
            // clicked card through the menu's PlacementTarget.
            orderInsert.ContextMenu = this.Resources["ContextMenu"] as ContextMenu;
            this.wrapPanel.Children.Add(orderInsert);
        }

        private void MenuItem_Click(object c, RoutedEventArgs e)
        {
            MenuItem mi = c as MenuItem;

            if (mi != null)
            {
                UC.OrderInsertFast oif = (mi.Parent as ContextMenu).PlacementTarget as UC.OrderInsertFast;
                // PlacementTarget is the card the menu was opened on, and the Contains check
                // ignores a card that is no longer in the panel.
                if (oif != null && this.wrapPanel.Children.Contains(oif))
                {
                    var ovm = oif.DataContext as OrderInsertFastVm;
                    // The null-conditional chain keeps the prompt working when no account or quote
                    // is set; those parts show as empty.
                    if (HsMessageBox.Show("确定要清空 " + ovm?.CurUser?.AccountID + " " + ovm?.CurHQ?.Code, "温馨提示", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        this.wrapPanel.Children.Remove(oif);
                    }
                }
            }
        }

        private void displayConsole()
        {
            for (int i = 0; i < LastCards.Count; i++)
            {
                UC.OrderInsertFast orderInsert = new UC.OrderInsertFast()
                {
                    DataContext = LastCards[i]
                };
                orderInsert.Margin = new Thickness(6);
                orderInsert.ContextMenu = this.Resources["ContextMenu"] as ContextMenu;
                this.wrapPanel.Children.Add(orderInsert);
                // Integer percentage based on the index: with 4 cards it shows 0%, 25%, 50%, 75%.
                // 100% never appears, because the indicator is collapsed after the loop.
                ldCircle.Text = ((i * 100) / LastCards.Count).ToString() + "%";
                DispatcherHelper.UpdateUI();
            }
            ldCircle.Visibility = Visibility.Collapsed;
            floatBtn.Visibility = Visibility.Visible;
            scrViewer.Visibility = Visibility.Visible;
            cardsDisplayed = true;
        }

        private void loadFastCards()
        {
            // Runs on a worker task and only fills LastCards without touching controls; the key is
            // the same main account ID that Save writes under.
            var CardsInfo = OrderInsertFastConfig.Load(Prironor.Business.Core.Services.ClientService.GetInstance().CurUserMgrBase.MainAccountID);
            foreach (var card in CardsInfo)
            {
                // A card whose account or quote lookup throws is skipped, so the remaining cards
                // still load.
                try
                {
                    UserBase user = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBaseByStrAcount(card.AccountID, "", '\0');
                    RspQryHQSnapshot hq = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(card.Code, card.Exchange);
                    OrderInsertFastVm vm = new OrderInsertFastVm()
                    {
                        CurUser = user,
                        CurHQ = hq,
                        IsHedge = card.IsHedge,
                        IsCovered = card.IsCovered,
                        IsArbitrage = card.IsArbitrage,
                        IsComboShift = card.IsComboShift
                    };
                    // Saved strings are matched to the option lists by Value; if nothing matches,
                    // the field stays null, which Save stores as "".
                    vm.OffsetFlag = vm.OffsetFlags.FirstOrDefault(f => f.Value == card.OffsetFlag);
                    vm.PriceType = vm.PriceTypes.FirstOrDefault(p => p.Value == card.PriceType);
                    LastCards.Add(vm);
                }
                catch { }
            }
        }

        void Save()
        {
            // Builds one CardInfo per panel child in display order. Null user, quote or option
            // fields are stored as "".
            List<CardInfo> cardInfo = new List<CardInfo>();
            foreach (var card in this.wrapPanel.Children)
            {
                try
                {
                    // A child that is not a card, or has no view model, throws here and is left
                    // out by the catch.
                    OrderInsertFastVm vm = (card as UC.OrderInsertFast).DataContext as OrderInsertFastVm;
                    cardInfo.Add(new CardInfo()
                    {
                        AccountID = vm.CurUser == null ? "" : vm.CurUser.AccountID,
                        Code = vm.CurHQ == null ? "" : vm.CurHQ.Code,
                        Exchange = vm.CurHQ == null ? "" : vm.CurHQ.ExchangeType,
                        IsHedge = vm.IsHedge,
                        IsCovered = vm.IsCovered,
                        IsArbitrage = vm.IsArbitrage,
                        IsComboShift = vm.IsComboShift,
                        OffsetFlag = vm.OffsetFlag == null ? "" : vm.OffsetFlag.Value,
                        PriceType = vm.PriceType == null ? "" : vm.PriceType.Value,
                    });
                }
                catch { }
            }

            OrderInsertFastConfig.Save(Prironor.Business.Core.Services.ClientService.GetInstance().CurUserMgrBase.MainAccountID, cardInfo);
        }

        private void window_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {

            floatBtn.AutoPilot(-1d, -1d);
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                floatBtn.Reloacate();
            }
        }

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The owner is focused before hiding so that input returns to the owning window.
            Owner?.Focus();
            Hide();
            if (cardsDisplayed)
            {
                Save();
            }
            // Cancelling keeps this instance and its cards alive so the window can be shown again
            // without reloading.
            e.Cancel = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ldCircle.Visibility = Visibility.Visible;
            floatBtn.Visibility = Visibility.Hidden;
            scrViewer.Visibility = Visibility.Hidden;
            // loadFastCards runs off the UI thread. The continuation runs even if it faulted and
            // posts displayConsole at Background priority, because controls may only be created on
            // the UI thread.
            Task.Factory.StartNew(loadFastCards).ContinueWith(res =>
            {
                base.Dispatcher.BeginInvoke(new Action(displayConsole), System.Windows.Threading.DispatcherPriority.Background);

            });
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            // Manual save; unlike closing, it does not check cardsDisplayed.
            Save();
        }
    }
}
