/*
 * Keeps one shared formula engine for all charts and a cached copy of its index definitions, and
 * builds default indicator parameter lists with rotating theme colours. It also applies theme
 * resources and chart-type-specific settings to a StockChartX and opens a modal editor for line
 * studies. InitQFormulaEngine(true) must run first: it creates the engine, loads function and
 * index definitions from files, subscribes the save handlers and hands the engine to the chart's
 * indicator library. After that, every change or deletion the engine reports rewrites
 * IndexCondition.xml from the engine's current definitions. GetFormulaIndexRoot,
 * GetIndicatorParams and both handlers dereference QFormulaEngine, so they need that first call.
 */
using QUABERIX.Engine.QFormula;
using QUABERIX.Tool.QFormulaTool;
using ModulusFE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Reflection;
using System.Windows.Threading;
using System.Timers;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;

namespace QUABERIX.Component.Quote
{
    public static partial class StockChartHelper
    {
        static string defaultformulafile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Quote\Conditions.xml");
        static string SecglobalformulafileFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Quote\SecGlobal");
        static string globaldefaultConditionpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Quote\SecGlobal\IndexCondition.xml");
        static string uicodedefaultpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\Quote\UICode\IndexCodeConfig.xml");

        /// <summary>
        /// Stays null until the first InitQFormulaEngine(true). After that it is never replaced, so
        /// every chart and the formula tool share this one instance.
        /// </summary>
        public static QFormulaEngine QFormulaEngine;

        /// <summary>
        /// Set in the same step that subscribes the two save handlers, so those handlers never run
        /// while it is still null.
        /// </summary>
        static string defaultIndex;
        /// <summary>
        /// Holds the open formula tool window, if any. It is reset to null when that window closes,
        /// so at most one tool window exists at a time.
        /// </summary>
        static FormulaTool formulatool;
        static IndexItem defaultIndexItem;
        /// <summary>
        /// Snapshot of the engine's index definitions. It is null until GetFormulaIndexRoot runs,
        /// and InitDefaultIndicatorParams treats null as "no defaults".
        /// </summary>
        public static FormulaIndexRoot FormulaIndexRoot;

        public static void ShowFormulaTool(Window owner)
        {
            // Does nothing if a tool window is already open or the engine has not been created. An
            // already open window is not brought to the front.
            if (formulatool == null && QFormulaEngine != null)
            {
                formulatool = new FormulaTool(QFormulaEngine);
                formulatool.Owner = owner;
                // Clearing the field on close is what lets a later call open a fresh window.
                formulatool.Closed += delegate(object sender, EventArgs e) { formulatool = null; };
                formulatool.Show();
            }
        }

        /// <summary>
        /// false only detaches the engine from the indicator library; QFormulaEngine and its event
        /// subscriptions stay. true reuses an existing engine, so files are loaded and handlers
        /// subscribed only once however often this is called.
        /// </summary>
        internal static void InitQFormulaEngine(bool isinit)
        {
            if (!isinit)
            {
                ModulusFE.Indicators.QFormula.SetFormulaEngine(null);
            }
            else
            {
                if (QFormulaEngine == null)
                {
                    QFormulaEngine = new QFormulaEngine();
                    // FormulaTool.xaml is the formula tool's window, not a resource dictionary.
                    //Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"QFormulaTool\FormulaTool.xaml", UriKind.Relative) });
                    // Definition files are read from the Formula folder beside the StockChartX
                    // assembly, not from the application Config folder. Saves go back to that same
                    // IndexCondition.xml through defaultIndex.
                    string rootdir = Path.Combine(Path.GetDirectoryName(
                            Assembly.GetAssembly(typeof(ModulusFE.StockChartX)).Location), "Formula");
                    defaultIndex = Path.Combine(rootdir, "IndexCondition.xml");
                    // Functions are loaded before index definitions, and both loads happen only
                    // when the engine is first created.
                    QFormulaEngine.InitFormulaFunctionFromFile(Path.Combine(rootdir, "QFunctions.xml"));
                    QFormulaEngine.InitFormulaIndexFromFile(defaultIndex);
                    // Subscribed inside the null check, so each handler is attached exactly once.
                    QFormulaEngine.FormulaChanged += new EventHandler(QFormulaEngine_FormulaChanged);
                    QFormulaEngine.DeleteFormula += new EventHandler(QFormulaEngine_DeleteFormula);
                }
                // Runs on every true call, so a false call can be undone by calling true again
                // without reloading any files.
                ModulusFE.Indicators.QFormula.SetFormulaEngine(QFormulaEngine);
            }

            // This runs on both branches and reads QFormulaEngine, so it is skipped while no true
            // call has created the engine yet.
            if (QFormulaEngine != null)
                GetFormulaIndexRoot();
        }

