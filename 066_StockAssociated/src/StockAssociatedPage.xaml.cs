/*
 * Lays out a chart and a stock-option view side by side in an upper row, a trade control below
 * them and a quote data panel at the side. It keeps them in step through messages published to the
 * "StockAssociatedPage" handle. A QuoteCode message sets the security on the docked panels and on
 * any open pop-out copies. Clicks pop a panel out into a floating plugin and shrink or collapse
 * the docked one. A Dictionary message restores the docked layout, and an int[] message stores the
 * option selection that a new trade window starts from. An upper panel with width 0 counts as
 * hidden, and the size handlers share the row and the height by that rule.
 */
using System;
using System.Windows;
using HSUCF.WPF.Core;
using CommonDataInterfaceCenter;
using CommonDataInterfaceCenter.Utility;
using CommonDataInterfaceCenter.Model;
using System.Windows.Input;
using QUABERIX.Common;
using QUABERIX.Component.Quote;
using QUABERIX.Common.Models;
using System.Collections.Generic;
using OptionTradeAndHold;

namespace StockAssociated
{
    /// <summary>
    /// StockAssociatedPage.xaml 的交互逻辑
    /// </summary>
    public partial class StockAssociatedPage : PluginBase, IHandle<QuoteCode>, IHandle<Dictionary<string, int>>,IHandle<int[]>
    {
        //订阅handle标识
        public static readonly string currentHandleId = "StockAssociatedPage";
        private StockAssociatedPageViewModel stockAssociatedPageViewModel; //中间控件VM
        private DataFromQUABERIX dataFromQUABERIX; //右边控件
        private DataFromQUABERIX newD; //新页右边控件
        private KLineFromQUABERIX kLineFromQUABERIX; //左边控件
        private KLineFromQUABERIX newk; //新页左边控件
        private QuoteCode currentValue; //保存来自期权链的代码

        /// <summary>
        /// These hold the option and month indices from the last two-entry int[] message and stay 0
        /// until one arrives. They index OptionModels and the chosen model's OptionNums whenever a
        /// trade control is filled.
        /// </summary>
        private int currentSelectedOptionIndex;
        private int currentSelectedOptionMonthIndex;


        public StockAssociatedPage()
        {
            InitializeComponent();
            //实例Vm
            this.stockAssociatedPageViewModel = new StockAssociatedPageViewModel();
            this.DataContext = this.stockAssociatedPageViewModel;
            // Registering under currentHandleId routes the QuoteCode, Dictionary and int[]
            // messages published to "StockAssociatedPage" into the three MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this, StockAssociatedPage.currentHandleId);
            this.dataFromQUABERIX = this.DataFromQUABERIXControl;
            this.kLineFromQUABERIX = this.KLineFromQUABERIXControl;
        }

        private void PluginBase_PluginClosed(object sender, EventArgs e)
        {
            TradeUtility.getInstance().T2Uint("StockAssociatedPage");
            TradeUtility.getInstance().T2Uint("StockAssociatedPageViewModel");
        }

        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            this.FloatWindow.Owner = null;
        }

        public void MsgHandle(QuoteCode value, string srcHandleID = null)
        {
            this.currentValue = value;
            //更新行情推送数据
            this.dataFromQUABERIX.SetCodeKey(value);
            this.kLineFromQUABERIX.SetCodeKey(value);

            //若要打开新页面,则新页面数据更新
            if (this.newD != null && !this.newD.IsClosed)
            {
                this.newD.SetCodeKey(value);
            }
            if (this.newk != null && !this.newk.IsClosed)
            {
                this.newk.SetCodeKey(value);
            }
        }

