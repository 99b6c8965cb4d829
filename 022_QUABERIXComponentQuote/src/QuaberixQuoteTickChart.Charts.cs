using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using ModulusFE;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTickChart
    {
        private CoordinateMenuController _coordinateController;

        /// <summary>代码 of the product shown.</summary>
        internal string StockCode => ProdCode;

        /// <summary>"添加至自选股" item of the context menu (its sub items are the groups).</summary>
        internal MenuItem AddToGroupMenuItem { get; set; }

        /// <summary>"从自选股删除" item of the context menu (its sub items are the groups holding the product).</summary>
        internal MenuItem RemoveFromGroupMenuItem { get; set; }

        /// <summary>The context menu's 坐标轴设置 items (放大坐标 / 缩小坐标).</summary>
        internal CoordinateMenuController CoordinateController => _coordinateController ?? (_coordinateController = new CoordinateMenuController(this));

        /// <summary>
        /// Zoom level of the chart; 5 (or less) is the whole trading day (see ResetZoomLevel).
        /// </summary>
        public int ZoomLevel
        {
            get { return _zoomLevel; }
            set
            {
                if (Chart == null)
                {
                    _zoomLevel = Math.Max(5, value);
                    return;
                }
                if (value <= 5)
                {
                    ResetZoomLevel();
                }
                else
                {
                    _zoomLevel = value;
                    Chart.ZoomLevelIndex = value;
                }
                Chart.Update();
            }
        }

        /// <summary>Shows the blocks (板块) the product belongs to.</summary>
        internal void ShowStockBlocks(StockChartX chart)
        {
            if (string.IsNullOrEmpty(ProdCode) || string.IsNullOrEmpty(MarketCode))
            {
                return;
            }
            StockBlockWindow.Show(new QuoteCode(ProdCode, MarketCode), Window.GetWindow(chart ?? (DependencyObject)this));
        }

        /// <summary>
        /// Applies the 放大坐标 / 缩小坐标 menu choice to the chart's first panel, keeps it in the
        /// menu group's settings and tells the other charts of the group.
        /// </summary>
        internal sealed class CoordinateMenuController
        {
            private readonly QuaberixQuoteTickChart _owner;

            public CoordinateMenuController(QuaberixQuoteTickChart owner)
            {
                _owner = owner;
            }

            /// <summary>Whether the price axis is enlarged.</summary>
            public bool EnlargeCoordinate => StockChartProperties.GetEnlargeCoordinateProperty(_owner);

            public void ApplicationCoordinateMenu(RoutedEventArgs e)
            {
                var item = (e?.Source ?? e?.OriginalSource) as MenuItem;
                if (item == null)
                {
                    return;
                }
                bool enlarge = Equals(item.Header, "放大坐标");
                StockChartProperties.SetEnlargeCoordinateProperty(_owner, enlarge);
                if (_owner.Chart != null && _owner.Chart.PanelsCount > 0)
                {
                    ChartPanel panel = _owner.Chart.GetPanelByIndex(0);
                    if (panel != null)
                    {
                        panel.EnlargeCoordinate = enlarge;
                        panel.UniformDistributePoints = !enlarge;
                    }
                    _owner.Chart.Update();
                }
                string group = StockChartProperties.GetMenuGroupName(_owner);
                UserContext.MenuManager.AddOrUpdateMenuItemValue(group, MenuItemType.Coordinate, new Tuple<bool, bool>(enlarge, false));
                UcfContext.EventAggregator.Publish(new MenuChangeMessage { MenuItemType = MenuItemType.Coordinate, GroupName = group }, false, _owner.GetHashCode().ToString());
            }
        }
    }
}
