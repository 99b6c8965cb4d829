// Stands in for the ModulusFE StockChartX charting library: drawing objects (line studies) and their editable properties.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ModulusFE.LineStudies;

namespace ModulusFE
{
    /// <summary>A line study as a context menu sees it: the study and the chart that holds it.</summary>
    public partial interface IContextAbleLineStudy
    {
        StockChartX Chart { get; }
        LineStudy LineStudy { get; }
    }

    /// <summary>The value an editor shows for one property.</summary>
    public partial class ValuePresenter
    {
        public object Value { get; set; }
    }

    /// <summary>One editable property of a chart element, titled as the editor shows it.</summary>
    public partial interface IChartElementProperty
    {
        string Title { get; }
        ValuePresenter ValuePresenter { get; }
        /// <summary>Writes ValuePresenter.Value back into the element.</summary>
        void InvokeSetChatElementPropertyValue();
    }

    internal sealed class ChartElementProperty : IChartElementProperty
    {
        private readonly Action<object> _set;
        public ChartElementProperty(string title, object value, Action<object> set) { Title = title; ValuePresenter = new ValuePresenter { Value = value }; _set = set; }
        public string Title { get; }
        public ValuePresenter ValuePresenter { get; }
        public void InvokeSetChatElementPropertyValue() => _set(ValuePresenter.Value);
    }

    /// <summary>A saved drawing: what SetPaintStudies recreates and LineInfoUpdated reports.</summary>
    public partial class LineEntry
    {
        public string Key { get; set; }
        public StudyType StudyType { get; set; }
        public int PanelIndex { get; set; }
        public double X1Value { get; set; }
        public double X2Value { get; set; }
        public double Y1Value { get; set; }
        public double Y2Value { get; set; }
        public bool Selectable { get; set; } = true;
        public Brush StrokeColor { get; set; }
        public double StrokeThickness { get; set; } = 1;
        public LinePattern StrokeType { get; set; }
        public double Opacity { get; set; } = 1;
        public Brush Fill { get; set; }
        public object[] ExtraArgs { get; set; }
    }

    public static partial class StockChartX_LineStudiesParams
    {
        /// <summary>The study type's name split into words, e.g. "Horizontal Line".</summary>
        public static string GetLineStudyFriendlyName(StudyType studyType) => Regex.Replace(studyType.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
    }
}

namespace ModulusFE.LineStudies
{
    /// <summary>A drawing object anchored by two (record index, value) points on a panel.</summary>
    public partial class LineStudy : IContextAbleLineStudy
    {
        public string Key { get; internal set; }
        public StudyType StudyType { get; internal set; }
        public StockChartX Chart { get; internal set; }
        LineStudy IContextAbleLineStudy.LineStudy => this;
        public ChartPanel Panel { get; internal set; }
        public double X1Value { get; set; }
        public double Y1Value { get; set; }
        public double X2Value { get; set; }
        public double Y2Value { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
        public LinePattern StrokeType { get; set; }
        public string Text { get; set; }
        public double FontSize { get; set; } = 12;
        public Brush Foreground { get; set; }
        public bool Selectable { get; set; } = true;
        public bool IsContextMenuDisabled { get; set; }
        public Point Offset { get; set; }
        public string Tooltip { get; set; }
        public Visibility LineVisibility { get; private set; } = Visibility.Visible;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;

        public void SetXYValues(double x1, double y1, double x2, double y2) { X1Value = x1; Y1Value = y1; X2Value = x2; Y2Value = y2; }
        public void ShowInternal(bool show) => LineVisibility = show ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>The properties an editor may change; writing one back updates this study.</summary>
        public IEnumerable<IChartElementProperty> Properties => new IChartElementProperty[]
        {
            new ChartElementProperty("颜色", Stroke, v => Stroke = v as Brush),
            new ChartElementProperty("宽度", StrokeThickness, v => StrokeThickness = Convert.ToDouble(v)),
            new ChartElementProperty("类型", StrokeType, v => StrokeType = (LinePattern)Enum.Parse(typeof(LinePattern), v.ToString(), true)),
            new ChartElementProperty("文字内容", Text ?? "", v => Text = v?.ToString()),
            new ChartElementProperty("大小", FontSize, v => FontSize = Convert.ToDouble(v)),
            new ChartElementProperty("颜色1", Foreground, v => Foreground = v as Brush),
            new ChartElementProperty("定位点", new List<Point> { new Point(X1Value, Y1Value), new Point(X2Value, Y2Value) }, v =>
            {
                var p = (List<Point>)v;
                if (p.Count > 0) { X1Value = p[0].X; Y1Value = p[0].Y; }
                if (p.Count > 1) { X2Value = p[1].X; Y2Value = p[1].Y; }
            }),
        };

        internal LineEntry ToEntry() => new LineEntry
        {
            Key = Key, StudyType = StudyType, PanelIndex = Panel?.Index ?? 0, X1Value = X1Value, Y1Value = Y1Value, X2Value = X2Value, Y2Value = Y2Value,
            Selectable = Selectable, StrokeColor = Stroke, StrokeThickness = StrokeThickness, StrokeType = StrokeType,
        };
    }

    public partial class HorizontalLine : LineStudy { }
    public partial class StaticText : LineStudy { }
    /// <summary>An ex-rights mark; Date is the record's date as yyyyMMdd.</summary>
    public partial class PayoutText : StaticText
    {
        public int Date { get; internal set; }
    }
    public partial class ImageObject : LineStudy
    {
        public SymbolType SymbolType { get; internal set; }
        public Size Size { get; internal set; }
    }
}