        /// <summary>
        /// 删除指标，保存文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void QFormulaEngine_DeleteFormula(object sender, EventArgs e)
        {
            // Overwrites the whole file as UTF-8 with the engine's full current definitions.
            // FormulaIndexRoot is not updated here and keeps its earlier snapshot until
            // GetFormulaIndexRoot or FormulaChanged runs.
            File.WriteAllText(defaultIndex,
                XmlSerializerHelper.Serialize(QFormulaEngine.GetFormulaIndexRoot()), Encoding.UTF8);
        }

        /// <summary>
        /// 获取公式指标信息
        /// </summary>
        public static void GetFormulaIndexRoot()
        {
            // Throws a NullReferenceException if called before the engine exists.
            FormulaIndexRoot = QFormulaEngine.GetFormulaIndexRoot();
        }
        /// <summary>
        /// Returns null both when the cache is empty and when no item has this exact
        /// (case-sensitive) name. Otherwise the first matching item's content is turned into one
        /// parameter per kept line.
        /// </summary>
        public static List<IndicatorParam> InitDefaultIndicatorParams(string name)
        {
            if (FormulaIndexRoot == null)
                return null;
            var item = FormulaIndexRoot.Index.Items.Find(s => name == s.Name);
            if (item == null)
                return null;
            return SplitDefaultIndicatorParams(item.Content);
        }

        static List<IndicatorParam> SplitDefaultIndicatorParams(string content)
        {
            // Splits only on CRLF, so content using bare LF stays one line. Example:
            // "MA5:MA(C,5)\r\nMA10:MA(C,10)" gives parameters MA5 and MA10. A trailing CRLF adds
            // an empty last entry, which becomes a parameter with an empty name.
            string[] lines = Regex.Split(content, @"\r\n");
            int colorIndex = 0;
            List<IndicatorParam> ips = new List<IndicatorParam>();
            foreach (string p in lines)
            {
                // A '#' anywhere in the line skips it, not just at the start. Skipped lines do not
                // advance colorIndex, so colours follow the kept lines only.
                if (p.Contains("#")) continue;
                IndicatorParam ip = new IndicatorParam()
                {
                    Name = p.Split(':')[0],
                    Size = 1,
                    Color = GetDefaultColor(colorIndex).ToString(),
                    ChartType = "Line"
                };
                ips.Add(ip);
                // Counts kept lines. GetDefaultColor wraps this count after ten.
                colorIndex += 1;
            }
            return ips;
        }

