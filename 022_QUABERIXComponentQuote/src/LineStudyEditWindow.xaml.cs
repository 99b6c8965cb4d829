/*
 * Lets a user edit a drawn line study's line style, text style and anchor points through a bound
 * view model, then writes the edits back to the study. The constructor creates a
 * LineStudyEditWindowDataContext, and Initialize copies each property of the study whose Title it
 * recognizes into that model. Initialize also remembers each of those property objects by its
 * title. Clicking OK walks only the remembered titles, turns the model's values back into the form
 * Initialize read them in, and pushes each one through InvokeSetChatElementPropertyValue. Cancel
 * just closes, so the study is left as it was. LinePatternConverter turns a LinePattern into a
 * DoubleCollection, a brush or null for bindings.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Media;
using ModulusFE;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// LineStudyEditWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LineStudyEditWindow : HsWindow
    {
        #region ==================== 私有成员 ====================
        /// <summary>
        /// The study being edited. Its LineStudy supplies the properties, and its Chart converts
        /// between bar indices and timestamps for the anchor points.
        /// </summary>
        private readonly IContextAbleLineStudy _contextAbleLineStudy;
        /// <summary>
        /// Property objects found by Initialize, keyed by their Title. ButtonOK_Click writes back
        /// only the titles present here, so a property with an unrecognized title is never touched.
        /// </summary>
        private readonly Dictionary<string, IChartElementProperty> _chartElementPropertiesByName;
        /// <summary>
        /// Editable copy of the values. Nothing reaches the study until OK is clicked.
        /// </summary>
        private LineStudyEditWindowDataContext _dataContext;
        #endregion

        #region ==================== 构造函数 ====================
        public LineStudyEditWindow(IContextAbleLineStudy contextAbleLineStudy)
            : base()
        {
            // Both fields must be set before Initialize runs below, because Initialize fills this
            // dictionary and reads the study.
            this._chartElementPropertiesByName = new Dictionary<string, IChartElementProperty>();
            this._contextAbleLineStudy = contextAbleLineStudy;

            this.InitializeComponent();

            // Initialize writes into this model, so it has to exist before that call.
            this._dataContext = new LineStudyEditWindowDataContext();
            this.DataContext = this._dataContext;

            this.Initialize();
        }
        #endregion

        #region ==================== 初始化成员 ====================
        /// <summary>
        /// Nothing guards against repeat calls. A second call re-reads every property and appends
        /// the anchor points to LocationPoints again, so each anchor would then appear twice.
        /// </summary>
        public void Initialize()
        {
            this._dataContext.Type = StockChartX_LineStudiesParams.GetLineStudyFriendlyName(this._contextAbleLineStudy.LineStudy.StudyType);

            foreach (var chartElementProperty in this._contextAbleLineStudy.LineStudy.Properties)
            {
                // Titles are matched as exact strings. If a title appears twice, the later one
                // overwrites the dictionary entry and the model values; for 定位点, the points of
                // both are appended.
                switch (chartElementProperty.Title)
                {
                    case "颜色":
                        this._dataContext.EnableLineEdit = true;
                        // Precondition: the value must be a SolidColorBrush, because the result of
                        // the as-cast is dereferenced directly.
                        this._dataContext.StrokeColor = (chartElementProperty.ValuePresenter.Value as SolidColorBrush).Color;
                        this._chartElementPropertiesByName["颜色"] = chartElementProperty;
                        break;
                    case "宽度":
                        this._dataContext.EnableLineEdit = true;
                        int lineWith;
                        // The value's ToString must give an integer. For example, "3" gives 3,
                        // while "2.5" or "abc" fails TryParse and falls back to 2.
                        if (!int.TryParse(chartElementProperty.ValuePresenter.Value.ToString(), out lineWith))
                            lineWith = 2;
                        this._dataContext.LineWidth = lineWith;
                        this._chartElementPropertiesByName["宽度"] = chartElementProperty;
                        break;
                    case "类型":
                        this._dataContext.EnableLineEdit = true;
                        LinePattern linePattern;
                        // Parsing ignores case and matches enum member names, which is the same
                        // form ButtonOK_Click writes back with ToString. An unknown name falls
                        // back to 实线.
                        if (!Enum.TryParse(chartElementProperty.ValuePresenter.Value.ToString(), true, out linePattern))
                            linePattern = LinePattern.实线;
                        this._dataContext.LinePattern = linePattern;
                        this._chartElementPropertiesByName["类型"] = chartElementProperty;
                        break;
                    case "大小":
                        this._dataContext.EnableTextEdit = true;
                        int textSize;
                        // Size text that does not parse falls back to 12; for example, "12.5"
                        // gives 12.
                        if (!int.TryParse(chartElementProperty.ValuePresenter.Value.ToString(), out textSize))
                            textSize = 12;
                        this._dataContext.TextSize = textSize;
                        this._chartElementPropertiesByName["大小"] = chartElementProperty;
                        break;
                    // This title is kept apart from 颜色, so the text color and the line color are
                    // stored and written back independently.
                    case "颜色1":
                        this._dataContext.EnableTextEdit = true;
                        this._dataContext.TextColor = (chartElementProperty.ValuePresenter.Value as SolidColorBrush).Color;
                        this._chartElementPropertiesByName["颜色1"] = chartElementProperty;
                        break;
                    case "文字内容":
                        this._dataContext.EnableTextEdit = true;
                        this._dataContext.Text = chartElementProperty.ValuePresenter.Value.ToString();
                        this._chartElementPropertiesByName["文字内容"] = chartElementProperty;
                        break;
                    case "定位点":
                        // Any value other than a List<Point>, including null, turns off the anchor
                        // editor. The property is then not remembered, so OK will not rewrite it.
                        List<Point> points = chartElementProperty.ValuePresenter.Value as List<Point>;
                        if (points == null)
                        {
                            this._dataContext.EnableLocationPoint = false;
                            break;
                        }

                        // Index is a 1-based ordinal for display, not the bar index.
                        int index = 1;
                        foreach (var point in points)
                        {
                            // The flag is raised only once a point exists. An empty list therefore
                            // leaves the flag as it was, yet the property is still stored below,
                            // and OK then writes back an empty list.
                            if (!this._dataContext.EnableLocationPoint)
                                this._dataContext.EnableLocationPoint = true;
                            // Point.X is used as a bar index and truncated to int, so 12.7 becomes
                            // bar 12. If the chart returns no timestamp for that bar,
                            // GetValueOrDefault yields DateTime.MinValue.
                            DateTime dateTime = this._contextAbleLineStudy.Chart.GetTimestampByIndex((int)point.X).GetValueOrDefault();
                            // Point.Y is kept as a decimal price; for example, 3.5 becomes 3.5m.
                            this._dataContext.LocationPoints.Add(new LineStudyLocationViewModel()
                            {
                                Index = index,
                                DateTime = dateTime,
                                Price = Convert.ToDecimal(point.Y)
                            });
                            index++;
                        }
                        this._chartElementPropertiesByName["定位点"] = chartElementProperty;
                        break;
                }
            }
        }
        #endregion

        #region ==================== 窗体事件 ====================
        /// <summary>
        /// Writes every remembered property back as the same kind of value Initialize read from it:
        /// brushes for the colors, strings for width, pattern, size and text, and a
        /// List&lt;Point&gt; for the anchors. Each case first stores the value in
        /// ValuePresenter.Value and then calls InvokeSetChatElementPropertyValue, in that order.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Looping over Keys while writing is fine here, because only the stored objects change
            // and the dictionary itself is not modified.
            foreach (string propertyName in this._chartElementPropertiesByName.Keys)
            {
                switch (propertyName)
                {
                    case "颜色":
                        // A new SolidColorBrush is built from the edited Color, which matches the
                        // brush type Initialize required when reading.
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = new SolidColorBrush(this._dataContext.StrokeColor);
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "宽度":
                        // The int is written back as text, the same form that Initialize parsed.
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = this._dataContext.LineWidth.ToString();
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "类型":
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = this._dataContext.LinePattern.ToString();
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "大小":
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = this._dataContext.TextSize.ToString();
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "颜色1":
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = new SolidColorBrush(this._dataContext.TextColor);
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "文字内容":
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = this._dataContext.Text;
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                    case "定位点":
                        // The list is rebuilt in the order of LocationPoints, which is the order
                        // Initialize read the anchors in.
                        List<Point> points = new List<Point>();
                        foreach (LineStudyLocationViewModel location in this._dataContext.LocationPoints)
                        {
                            // Each date is mapped back to the nearest bar, so anchors come back
                            // with whole-number X values. The fractional part of an original X,
                            // such as the .7 in 12.7, is not restored.
                            int index = this._contextAbleLineStudy.Chart.GetTimeStampIndexNear(location.DateTime);
                            // The price goes from decimal back to double for Point.Y.
                            Point point = new Point(index, Convert.ToDouble(location.Price));
                            points.Add(point);
                        }
                        this._chartElementPropertiesByName[propertyName].ValuePresenter.Value = points;
                        this._chartElementPropertiesByName[propertyName].InvokeSetChatElementPropertyValue();
                        break;
                }
            }
            // The window closes only after every remembered property has been written.
            this.Close();
        }

        /// <summary>
        /// Edits live only in _dataContext, so closing here leaves the study unchanged.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
    }

    /// <summary>
    /// Bindable state for the edit window. Every property is read and written through
    /// ViewModelBase's GetValue and SetValue, keyed by an expression naming that property.
    /// </summary>
    public class LineStudyEditWindowDataContext : ViewModelBase
    {
        #region ==================== 属性 ====================
        public string Type
        {
            get { return this.GetValue(() => Type); }
            set { this.SetValue(() => Type, value); }
        }

        public string Product
        {
            get { return this.GetValue(() => Product); }
            set { this.SetValue(() => Product, value); }
        }

        public string Indicator
        {
            get { return this.GetValue(() => Indicator); }
            set { this.SetValue(() => Indicator, value); }
        }

        public string Period
        {
            get { return this.GetValue(() => Period); }
            set { this.SetValue(() => Period, value); }
        }

        /// <summary>
        /// This flag and the two below are switched on only by Initialize, when the study has at
        /// least one property from the matching group of titles.
        /// </summary>
        public bool EnableLineEdit
        {
            get { return this.GetValue(() => EnableLineEdit); }
            set { this.SetValue(() => EnableLineEdit, value); }
        }

        public bool EnableTextEdit
        {
            get { return this.GetValue(() => EnableTextEdit); }
            set { this.SetValue(() => EnableTextEdit, value); }
        }

        public bool EnableLocationPoint
        {
            get { return this.GetValue(() => EnableLocationPoint); }
            set { this.SetValue(() => EnableLocationPoint, value); }
        }

        /// <summary>
        /// Anchor rows in the study's order. Initialize fills them, and OK reads them back in the
        /// same order.
        /// </summary>
        public ObservableCollection<LineStudyLocationViewModel> LocationPoints
        {
            get { return this.GetValue(() => LocationPoints); }
            set { this.SetValue(() => LocationPoints, value); }
        }

        public Color StrokeColor
        {
            get { return this.GetValue(() => StrokeColor); }
            set { this.SetValue(() => StrokeColor, value); }
        }

        public Color FillColor
        {
            get { return this.GetValue(() => FillColor); }
            set { this.SetValue(() => FillColor, value); }
        }

        public LinePattern LinePattern
        {
            get { return this.GetValue(() => LinePattern); }
            set { this.SetValue(() => LinePattern, value); }
        }
        /// <summary>
        /// The pattern choices offered. 点线 is handled by LinePatternConverter but is not in this
        /// list.
        /// </summary>
        public List<LinePattern> LinePatternSource
        {
            get { return this.GetValue(() => LinePatternSource); }
            set { this.SetValue(() => LinePatternSource, value); }
        }

        public int LineWidth
        {
            get { return this.GetValue(() => LineWidth); }
            set { this.SetValue(() => LineWidth, value); }
        }
        /// <summary>
        /// Width choices run from 1 to 5. A width read from the study outside that range is still
        /// stored in LineWidth.
        /// </summary>
        public List<int> LineWidthSource
        {
            get { return this.GetValue(() => LineWidthSource); }
            set { this.SetValue(() => LineWidthSource, value); }
        }

        public string Text
        {
            get { return this.GetValue(() => Text); }
            set { this.SetValue(() => Text, value); }
        }

        public int TextSize
        {
            get { return this.GetValue(() => TextSize); }
            set { this.SetValue(() => TextSize, value); }
        }

        public Color TextColor
        {
            get { return this.GetValue(() => TextColor); }
            set { this.SetValue(() => TextColor, value); }
        }
        #endregion

        #region ==================== 构造函数 ====================
        public LineStudyEditWindowDataContext()
            : base()
        {
            // LocationPoints must exist before Initialize adds anchors to it, so it is created
            // here.
            this.LocationPoints = new ObservableCollection<LineStudyLocationViewModel>();
            this.LineWidthSource = new List<int>() { 1, 2, 3, 4, 5 };
            this.LinePatternSource = new List<LinePattern>()
            {
                LinePattern.实线,
                LinePattern.虚线,
                LinePattern.虚实交替线,
                LinePattern.不可见
            };
        }
        #endregion
    }

    /// <summary>
    /// One anchor row: Index is its 1-based position, DateTime is the timestamp of its bar, and
    /// Price is its value.
    /// </summary>
    public class LineStudyLocationViewModel : ViewModelBase
    {
        #region ==================== 属性 ====================
        public int Index
        {
            get { return this.GetValue(() => Index); }
            set { this.SetValue(() => Index, value); }
        }
        public decimal Price
        {
            get { return this.GetValue(() => Price); }
            set { this.SetValue(() => Price, value); }
        }
        public DateTime DateTime
        {
            get { return this.GetValue(() => DateTime); }
            set { this.SetValue(() => DateTime, value); }
        }
        #endregion

        #region ==================== 构造函数 ====================
        public LineStudyLocationViewModel()
            : base()
        {

        }
        #endregion
    }

    /// <summary>
    /// Maps a LinePattern to a value for bindings. It works one way only, because ConvertBack
    /// throws.
    /// </summary>
    public class LinePatternConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is LinePattern)
            {
                switch ((LinePattern)value)
                {
                    case LinePattern.虚线:
                        // The numbers read as alternating dash and gap lengths: {4, 3} is 4 on and
                        // 3 off, and {4, 2, 1, 2} repeats 4 on, 2 off, 1 on, 2 off.
                        return new DoubleCollection(new double[] { 4, 3 });
                    case LinePattern.点线:
                        return new DoubleCollection(new double[] { 1, 2 });
                    case LinePattern.虚实交替线:
                        return new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    case LinePattern.不可见:
                        // Unlike the other cases, this returns a brush instead of a
                        // DoubleCollection.
                        return Brushes.Transparent;
                    case LinePattern.实线:
                    default:
                        // 实线 and any member not listed above return null.
                        return null;
                }
            }
            // Input that is not a LinePattern, such as null, yields a collection holding a single
            // zero rather than null.
            return new DoubleCollection(new double[] { 0 });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
