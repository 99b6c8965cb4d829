// Stands in for the ModulusFE StockChartX charting library: info panel items, markers and event arguments.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ModulusFE.LineStudies;

namespace ModulusFE
{
    /// <summary>One caption/value pair of the info panel.</summary>
    public partial class InfoPanelItem
    {
        public string Caption { get; set; }
        public string Value { get; set; }
        public string ValueEx { get; set; }
        public Brush ForeColor { get; set; }
    }
    public partial class SeriesInfoPanelItem : InfoPanelItem { public Series Series { get; set; } }
    public partial class CalendarInfoPanelItem : InfoPanelItem { public DateTime DateTime { get; set; } }
    public partial class UserInfoPanelItem : InfoPanelItem { }
    public partial class DateTimeUserInfoPanelItem : UserInfoPanelItem { }
    public partial class ChartModeInfoPanelItem : InfoPanelItem { }
    public partial class ChartInfoPanelItem : InfoPanelItem { }

    /// <summary>A mark on the calendar (e.g. a holiday) drawn by the chart.</summary>
    public partial class MarkerDisplayEntry
    {
        public MarkerDisplayEntry(DateTime dateStart, int panelIndex, string text = null, Brush fill = null) { DateStart = dateStart; PanelIndex = panelIndex; Text = text; Fill = fill; }
        public DateTime DateStart { get; set; }
        public int PanelIndex { get; set; }
        public string Text { get; set; }
        public Brush Fill { get; set; }
        public MarkerType Type { get; set; }
        public MarkerStage Stage { get; set; }
        public string Content { get; set; }
        /// <summary>Height of the mark as a fraction of the panel, from the bottom.</summary>
        public decimal ValuePosition { get; set; }
        public Brush Background { get; set; }
        public Brush BorderColor { get; set; }
        public Brush FontColor { get; set; }
    }
    public partial class MarkerDisplay : List<MarkerDisplayEntry> { }

    public partial class RequireMoreDataEventArgs : EventArgs
    {
        public RequireMoreDataEventArgs(DateTime dateTime, DataDirection direction) { DateTime = dateTime; Direction = direction; }
        public DateTime DateTime { get; }
        public DataDirection Direction { get; }
    }

    public partial class LineStudyEditingEventArgs : EventArgs
    {
        public LineStudyEditingEventArgs(IContextAbleLineStudy lineStudy) { ContextAbleLineStudy = lineStudy; }
        public IContextAbleLineStudy ContextAbleLineStudy { get; }
        public bool Handled { get; set; }
    }

    public partial class StockChartX
    {
        public partial class LineStudyCreatedEventArgs : EventArgs
        {
            public LineStudyCreatedEventArgs(LineStudy lineStudy) { LineStudy = lineStudy; }
            public LineStudy LineStudy { get; }
        }
        public partial class DragDropLineStudyEventArgs : EventArgs
        {
            public DragDropLineStudyEventArgs(LineStudy lineStudy) { LineStudy = lineStudy; }
            public LineStudy LineStudy { get; }
        }
        public partial class InfoPanelUpdatedEventArgs : EventArgs
        {
            public List<InfoPanelItem> Items { get; } = new List<InfoPanelItem>();
        }
        public partial class ShowInfoPanelAndCrossHairsEventArgs : EventArgs
        {
            public ShowInfoPanelAndCrossHairsEventArgs(bool show) { Show = show; }
            public bool Show { get; }
        }
        public partial class CrossHairLocationChangedEventArgs : EventArgs
        {
            public CrossHairLocationChangedEventArgs(Point position, int index, CrossHairsMoveType source) { Position = position; Index = index; Source = source; }
            public Point Position { get; }
            public int Index { get; }
            public CrossHairsMoveType Source { get; }
        }
        public partial class CrossHairVisibilityChangedEventArgs : EventArgs
        {
            public CrossHairVisibilityChangedEventArgs(Visibility visibility) { Visibility = visibility; }
            public Visibility Visibility { get; }
        }
        public partial class FirstVisibleRecordChangedEventArgs : EventArgs
        {
            public FirstVisibleRecordChangedEventArgs(int firstVisibleRecord) { FirstVisibleRecord = firstVisibleRecord; }
            public int FirstVisibleRecord { get; }
        }
        public partial class CalendarMovedEventArgs : EventArgs { }
        public partial class CalendarMovingEventArgs : EventArgs { }
        public partial class PriceDot { }
    }
}
