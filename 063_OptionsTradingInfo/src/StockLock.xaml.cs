/*
 * Builds the stock lock control, binds a new view model as its data context, and subscribes the
 * control to the shared event aggregator under its class name.
 */
using HSUCF.WPF.Core;
using System;
using OptionsCommonLibs;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;

namespace OptionsTradingInfo
{
    /// <summary>
    /// StockLock.xaml 的交互逻辑
    /// </summary>
    public partial class StockLock : UserControl
    {
        /// <summary>
        /// Evaluates to "StockLock", so renaming the class changes the subscription key.
        /// </summary>
        public static readonly string currentHandleId = typeof(StockLock).Name;//唯一的ID

        private readonly StockLockViewModel stockLockViewModel;

        public StockLock()
        {
            InitializeComponent();
            stockLockViewModel = new StockLockViewModel();
            this.DataContext = stockLockViewModel;
            //订阅消息
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
        }
    }
}
