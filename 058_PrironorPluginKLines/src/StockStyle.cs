/*
 * Applies the plugin's fixed look to a ModulusFE StockChartX chart and its panels through two
 * SetStyle extension methods. It also works out how far back to request history for a given K-line
 * period. The chart method sets colours, the info panel, cross-hairs, zoom and scroller options.
 * It takes some brushes from application resources and others from the static brushes at the end
 * of the class. GetBeginDateTime reads the span constants in Misc and subtracts them from the
 * local current time.
 */
using ModulusFE;
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Prironor.DataModel.Hq.Request;

namespace Prironor.Plugin.KLines
{
    public static class StockStyle
    {


        [MethodImpl(MethodImplOptions.NoInlining)]  
        public static void SetStyle(this StockChartX chart)
        {
            chart.Background = Brushes.Black;
            chart.FontForeground = Brushes.White;
            // The lookup goes by key in Application.Current.Resources, so an application must be
            // running. A missing key or an entry that is not a Brush leaves the property null,
            // because the as cast does not throw.
            chart.HeatPanelLabelsBackground = Application.Current.Resources["ChartSubAreaBackgroundBrush"] as Brush;//标题栏背景色
            chart.CalendarBackground = Application.Current.Resources["ChartSubAreaBackgroundBrush"] as Brush; //日历背景色
            chart.IndicatorDialogLabelForeground = Application.Current.Resources["ChartSubAreaBackgroundBrush"] as Brush;//设置弹出框字体背景色
            // This overrides the resource brush assigned to CalendarBackground a few lines up, so
            // the calendar ends up black.
            chart.CalendarBackground = Brushes.Black; //日历背景
            chart.ChartScrollerProperties.Background = Brushes.Black;
            chart.ChartScrollerProperties.TrendBackground = Brushes.Black;
            chart.ChartScrollerProperties.TrendStroke = TrendStroke;
            chart.ChartScrollerProperties.ThumbBackground = ThumbBackground;
            chart.ScaleAlignment = ScaleAlignmentTypeEnum.Right;
            chart.InfoPanelPosition = InfoPanelPositionEnum.TopLeft;

            chart.InfoPanelLabelsBackground = InfoLabelBackgroud;
            chart.InfoPanelValuesBackground = InfoLabelBackgroud;
            chart.InfoPanelLabelsForeground = Brushes.WhiteSmoke;
            chart.InfoPanelValuesForeground = Brushes.WhiteSmoke;

            chart.DownColor = Color.FromRgb(0x29, 0xB8, 0x1E);
            chart.UpColor = Color.FromRgb(0xf5, 0x1d, 0x27);
            chart.LeftChartSpace = 10;
            chart.RightChartSpace = 1;
            //网格线颜色
            chart.GridStroke =  new SolidColorBrush(Color.FromRgb(0x27, 0x2C, 0x32));
            chart.YGridStepType = YGridStepType.EquivalentLines;

            chart.MaxVisibleRecords = 100;//最大缩放天数
            chart.RealTimeXLabels = true;
            chart.OptimizePainting = true;
            chart.CrossHairs = true;
            chart.ShowInfoPanelAndCrossHairs = true;  //十字光标开启
            chart.CrossHairsStroke = new SolidColorBrush(Colors.White);

            chart.UseVolumeUpDownColors = true; //成交量区分颜色                 
            chart.DisableZoomArea = true;//Plus版可以屏蔽复权拉伸功能
            chart.IsChartScrollerVisible = false;        //控制滚动条是否显示
            chart.CrossHairsTextHorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // YAxisWidth is set on StockChartXConstants, not on this chart instance. The value is
            // therefore shared by every chart in the process, not only the one being styled.
            StockChartXConstants.YAxisWidth = 60;    //可以缩进空格的控制参数
            chart.CandleUpHollow = true;   //阳线空心
            // Reads UpColor after it is set above, so the hollow up-candle outline matches the up
            // colour. Moving this line before that assignment would copy the previous value
            // instead.
            chart.CandleUpOutlineColor = chart.UpColor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetStyle(this ChartPanel panel)
        {
            panel.CloseBox = false; //设置冻结按钮不显示
            panel.MaximizeBox = false;
            panel.MinimizeBox = false;
            panel.TitleBarBackground = Brushes.Transparent;
            panel.YAxisScalePrecision = 7;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetBeginDateTime(KLinesType type)
        {
            // Starts from local time, and each case steps back by the Misc span in that constant's
            // unit. For example, 三十分钟 on 31 May goes back 3 months, and AddMonths clamps to 28 or
            // 29 February. 日线 goes back 21 months, and 周线 goes back 9 years.
            DateTime begin = DateTime.Now;
            switch (type)
            {
                case KLinesType.一分钟:
                    begin = begin.AddDays(-Misc.DAY_DIS_ONE_MIN);
                    break;
                case KLinesType.五分钟:
                    begin = begin.AddDays(-Misc.DAY_DIS_FIVE_MIN);
                    break;
                case KLinesType.十五分钟:
                    begin = begin.AddDays(-Misc.DAY_DIS_FIFTEEN_MIN);
                    break;
                case KLinesType.三十分钟:
                    begin = begin.AddMonths(-Misc.MONTH_DIS_THIRTY_MIN);
                    break;
                case KLinesType.六十分钟:
                    begin = begin.AddMonths(-Misc.MONTH_DIS_SIXTY_MIN);
                    break;
                case KLinesType.日线:
                    begin = begin.AddMonths(-Misc.MONTH_DIS_DAY_ONE_DAY);
                    break;
                case KLinesType.周线:
                    begin = begin.AddYears(-Misc.YEAR_DIS_SEVEN_DAY);
                    break;
                case KLinesType.月线:
                    begin = begin.AddYears(-Misc.YEAR_DIS_ONE_MONTH);
                    break;
                case KLinesType.年线:
                    begin = begin.AddYears(-Misc.YEAR_DIS_ONE_YEAR);
                    break;
                // Any period not listed returns the current time unchanged.
                default:
                    break;
            }
            return begin;
        }
        /// <summary>
        /// 信息栏的背景色
        /// </summary>
        static readonly Brush InfoLabelBackgroud = new SolidColorBrush(Color.FromArgb(0x78, 0x40, 0x47, 0x51));
        
        static readonly Brush ColorBoxColor = new SolidColorBrush(Color.FromArgb(0x78,0x3A,0x3E,0x45));
        
        static readonly Brush TrendStroke = new SolidColorBrush(Color.FromRgb(127, 129, 132));
        
        static readonly Brush ThumbBackground = new SolidColorBrush(Color.FromArgb(0x50, 0xAC, 0xA6, 0xA6));
    }
}