        //点击K线左向下箭头按钮，K线图表放大
        int down_MouseLeftButtonDownNum;
        /// <summary>
        /// down_MouseLeftButtonDownNum is 0 while the chart is docked and 1 once it has popped out.
        /// Repeated clicks therefore open at most one floating chart until a close message resets
        /// the counter.
        /// </summary>
        private void down_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.down_MouseLeftButtonDownNum == 0)
            {
                HSUCF.WPF.Core.PluginOpenParam param = new HSUCF.WPF.Core.PluginOpenParam();
                param.DllName = @"OptionTradeAndHold.dll";
                param.ClassFullName = @"OptionTradeAndHold.KLineFromQUABERIX";
                param.PluginID = "1161";
                param.InnerParams = null;
                param.IsFloat = true;
                newk = (KLineFromQUABERIX)(HSUCF.WPF.Core.UcfContext.PluginOper.OpenPlugin(param));
                if (currentValue != null)
                {
                    newk.SetCodeKey(currentValue);
                }
                this.down_MouseLeftButtonDownNum = 1;
                // Hiding the docked chart by setting its width to 0 hands its space on. If the
                // option view is shown it takes the whole row; otherwise both upper panels are
                // gone and the trade grid takes the full height.
                this.KLineFromQUABERIXGrid.Width = 0;
                if (this.StockOptionViewGrid.Width != 0)
                {
                    this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth;
                }
                else
                {
                    this.TPriceOptionTradeControlGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight;
                }

            }
        }

        //点击DataFromIUV右向下箭头按钮，DataFromIUV放大
        private int Right_MouseLeftButtonDownNum;
        private void Right_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Right_MouseLeftButtonDownNum == 0)
            {
                HSUCF.WPF.Core.PluginOpenParam param = new HSUCF.WPF.Core.PluginOpenParam();
                param.DllName = @"StockAssociated.dll";
                param.ClassFullName = @"StockAssociated.DataFromQUABERIX";
                param.PluginID = "1162";
                param.InnerParams = null;
                param.IsFloat = true;
                newD = (DataFromQUABERIX)(HSUCF.WPF.Core.UcfContext.PluginOper.OpenPlugin(param));
                if (currentValue != null)
                {
                    newD.SetCodeKey(currentValue);
                }
                // Setting the counter to 1 blocks further pop-outs until the floating panel's
                // close message publishes 0 back.
                this.Right_MouseLeftButtonDownNum = 1;
                this.DataFromQUABERIXGrid.Visibility = Visibility.Collapsed;
            }
        }

        //复原整个页面
        public void MsgHandle(Dictionary<string, int> value, string srcHandleID = null)
        {
            // Each known key is checked in turn, so one dictionary can restore several panels. For
            // the chart, the trade grid goes back to two thirds of the parent height (600 of 900,
            // for example). The chart then shares the row in halves with the option view, or fills
            // it when the option view has width 0.
            if (value.ContainsKey("KLineFromQUABERIX"))
            {
                this.TPriceOptionTradeControlGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight / 3 * 2;
                // The published value, which is 0 when the chart closes, becomes the counter again
                // and re-enables the pop-out.
                this.down_MouseLeftButtonDownNum = value["KLineFromQUABERIX"];
                if (this.StockOptionViewGrid.Width != 0)
                {
                    this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
                    this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
                }
                else
                {
                    this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth;
                }
            }
            if (value.ContainsKey("DataFromQUABERIX"))
            {
                this.Right_MouseLeftButtonDownNum = value["DataFromQUABERIX"];
                this.DataFromQUABERIXGrid.Visibility = Visibility.Visible;
            }
            if (value.ContainsKey("StockOptionPlugin"))
            {
                this.TPriceOptionTradeControlGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight / 3 * 2;
                // This mirrors the chart case: the option view shares the row when the docked
                // chart has a width, and otherwise takes all of it.
                if (this.KLineFromQUABERIXGrid.Width != 0)
                {
                    this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
                    this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
                }
                else
                {
                    this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth;
                }
            }
            if (value.ContainsKey("TPriceOptionTradeControl"))
            {
                this.TPriceOptionTradeControlGrid.Visibility = Visibility.Visible;

                // Reapplies the stored selection to the docked trade control. The saved indices
                // must fall within OptionModels and the chosen model's OptionNums, or the indexer
                // throws.
                this.TPriceOptionTradeControl.tPriceOptionTradeViewModel.SelectedOptionModel = this.TPriceOptionTradeControl.tPriceOptionTradeViewModel.OptionModels[this.currentSelectedOptionIndex];
                this.TPriceOptionTradeControl.tPriceOptionTradeViewModel.SelectedOptionNum = this.TPriceOptionTradeControl.tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[this.currentSelectedOptionMonthIndex];
            }
        }

        private void KLineFromQUABERIXGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the first split: the upper row gets half the trade parent's height less 3 (900
            // / 2 - 3 = 447), and each upper panel gets half the row width.
            this.KLineFromQUABERIXFatherGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight / 2-3;
            this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
            this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
        }

        #region 标的相关期权界面

        /// <summary>
        /// 打开标的相关的期权视图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenStockOptionPlugin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //打开标的相关期权界面
            HSUCF.WPF.Core.PluginOpenParam param = new HSUCF.WPF.Core.PluginOpenParam();
            param.DllName = @"StockAssociated.dll";
            param.ClassFullName = @"StockAssociated.StockOptionView";
            param.PluginID = "1164";
            param.InnerParams = null;
            param.IsFloat = true;
            HSUCF.WPF.Core.UcfContext.PluginOper.OpenPlugin(param);

            // The floating option view replaces the docked one, which is hidden with width 0. The
            // chart widens to the full row if it is still docked; otherwise the trade grid takes
            // the full height.
            this.StockOptionViewGrid.Width = 0;

            if (this.KLineFromQUABERIXGrid.Width != 0)
            {
                this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth;
            }
            else
            {
                this.TPriceOptionTradeControlGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight;
            }
        }

        //关闭期权基础查询界面从而打开多腿组合交易界面
        private void OpenTPriceOptionTradeControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HSUCF.WPF.Core.PluginOpenParam param = new HSUCF.WPF.Core.PluginOpenParam();
            param.DllName = @"OptionTradeAndHold.dll";
            param.ClassFullName = @"OptionTradeAndHold.TPriceOptionTrade";
            param.PluginID = "1163";
            param.InnerParams = null;
            param.IsFloat = true;
            // The new trade window opens on the option and month from the last int[] message. The
            // docked trade grid stays collapsed until a "TPriceOptionTradeControl" message shows
            // it again.
            TPriceOptionTrade t = (TPriceOptionTrade)HSUCF.WPF.Core.UcfContext.PluginOper.OpenPlugin(param);
            t.tPriceOptionTradeViewModel.SelectedOptionModel = t.tPriceOptionTradeViewModel.OptionModels[this.currentSelectedOptionIndex];
            t.tPriceOptionTradeViewModel.SelectedOptionNum = t.tPriceOptionTradeViewModel.SelectedOptionModel.OptionNums[this.currentSelectedOptionMonthIndex];
            this.TPriceOptionTradeControlGrid.Visibility = Visibility.Collapsed;
        }

        private void KLineFromQUABERIXFatherGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The three checks run in sequence on the width-0 flags. With both panels shown each
            // gets half (500 each of 1000), with one shown it fills the row, and with both hidden
            // both stay at 0.
            if(this.KLineFromQUABERIXGrid.Width!=0&&this.StockOptionViewGrid.Width!=0)
            {
                this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
                this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth / 2;
            }
            if (this.KLineFromQUABERIXGrid.Width != 0 && this.StockOptionViewGrid.Width == 0)
            {
                this.KLineFromQUABERIXGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth ;
            }
            if (this.KLineFromQUABERIXGrid.Width == 0 && this.StockOptionViewGrid.Width != 0)
            {
                this.StockOptionViewGrid.Width = this.KLineFromQUABERIXFatherGrid.ActualWidth;
            }
        }
        #endregion

        public void MsgHandle(int[] value, string srcHandleID = null)
        {
            // A null array or any other length is ignored. For example, [3, 1] stores option 3 and
            // month 1.
            if (value!=null&&value.Length==2)
            {
                //保存currentSelectedOptionIndex和currentSelectedOptionMonthIndex为了给打开的交易界面初始化
                this.currentSelectedOptionIndex=value[0];
                this.currentSelectedOptionMonthIndex=value[1];
            }
        }

        private void TPriceOptionTradeControlFatherGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The height split applies only while some upper panel has a width: two thirds go to
            // the trade grid and one third to the upper row (600 and 300 of 900). With both panels
            // hidden the heights are left as they are.
            if (this.KLineFromQUABERIXGrid.Width!=0||this.StockOptionViewGrid.Width!=0)
            {
                this.TPriceOptionTradeControlGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight / 3 * 2;
                this.KLineFromQUABERIXFatherGrid.Height = this.TPriceOptionTradeControlFatherGrid.ActualHeight / 3;
            }
        }
    }
}
