using System.Collections.Generic;
using System.Windows;
using ModulusFE;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartProperties
    {
        /// <summary>图形信息面板位置</summary>
        public static readonly DependencyProperty InfoPanelPositionProperty =
            DependencyProperty.RegisterAttached("InfoPanelPosition", typeof(InfoPanelPositionEnum), typeof(StockChartProperties), new PropertyMetadata(InfoPanelPositionEnum.TopLeft));

        public static InfoPanelPositionEnum GetInfoPanelPosition(this DependencyObject obj) => (InfoPanelPositionEnum)obj.GetValue(InfoPanelPositionProperty);
        public static void SetInfoPanelPosition(this DependencyObject obj, InfoPanelPositionEnum value) => obj.SetValue(InfoPanelPositionProperty, value);

        /// <summary>Y轴网格线样式</summary>
        public static readonly DependencyProperty YGridLinePatternProperty =
            DependencyProperty.RegisterAttached("YGridLinePattern", typeof(LinePattern), typeof(StockChartProperties), new PropertyMetadata(LinePattern.Dot));

        public static LinePattern GetYGridLinePattern(this DependencyObject obj) => (LinePattern)obj.GetValue(YGridLinePatternProperty);
        public static void SetYGridLinePattern(this DependencyObject obj, LinePattern value) => obj.SetValue(YGridLinePatternProperty, value);

        /// <summary>主图标题栏不显示的项 (their captions)</summary>
        public static readonly DependencyProperty TitleLabelHideItemsProperty =
            DependencyProperty.RegisterAttached("TitleLabelHideItems", typeof(List<string>), typeof(StockChartProperties), new PropertyMetadata(null));

        public static List<string> GetTitleLabelHideItems(this DependencyObject obj) => (List<string>)obj.GetValue(TitleLabelHideItemsProperty);
        public static void SetTitleLabelHideItems(this DependencyObject obj, List<string> value) => obj.SetValue(TitleLabelHideItemsProperty, value);

        /// <summary>手工标注 (periods marked on the K-line chart)</summary>
        public static readonly DependencyProperty ManualMarkerProperty =
            DependencyProperty.RegisterAttached("ManualMarker", typeof(List<MarkerEntity>), typeof(StockChartProperties), new PropertyMetadata(null));

        public static List<MarkerEntity> GetManualMarker(this DependencyObject obj) => (List<MarkerEntity>)obj.GetValue(ManualMarkerProperty);
        public static void SetManualMarker(this DependencyObject obj, List<MarkerEntity> value) => obj.SetValue(ManualMarkerProperty, value);

        /// <summary>是否显示均价线菜单</summary>
        public static readonly DependencyProperty ShowWavgSeriesMenuProperty =
            DependencyProperty.RegisterAttached("ShowWavgSeriesMenu", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true));

        public static bool GetShowWavgSeriesMenu(this DependencyObject obj) => (bool)obj.GetValue(ShowWavgSeriesMenuProperty);
        public static void SetShowWavgSeriesMenu(this DependencyObject obj, bool value) => obj.SetValue(ShowWavgSeriesMenuProperty, value);

        /// <summary>放大坐标 (the attached property EnlargeCoordinateProperty, for bindings)</summary>
        public static DependencyProperty EnlargeCoordinateProperty => EnlargeCoordinatePropertyProperty;

        /// <summary>涨跌停坐标 (the attached property LimitUpCoordinateProperty, for bindings)</summary>
        public static DependencyProperty LimitUpCoordinateProperty => LimitUpCoordinatePropertyProperty;
    }
}