        /// <summary>
        /// Reads the ten theme brushes fresh on every call; a missing resource yields a null entry.
        /// index must be non-negative, because negative values are not wrapped and fall outside the
        /// array.
        /// </summary>
        public static SolidColorBrush GetDefaultColor(int index)
        {
            SolidColorBrush[] brushes = new SolidColorBrush[] {
                Application.Current.TryFindResource("DefaultIndicatorColor1") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor2") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor3") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor4") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor5") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor6") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor7") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor8") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor9") as SolidColorBrush,
                Application.Current.TryFindResource("DefaultIndicatorColor10") as SolidColorBrush,
                                };
            // Wraps with modulo ten, e.g. index 12 becomes 2 and returns DefaultIndicatorColor3.
            if (index > 9) index %= 10;
            return brushes[index];
        }

        /// <summary>
        /// 公式指标发生修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void QFormulaEngine_FormulaChanged(object sender, EventArgs e)
        {
            // Saves first, then refreshes the cache, so FormulaIndexRoot matches what was just
            // written.
            File.WriteAllText(defaultIndex,
                XmlSerializerHelper.Serialize(QFormulaEngine.GetFormulaIndexRoot()), Encoding.UTF8);
            FormulaIndexRoot = QFormulaEngine.GetFormulaIndexRoot();
        }
        public static List<IndicatorParam> GetIndicatorParams(string name)
        {
            // Returns null when no item has this name. The null-conditional does not cover an
            // engine that was never created.
            return QFormulaEngine.GetIndicatorItemByName(name)?.Params;
        }
        /// <summary>
        /// obj picks the chart-type branch by casting it. If obj is null or of another type, the
        /// generic settings still apply, ScaleAlignment is left unchanged and both grids are turned
        /// on. Resources are read on each call, so calling this again picks up the current theme.
        /// </summary>
        public static void SetStyle(this StockChartX chart, object obj = null)
        {
            QuaberixQuoteTrendChart trendchart = obj as QuaberixQuoteTrendChart;
            QuaberixQuoteKLineChart klinechart = obj as QuaberixQuoteKLineChart;
            QuaberixQuoteTickChart tickchart = obj as QuaberixQuoteTickChart;
            QuaberixQuoteHistoryTrendReplay trendreplay = obj as QuaberixQuoteHistoryTrendReplay;


            // FontSize12 must exist and its text must parse as a double, or this throws.
            chart.FontSize = double.Parse(Application.Current.TryFindResource("FontSize12").ToString());
            chart.EnableMouseWheel = false;            //是否允许鼠标缩放
            chart.ShowDefaultGridLine = false;
            chart.FontForeground = GetResource("QUABERIXQuoteChartAxisTextBrush");
            Brush textbrush = GetResource("QUABERIXQuoteChartXAxisTextBrush");
            // The X axis text falls back to the general axis brush when its own resource is
            // missing.
            if (textbrush == null) textbrush = chart.FontForeground;
            chart.XAxisFontForeground = textbrush;
            chart.GapForeground = chart.FontForeground;
            chart.CrossHairsTextHorizontalAlignment = HorizontalAlignment.Right;
            
            // Only the first matching branch applies. Trend and K-line charts read their attached
            // properties, which override the right-aligned crosshair text set above. Replay and
            // tick charts always put the scale on the right.
            if (trendchart != null)
            {
                chart.ScaleAlignment = StockChartProperties.GetShowRightYAxis(trendchart) ? ScaleAlignmentTypeEnum.Right : ScaleAlignmentTypeEnum.Left;    //Y轴显示数据
                chart.CrossHairsTextHorizontalAlignment = StockChartProperties.GetCrossHairsTextHorizontalAlignmant(trendchart);
            }
            else if (klinechart != null)
            {
                // With the right axis enabled, a K-line chart shows both axes; a trend chart shows
                // only the right one.
                chart.ScaleAlignment = StockChartProperties.GetShowRightYAxis(klinechart) ? ScaleAlignmentTypeEnum.LeftRight : ScaleAlignmentTypeEnum.Left;    //Y轴显示数据
                chart.CrossHairsTextHorizontalAlignment = StockChartProperties.GetCrossHairsTextHorizontalAlignmant(klinechart);
            }
            else if (trendreplay != null)
            {
                chart.ScaleAlignment = ScaleAlignmentTypeEnum.Right;
            }
            else if (tickchart != null)
            {
                chart.ScaleAlignment = ScaleAlignmentTypeEnum.Right;
            }
            chart.InfoPanelLabelsBackground = GetResource("QUABERIXQuoteChartInfoPanelLabelsBackground");
            chart.InfoPanelValuesBackground = GetResource("QUABERIXQuoteChartInfoPanelLabelsBackground");
            chart.InfoPanelLabelsForeground = GetResource("QUABERIXQuoteChartInfoPanelLabelsForeground");
            chart.InfoPanelValuesForeground = GetResource("QUABERIXQuoteChartInfoPanelLabelsForeground");
            chart.CandlesInfoTextBlockForeground = GetResource("QUABERIXQuoteChartAxisTextBrush");
            var datetimebrush = GetResource("QUABERIXQuoteChartCandlesInfoDataTimeTitleForeground");
            // Yellow is used when the theme does not define the date-time title brush.
            if (datetimebrush == null) datetimebrush = new SolidColorBrush(Colors.Yellow);
            chart.CandlesInfoPanelDataTimeTitleForeground = datetimebrush;
            var canclesInfoBackground = GetResource("QUABERIXQuoteChartCandlesInfoBackground");
            if (canclesInfoBackground != null) chart.CandlesInfoBackground = canclesInfoBackground;
            chart.ChartScrollerProperties.TrendStroke = GetResource("QUABERIXQuoteChartScrollBarViewStroke");
            chart.ChartScrollerProperties.ThumbBackground = GetResource("QUABERIXQuoteChartScrollBarViewBackground");     //设置拖动条背景色
            chart.ChartScrollerProperties.HandleBackground = GetResource("QUABERIXQuoteChartScrollBarViewHandleBackground");
            // Both colours are read as resource text and parsed by ColorConverter. The resource
            // can therefore be a Color, whose text form parses back, or a colour string.
            Color upcolor = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("QUABERIXQuoteChartUpColor")?.ToString());
            Color downcolor = (Color)ColorConverter.ConvertFromString(Application.Current.TryFindResource("QUABERIXQuoteChartDownColor")?.ToString());
            //设置K线图颜色
            chart.ChartDownColor = downcolor;
            chart.ChartUpColor = upcolor;
            // The same up and down colours are used for the chart-level settings and the candle
            // settings.
            chart.DownColor = downcolor;
            chart.UpColor = upcolor;
            //设置K线图中左上角信息显示颜色
            var borderBrush = GetResource("QUABERIXQuoteChartCandlesInfoBorderBrush");
            if (borderBrush != null)
            {
                chart.InfoPanelBorderBrush = borderBrush;
                chart.CandlesInfoBorderBrush = borderBrush;
            }

            // If the resource exists it must be a boxed Thickness, or the cast below throws;
            // otherwise a uniform border of 1 is used.
            var thickness = Application.Current.TryFindResource("QUABERIXQuoteInfoPanelBorderThickness");
            if (thickness != null)
            {
                var compare = (Thickness)thickness;
                chart.InfoPanelBorderThickness = (Thickness)thickness;
            }
            else
            {
                chart.InfoPanelBorderThickness = new Thickness(1);
            }
            chart.LeftChartSpace = 1;
            chart.RightChartSpace = 0;
            // Other chart types always get both grids.
            if (trendchart != null)
                chart.XGrid = StockChartProperties.GetShowXGrid(trendchart);
            else if(klinechart != null)
                chart.XGrid = StockChartProperties.GetShowXGrid(klinechart);
            else
                chart.XGrid = true;

            if (trendchart != null)
                chart.YGrid = StockChartProperties.GetShowYGrid(trendchart);
            else if (klinechart != null)
                chart.YGrid = StockChartProperties.GetShowYGrid(klinechart);
            else
                chart.YGrid = true;

            // Yields null if the resource is missing or is not a SolidColorBrush.
            chart.GridStroke = Application.Current.TryFindResource("QUABERIXQuoteChartScrollBarViewStroke") as SolidColorBrush;
            chart.YGridStepType = YGridStepType.ScaleAlignmentAllTitles;
            // Shows at most 100 records at once.
            chart.MaxVisibleRecords = 100;//设置界面显示记录数
            chart.RealTimeXLabels = true;
            chart.OptimizePainting = true;

            chart.Background = GetResource("QUABERIXQuoteChartBackground");                      //背景色 QUABERIXQuoteChartBackground
            chart.CrossHairsTextForeground = GetResource("QUABERIXQuoteChartCrossHairsTextForeground");                      //极轴信息的字体颜色
            chart.VerticalCrossHairsTextForeground = GetResource("QUABERIXQuoteChartVerticalCrossHairsTextForeground");                      //极轴信息的字体颜色
            chart.HorizontalCrossHairsTextForeground = GetResource("QUABERIXQuoteChartHorizontalCrossHairsTextForeground");                      //极轴信息的字体颜色

            chart.CrossHairsTextBackground = GetResource("QUABERIXQuoteChartCrossHairsTextBackground");                //极轴信息的背景颜色
            chart.VerticalCrossHairsTextBackground = GetResource("QUABERIXQuoteChartVerticalCrossHairsTextBackground");                //极轴信息的背景颜色
            chart.HorizontalCrossHairsTextBackground = GetResource("QUABERIXQuoteChartHorizontalCrossHairsTextBackground");                //极轴信息的背景颜色

            chart.CrossHairsTextBorderBrush = GetResource("QUABERIXQuoteChartCrossHairsTextBorderBrush");                    //极轴信息的边框颜色
            chart.VerticalCrossHairsTextBorderBrush = GetResource("QUABERIXQuoteChartVerticalCrossHairsTextBorderBrush");                    //极轴信息的边框颜色
            chart.HorizontalCrossHairsTextBorderBrush = GetResource("QUABERIXQuoteChartHorizontalCrossHairsTextBorderBrush");                    //极轴信息的边框颜色

            chart.CrossHairsStroke = GetResource("QUABERIXQuoteChartCrossHairsStroke");                           //极轴线的颜色

            chart.UseVolumeUpDownColors = true; //让成交量SERIES，也启用和K线一样的UPTOC和UPOPEN颜色值

            chart.DisableZoomArea = true; //是否可用划选区域放大

            // Removing before adding works because the handler is the same static method each
            // time, so repeated SetStyle calls leave a single subscription.
            chart.LineStudyEditing -= LineStudyEditing; //清空叠加线编辑 后 才能订阅 .谨防重复订阅
            chart.LineStudyEditing += LineStudyEditing;//画线编辑
        }

        static void LineStudyEditing(object sender, LineStudyEditingEventArgs e)
        {
            // Opens a modal editor owned by the window that contains the chart. e.Handled is set
            // only after the dialog closes.
            Window editWindow = new LineStudyEditWindow(e.ContextAbleLineStudy);
            
            editWindow.Owner = Window.GetWindow(e.ContextAbleLineStudy.Chart);
            editWindow.ShowDialog();
            e.Handled = true;
        }
    }
}
