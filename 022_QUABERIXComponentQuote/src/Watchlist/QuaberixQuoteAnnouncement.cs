using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 公告资讯列表: the host's announcements (QuoteAnnouncementHandler) of one type for the stock
    /// in StockCodeKey; picking one opens it in the shared announcement window.
    /// </summary>
    [TemplatePart(Name = "listBox", Type = typeof(ListBox))]
    public class QuaberixQuoteAnnouncement : ComponentBase
    {
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(nameof(StockCodeKey), typeof(QuoteCode), typeof(QuaberixQuoteAnnouncement),
            new PropertyMetadata(null, (d, e) => ((QuaberixQuoteAnnouncement)d).RequestData()));
        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register(nameof(Type), typeof(InformationType), typeof(QuaberixQuoteAnnouncement), new PropertyMetadata(InformationType.Announcement));
        public static readonly DependencyProperty DayCountProperty = DependencyProperty.Register(nameof(DayCount), typeof(int), typeof(QuaberixQuoteAnnouncement), new PropertyMetadata(30));
        public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register(nameof(ShowTitle), typeof(Visibility), typeof(QuaberixQuoteAnnouncement), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// One reader window for every list, as for the public sentiment lists.
        /// </summary>
        private static AnnouncementWnd childwnd;

        private readonly ObservableCollection<AnnouncementModel> announcements = new ObservableCollection<AnnouncementModel>();
        private ListBox listBox;

        static QuaberixQuoteAnnouncement()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteAnnouncement), new FrameworkPropertyMetadata(typeof(QuaberixQuoteAnnouncement)));
        }

        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        [Description("资讯类型")]
        public InformationType Type
        {
            get { return (InformationType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        [Description("查询天数")]
        public int DayCount
        {
            get { return (int)GetValue(DayCountProperty); }
            set { SetValue(DayCountProperty, value); }
        }

        [Description("是否显示标题")]
        public Visibility ShowTitle
        {
            get { return (Visibility)GetValue(ShowTitleProperty); }
            set { SetValue(ShowTitleProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (listBox != null)
            {
                listBox.SelectionChanged -= OnSelectionChanged;
            }
            listBox = GetTemplateChild("listBox") as ListBox;
            if (listBox != null)
            {
                listBox.ItemsSource = announcements;
                listBox.SelectionChanged += OnSelectionChanged;
            }
        }

        private async void RequestData()
        {
            QuoteCode code = StockCodeKey;
            var query = QuoteAnnouncementHandler.OnQueryQuoteAnnouncementHandler;
            if (code == null || string.IsNullOrEmpty(code.ProdCode) || query == null)
            {
                announcements.Clear();
                return;
            }
            int count = DayCount;
            InformationType type = Type;
            List<AnnouncementModel> result = null;
            try
            {
                result = await Task.Run(() => query(code.ProdCode, code.MarketCode, DateTime.Now, count, type));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteAnnouncement");
            }
            // An answer for a stock no longer shown is dropped.
            if (!ReferenceEquals(code, StockCodeKey))
            {
                return;
            }
            announcements.Clear();
            if (result != null)
            {
                foreach (AnnouncementModel item in result)
                {
                    if (string.IsNullOrEmpty(item.Name))
                    {
                        item.Name = item.Time.ToShortDateString() + " " + item.Title;
                    }
                    announcements.Add(item);
                }
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = listBox.SelectedItem as AnnouncementModel;
            if (item == null || string.IsNullOrEmpty(item.URL))
            {
                return;
            }
            if (childwnd == null)
            {
                childwnd = new AnnouncementWnd(item.URL) { Owner = Window.GetWindow(this) };
                childwnd.Closed += (s, a) => childwnd = null;
                childwnd.Show();
            }
            else
            {
                childwnd.OpenPage(item.URL);
                childwnd.Show();
            }
        }
    }
}
