/*
 * Runs page setup when the page's loaded command fires. Each run publishes false through the
 * shared event aggregator to "MainWndForHorizontalMenus", then subscribes this view model under
 * currentHandleId, but only on the first run.
 */
using HSUCF.WPF.Core;
using QUABERIX.Component.Quote;
using System;
using System.Windows.Input;

namespace StockAssociated
{
    public class StockAssociatedPageViewModel : ViewModelBase
    {
        private static readonly string currentHandleId = "StockAssociatedPageViewModel";

        /// <summary>
        /// 加载完成命令
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                // Every read of the property builds a new RelayCommand, so initPageFlag, not the
                // command object, is what limits the subscription to once.
                return new RelayCommand(() =>
                {
                    UcfContext.EventAggregator.Publish<bool>(false, true, "", new string[] { "MainWndForHorizontalMenus" });
                    InitPage();
                });
            }
        }

        /// <summary>
        /// 是否首次初始化页面
        /// </summary>
        private bool initPageFlag = true;

        /// <summary>
        /// 初始化页面
        /// </summary>
        private void InitPage()
        {
            if (initPageFlag)
            {
                UcfContext.EventAggregator.Subscribe(this, StockAssociatedPageViewModel.currentHandleId);
                initPageFlag = false;
            }
        }
    }
}
