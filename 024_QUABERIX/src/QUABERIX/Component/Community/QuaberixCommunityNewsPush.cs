/*
 * A templated WPF control that scrolls news entries through an HsMarquee part. News arrives two
 * ways. On Loaded it fetches history notices in the background and raises HistoryNewsLoaded on the
 * UI thread. Each OnNoticePublished push from the quote adapter is parsed in the background and
 * raised as NewsPublished. Neither path writes to the scrolled list; that list changes only
 * through SetList, AddNewsList or RefreshFromOpenApi. StartAnimation rebuilds the marquee content
 * from the list and runs again at every AnimationEnd. Clicks on an entry bubble up as
 * MouseLeftClick and are re-raised as NewsFocus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QUABERIX.Component.Community.Common;

namespace QUABERIX.Component.Community
{
    using System.Threading.Tasks;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;

    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Models;
    using QUABERIX.Core;

    [System.Windows.TemplatePart(Name = "NewsMarquee", Type = typeof(HsMarquee))]
    public class QuaberixCommunityNewsPush : ComponentBase
    {
        /// <summary>
        /// Set from the NewsMarquee template part in OnApplyTemplate. StartAnimation dereferences
        /// it once the list is non-empty, so it needs the template to have been applied first.
        /// </summary>
        private HsMarquee roll;

        /// <summary>
        /// Entries shown in the marquee. SetList replaces the reference and AddNewsList appends to
        /// it, both inside lock(this).
        /// </summary>
        private List<News> myList;

        public static RoutedEvent MouseLeftClickEvent;

        public static RoutedEvent NewsFocusEvent;

        public static RoutedEvent NewsPublishedEvent;

        public static RoutedEvent HistoryNewsLoadedEvent;

        public SortDirection Direction;

        /// <summary>
        /// The subscriptions are made at construction, before the template or Loaded. A push can
        /// therefore arrive before roll exists; HandleNoticePublished never touches roll.
        /// </summary>
        public QuaberixCommunityNewsPush()
        {
            this.myList = new List<News>();
            this.Direction = SortDirection.Left;
            UcfContext.EventAggregator.Subscribe(this);
            //平台消息事件
            QuaberixContext.QuoteAdapter.OnNoticePublished += this.HandleNoticePublished;
            this.Loaded += this.OnLoaded;

        }
        /// <summary>
        /// Returns at once on a null notice or a null or empty NewsInfos. Otherwise each item's
        /// NewsContent is fetched as an HTTP static file and parsed off the UI thread, and items
        /// with no data are skipped. An exception ends the loop but keeps what was already parsed.
        /// For example, with 3 items where the second throws, the list holds 1 News.
        /// </summary>
        private void HandleNoticePublished(object sender, NoticeInfo noticeInfo)
        {
            if (noticeInfo == null || noticeInfo.NewsInfos == null || noticeInfo.NewsInfos.Count == 0)
            {
                return;
            }

            Task.Factory.StartNew(() =>
            {
                var list = new List<News>();
                try
                {
                    //静态库中获取资讯内容
                    foreach (var newsInfo in noticeInfo.NewsInfos)
                    {
                        var news = QuaberixContext.QuoteAdapter.GetStaticFile(FileType.HttpSource, newsInfo.NewsContent);
                        if (news == null || string.IsNullOrEmpty(news.OriginalData))
                        {
                            continue;
                        }
                        var message = this.ParseNews(news.OriginalData);
                        list.Add(message);
                    }
                }
                catch (Exception)
                {
                }
                // No event is raised when nothing was parsed.
                if (list.Count == 0)
                {
                    return;
                }
                // RaiseEvent must run on the element's dispatcher thread, so the event is queued
                // there at ApplicationIdle priority.
                this.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                            {
                                var args = new QuaberixCommunityNewsRefreshedEventArgs(list, NewsPublishedEvent);
                                this.OnQuaberixNewsPublished(args);
                            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            });
        }



        /// <summary>
        /// Registers four bubbling routed events and three int dependency properties. Their
        /// defaults are ListCount 10, RollInterval 5 and RefreshInterval 10. The default style key
        /// points at this type, so the theme style supplies the template with NewsMarquee. The
        /// readonly property fields below get their null initializers first, then these
        /// assignments.
        /// </summary>
        static QuaberixCommunityNewsPush()
        {
            Component.Community.QuaberixCommunityNewsPush.MouseLeftClickEvent = EventManager.RegisterRoutedEvent(
                "MouseLeftClick",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(QuaberixCommunityNewsPush));
            NewsFocusEvent = EventManager.RegisterRoutedEvent(
                "NewsFocus",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(QuaberixCommunityNewsPush));
            NewsPublishedEvent = EventManager.RegisterRoutedEvent(
                "NewsPublished",
                RoutingStrategy.Bubble,
                typeof(QuaberixCommunityNewsRefreshedEventHandler),
                typeof(QuaberixCommunityNewsPush));
            HistoryNewsLoadedEvent = EventManager.RegisterRoutedEvent(
                "HistoryNewsLoaded",
                RoutingStrategy.Bubble,
                typeof(QuaberixCommunityNewsRefreshedEventHandler),
                typeof(QuaberixCommunityNewsPush));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(QuaberixCommunityNewsPush),
                new FrameworkPropertyMetadata(typeof(QuaberixCommunityNewsPush)));
            ListCountProperty = DependencyProperty.Register(
                "ListCount",
                typeof(int),
                typeof(QuaberixCommunityNewsPush),
                new PropertyMetadata(10, OnListCountChanged));
            RollIntervalProperty = DependencyProperty.Register(
                "RollInterval",
                typeof(int),
                typeof(QuaberixCommunityNewsPush),
                new PropertyMetadata(5, OnRollIntervalChanged));
            RefreshIntervalProperty = DependencyProperty.Register(
                "RefreshInterval",
                typeof(int),
                typeof(QuaberixCommunityNewsPush),
                new PropertyMetadata(10, OnRefreshIntervalChanged));
        }

        private static void OnRefreshIntervalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public static readonly DependencyProperty ListCountProperty = null;

        public static readonly DependencyProperty RollIntervalProperty = null;

        public static readonly DependencyProperty RefreshIntervalProperty = null;

        private static void OnRollIntervalChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnListCountChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// CLR wrapper over the routed event, so handlers attach through AddHandler on this
        /// element.
        /// </summary>
        public event RoutedEventHandler MouseLeftClick
        {
            add
            {
                base.AddHandler(Component.Community.QuaberixCommunityNewsPush.MouseLeftClickEvent, value);
            }
            remove
            {
                base.RemoveHandler(Component.Community.QuaberixCommunityNewsPush.MouseLeftClickEvent, value);
            }
        }

        public event RoutedEventHandler NewsFocus
        {
            add
            {
                base.AddHandler(NewsFocusEvent, value);
            }
            remove
            {
                base.RemoveHandler(NewsFocusEvent, value);
            }
        }

        /// <summary>
        /// Raised with the entries parsed from a pushed notice.
        /// </summary>
        public event QuaberixCommunityNewsRefreshedEventHandler NewsPublished
        {
            add
            {
                base.AddHandler(NewsPublishedEvent, value);
            }
            remove
            {
                base.RemoveHandler(NewsPublishedEvent, value);
            }
        }

        protected virtual void OnQuaberixNewsPublished(QuaberixCommunityNewsRefreshedEventArgs args)
        {
            base.RaiseEvent(args);
        }

        /// <summary>
        /// Raised once with the entries parsed from the history query, even when that list is
        /// empty.
        /// </summary>
        public event QuaberixCommunityNewsRefreshedEventHandler HistoryNewsLoaded
        {
            add
            {
                base.AddHandler(HistoryNewsLoadedEvent, value);
            }
            remove
            {
                base.RemoveHandler(HistoryNewsLoadedEvent, value);
            }
        }

        protected virtual void OnQuaberixHistoryNewsLoaded(QuaberixCommunityNewsRefreshedEventArgs args)
        {
            base.RaiseEvent(args);
        }

        /// <summary>
        /// RefreshFromOpenApi reads this as the number of items to request, capping it at 20.
        /// </summary>
        public int ListCount
        {
            get { return (int)base.GetValue(ListCountProperty); }
            set { base.SetValue(ListCountProperty, value); }
        }

        /// <summary>
        /// Read only in OnApplyTemplate, where the marquee duration becomes RollInterval × 20
        /// seconds. With the default 5 that is 100 s, until StartAnimation sets a new Duration.
        /// </summary>
        public int RollInterval
        {
            get { return (int)base.GetValue(RollIntervalProperty); }
            set { base.SetValue(RollIntervalProperty, value); }
        }

        public int RefreshInterval
        {
            get { return (int)base.GetValue(RefreshIntervalProperty); }
            set { base.SetValue(RefreshIntervalProperty, value); }
        }

        /// <summary>
        /// Expects the template to hold an HsMarquee named NewsMarquee. Without one, the as-cast
        /// yields null and subscribing to AnimationEnd throws.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.roll = this.GetTemplateChild("NewsMarquee") as HsMarquee;
            this.roll.AnimationEnd += this.OnAnimationEnd;
            this.roll.Duration = TimeSpan.FromSeconds(this.RollInterval * 20);
            // Handles its own bubbled MouseLeftClick, including those raised by the
            // InfoNewsListControl placed inside the marquee.
            AddHandler(MouseLeftClickEvent, new RoutedEventHandler(this.OnMouseLeftClick));
        }

        private void OnMouseLeftClick(object sender, RoutedEventArgs e)
        {
            // InfoNewsListControl raises the click with the News as its source, so OriginalSource
            // is that News, and it becomes the source of NewsFocus.
            var args = new RoutedEventArgs(NewsFocusEvent, e.OriginalSource);
            this.RaiseEvent(args);
        }

        /// <summary>
        /// Rebuilding at every end of the animation makes the marquee loop, and it picks up any
        /// list changes made since.
        /// </summary>
        private void OnAnimationEnd(object sender, RoutedEventArgs e)
        {
            //循环播放
            this.StartAnimation();
        }

        /// <summary>
        /// 可用于存储资讯历史记录
        /// </summary>
        /// <param name="item"></param>
        public void SetList(List<News> item)
        {
            // Keeps the caller's list by reference, so later changes to it appear at the next
            // StartAnimation. The marquee is not redrawn here.
            lock(this)
            {
                this.myList = item;   
            }
        }
        /// <summary>
        /// 直接向当前记录中添加
        /// </summary>
        /// <param name="list"></param>
        public void AddNewsList(List<News> list)
        {
            lock (this)
            {
                myList.AddRange(list);
            }
        }
        /// <summary>
        /// 开启播放
        /// </summary>
        public void StartAnimation()
        {
            // Does nothing while the list is null or empty, so any earlier content stays in the
            // marquee.
            if (myList == null || myList.Count == 0)
            {
                return;
            }
            // A new list control is built on every cycle from the current entries.
            var infoNews = new InfoNewsListControl();
            infoNews.NewsInfoList.ItemsSource = this.CreateNewsBlocks(this.myList);
            roll.Content = infoNews;
            // The duration follows the width of the text. Each entry becomes its date, formatted
            // with a table string, plus ten spaces and its title, and entries are joined with nine
            // spaces. The text is measured in the control's font, and the marquee's width is added
            // so the text fully crosses it at 50 units per second. For example, text 1500 wide in
            // a marquee 500 wide gives 2000 / 50 = 40 s.
            var text = string.Join("         ", this.myList.Select(e => e.DateTime.ToString(StringResources.LookupTable.N0xh7E6VQk(3462)) + "          " + e.Title));
            var textSize = this.MeasureText(text);
            var totalWidth = textSize.Width + this.roll.ActualWidth;
            roll.Duration = System.TimeSpan.FromSeconds(totalWidth / 50);
        }

        /// <summary>
        /// Measures with the control's font family, style, weight, stretch and size in Display
        /// formatting mode. Only the width and height are returned.
        /// </summary>
        private Size MeasureText(string text)
        {
            var ft = new FormattedText(text,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                this.FontSize,
                Brushes.Black, new NumberSubstitution(), TextFormattingMode.Display);
            return new Size(ft.Width, ft.Height);
        }

        /// <summary>
        /// The history load finishes later in the background, so StartAnimation here shows only
        /// what was already in myList. The loaded history reaches subscribers through
        /// HistoryNewsLoaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.LoadHistoryNews();
            this.StartAnimation();
        }

        private void LoadHistoryNews()
        {
            var list = new List<NoticeQueryParam>
                           {
                   new NoticeQueryParam("html/getUserNotice/", 1) 
               };
            // The continuation scheduler is taken from the synchronization context of the calling
            // UI thread, so the event is raised on the dispatcher.
            Task.Factory.StartNew(
                () =>
                    {
                        var noticeInfos = QuaberixContext.QuoteAdapter.GetNoticeList(list);
                        // A null result from the adapter makes the task return null, and then no
                        // event is raised.
                        if (noticeInfos == null)
                        {
                            return null;
                        }
                        var allList = new List<News>();
                        foreach (var noticeInfo in noticeInfos)
                        {
                            if (noticeInfo == null)
                            {
                                continue;
                            }
                            if (noticeInfo.NewsInfos == null)
                            {
                                continue;
                            }
                            foreach (var newsInfo in noticeInfo.NewsInfos)
                            {
                                var news = QuaberixContext.QuoteAdapter.GetStaticFile(FileType.HttpSource, newsInfo.NewsContent);
                                if (news == null || string.IsNullOrEmpty(news.OriginalData))
                                {
                                    continue;
                                }
                                allList.Add(this.ParseNews(news.OriginalData));
                            }
                        }
                        return allList;
                    }).ContinueWith(
                        (task) =>
                            {
                                // Raises the event only when the background work produced a list,
                                // even an empty one.
                                if (task.IsCompleted && task.Result != null)
                                {
                                    var args = new QuaberixCommunityNewsRefreshedEventArgs(
                                        task.Result,
                                        HistoryNewsLoadedEvent);
                                    this.OnQuaberixHistoryNewsLoaded(args);
                                }
                            },
                        System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// Splits the raw text into records with one table pattern and takes the first record as
        /// the Id. Each record is then split by a second pattern into a key and a value. DateTime,
        /// Media or Title is set when the key equals one of three table strings, with trailing
        /// carriage returns trimmed. Content keeps the whole raw text.
        /// </summary>
        private News ParseNews(string item)
        {
            var result = new News();

            var contentItem = System.Text.RegularExpressions.Regex.Split(item, StringResources.LookupTable.N0xh7E6VQk(624), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (contentItem == null || contentItem.Length == 0)
            {
                return null;
            }
            result.Id = contentItem[0];

            foreach (var contentItemSoloV in contentItem)
            {
                var contentItemSolo = System.Text.RegularExpressions.Regex.Split(contentItemSoloV, StringResources.LookupTable.N0xh7E6VQk(630), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                if (contentItemSolo[0].Equals(StringResources.LookupTable.N0xh7E6VQk(638)))
                {
                    // TryParse overwrites convertType, so a date that cannot be parsed yields
                    // DateTime.MinValue, not the current time.
                    var convertType = System.DateTime.Now;
                    var res = contentItemSolo[1].TrimEnd('\r');
                    System.DateTime.TryParse(res, out convertType);
                    result.DateTime = convertType;
                }
                else if (contentItemSolo[0].Equals(StringResources.LookupTable.N0xh7E6VQk(650)))
                {
                    result.Media = contentItemSolo[1].TrimEnd('\r');
                }
                else if (contentItemSolo[0].Equals(StringResources.LookupTable.N0xh7E6VQk(662)))
                {
                    result.Title = contentItemSolo[1].TrimEnd('\r');
                }
            }
            result.Content = item;
            return result;
        }

        /// <summary>
        /// Caps ListCount at 20 and writes the cap back into the property. It appends the count to
        /// a table URL, downloads through F10Helper and replaces myList with the converted titles,
        /// then rebuilds the marquee. A NullReferenceException, such as one from a token response
        /// without Data, is caught and leaves myList unchanged.
        /// </summary>
        private void RefreshFromOpenApi(object state)
        {
            if (this.ListCount > 20) this.ListCount = 20;
            try
            {
                var titlesResponse = F10Helper.DownloadString(StringResources.LookupTable.N0xh7E6VQk(672) + this.ListCount);
                this.myList = TranslateFromOpenApi.ConverNews(titlesResponse); 
                this.StartAnimation();
            }
            catch (NullReferenceException)
            {
            }
        }
        /// <summary>
        /// Returns null instead of an empty list when there are no items; StartAnimation never
        /// calls it with an empty list. Each block carries the control's Foreground brush as it is
        /// when the block is built.
        /// </summary>
        private List<NewsBlock> CreateNewsBlocks(List<News> list)
        {
            var blockList = new List<NewsBlock>();
            if (list.Count == 0) return null;
            lock (this)
            {
                foreach (var newsInfo in list)
                {
                    blockList.Add(new NewsBlock
                    {
                        News = newsInfo,
                        CurrentInfoBrush = this.Foreground
                    });
                }
            }
            return blockList;
        }
    }
}
