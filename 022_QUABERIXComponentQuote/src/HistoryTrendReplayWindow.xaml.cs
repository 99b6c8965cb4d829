/*
 * Shows a replay chart in its own window. The constructor loads the XAML, which creates
 * replayChart; a caller then passes a product code, market code and date to Initialize, which
 * copies them onto that chart.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// HistroyTrendReplayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HistroyTrendReplayWindow : HsWindow
    {
        #region ==================== 构造函数 ====================
        public HistroyTrendReplayWindow()
            : base()
        {
            this.InitializeComponent();
        }
        #endregion

        #region ==================== 方法 ====================
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="date">日期</param>
        public void Initialize(string prodCode, string marketCode, DateTime date)
        {
            // Must run after the constructor, because replayChart exists only once
            // InitializeComponent has run. The three values are assigned one after another, in
            // this order.
            this.replayChart.ProdCode = prodCode;
            this.replayChart.MarketCode = marketCode;
            this.replayChart.Date = date;
        }
        #endregion
    }
}
