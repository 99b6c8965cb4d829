/*
 * Shows announcements as closable tabs in a window, either as web pages opened from URLs or as
 * plain text under a title. After Loaded, a worker thread starts the open. The open checks a
 * per-window list of open keys (URLs or titles) to reselect an existing tab. It then asks the UI
 * thread whether the tab limit allows another tab, and re-posts itself to the UI thread to build
 * the tab. Closing a tab removes its key through a class handler, and selection changes copy the
 * tab header into Title and may close the empty window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using System.Collections.Generic;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
	public partial class AnnouncementWnd : HsWindow
	{
		public static readonly DependencyProperty DialogTitleBrushProperty =
			DependencyProperty.Register("DialogTitleBrush", typeof(SolidColorBrush), typeof(AnnouncementWnd), new PropertyMetadata());

		public static readonly DependencyProperty DialogBackgroundProperty =
			DependencyProperty.Register("DialogBackground", typeof(SolidColorBrush), typeof(AnnouncementWnd), new PropertyMetadata());

		public new SolidColorBrush DialogTitleBrush
		{
			get { return (SolidColorBrush)GetValue(AnnouncementWnd.DialogTitleBrushProperty); }
			set { SetValue(AnnouncementWnd.DialogTitleBrushProperty, value); }
		}

		public SolidColorBrush DialogBackground
		{
			get { return (SolidColorBrush)GetValue(AnnouncementWnd.DialogBackgroundProperty); }
			set { SetValue(AnnouncementWnd.DialogBackgroundProperty, value); }
		}

		private string url;

		public string URL
		{
			get { return url; }
			set { url = value; }
		}

		private string content;

		public string Content
		{
			get { return content; }
			set { content = value; }
		}

		private string title;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		/// <summary>
		/// 当标签页个数为0时关闭窗口
		/// </summary>
		public static readonly DependencyProperty CloseWndWithNoTabelProperty =
			DependencyProperty.Register("CloseWndWithNoTabel", typeof(bool), typeof(AnnouncementWnd), new PropertyMetadata(false));
		/// <summary>
		/// When true, the selection-change handler closes the window once the last tab is gone.
		/// </summary>
		public bool CloseWndWithNoTabel
		{
			get { return (bool)GetValue(CloseWndWithNoTabelProperty); }
			set { SetValue(CloseWndWithNoTabelProperty, value); }
		}

		/// <summary>
		/// 最大标签页个数
		/// </summary>
		public static readonly DependencyProperty MaxTabCountProperty =
			DependencyProperty.Register("MaxTabCount", typeof(int), typeof(AnnouncementWnd), new PropertyMetadata(10));
		/// <summary>
		/// Upper bound on open tabs, default 10; with 10 tabs open, Items.Count 10 &gt;= 10 makes
		/// canOpen false, so an eleventh request adds nothing.
		/// </summary>
		public int MaxTabCount
		{
			get { return (int)GetValue(MaxTabCountProperty); }
			set { SetValue(MaxTabCountProperty, value); }
		}

		/// <summary>
		/// Result of the tab-limit check, written inside Dispatcher.Invoke and read afterwards by
		/// the calling thread.
		/// </summary>
		private bool canOpen;

		public AnnouncementWnd()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Opens in URL mode. The mode flag and the open-page list belong to this window only.
		/// </summary>
		public AnnouncementWnd(string url)
		{
			InitializeComponent();
			this.URL = url;
            isUrl = true;
			istUrl = new List<string>();
			this.Loaded += new RoutedEventHandler(AnnouncementWnd_Loaded); ;
			// Class handler for the tab close event; the sender is the AnnouncementWnd the event
			// reaches, so the static handler can edit that window's key list.
			EventManager.RegisterClassHandler(typeof(AnnouncementWnd), QuaberixClosableTabItem.CloseItemEvent, new RoutedEventHandler(Btn_Close));
		}

		public AnnouncementWnd(string content, string title)
		{
			InitializeComponent();
			isUrl = false;
			this.Content = content;
			this.Title = title;
			istUrl = new List<string>();
			this.Loaded += new RoutedEventHandler(AnnouncementWnd_Loaded); ;
			EventManager.RegisterClassHandler(typeof(AnnouncementWnd), QuaberixClosableTabItem.CloseItemEvent, new RoutedEventHandler(Btn_Close));
		}

		/// <summary>
		/// Removes the closed tab's key so the same URL or title can be opened again. URL mode
		/// matches on the browser's StartUrl because the header is replaced by the page title; text
		/// mode matches on the header, which holds the title.
		/// </summary>
		private static void Btn_Close(object sender, RoutedEventArgs e)
		{
			var wnd = sender as AnnouncementWnd;
			if (wnd == null || wnd.browsertabs == null)
			{
				return;
			}
			var item = e.OriginalSource as QuaberixClosableTabItem;
			if (item == null)
			{
				return;
			}
			var content = item.Content as HSUCF.WPF.WebBrowser.HsWebBrowser;

            if (wnd.isUrl)
            {
                var removeItem = wnd.istUrl.Find(u => u.Equals(content.StartUrl));
                if (removeItem != null)
                {
                    wnd.istUrl.Remove(removeItem);
                }
            }
            else
            {
                var removeItem = wnd.istUrl.Find(u => u.Equals((item.Header)));
                if (removeItem != null)
                {
                    wnd.istUrl.Remove(removeItem);
                }
            }
            
		}

        //读取已经打开的页面Url
        private bool isUrl = true;
        /// <summary>
        /// Keys of open tabs in the order they were added; an index into this list is used as the
        /// tab index, so it has to stay parallel to browsertabs.Items.
        /// </summary>
        private List<string> istUrl = new List<string>();
		private void AnnouncementWnd_Loaded(object sender, RoutedEventArgs e)
		{
            if (isUrl)
            {
                // The worker thread runs the open method, which posts tab creation back to the
                // dispatcher.
                new Thread(OpenUrl).Start();
            }
            else
            {
                new Thread(OpenContent).Start();
            }
			
		}

		private void OpenUrl()
		{
			this.OpenPage(this.URL);
		}

		private void OpenContent()
        {
			this.OpenContent(Content, Title);
		}

		public void OpenPage(string url)
		{
			if (string.IsNullOrEmpty(url))
				return;

			// A URL that is already open selects its tab instead of adding a duplicate.
			int i = istUrl.FindIndex(u => u.Equals(url));
			if (-1 != i)
			{
				browsertabs.SelectedIndex = i;
				return;
			}

            // Invoke blocks until the UI thread has compared the tab count, so canOpen is set
            // before the next line reads it.
            Dispatcher.Invoke(() => {
                //判断是否可以打开新窗口
                if (browsertabs.Items.Count >= MaxTabCount)
                {
                    canOpen = false;
                }
                else
                {
                    canOpen = true;
                }
            });
			if (!canOpen) return;

            // On the worker thread, the whole call is re-queued on the UI thread, and the rerun
            // repeats the duplicate and limit checks before building the tab.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => { this.OpenPage(url); }));
                return;
            }

			var tab = new QuaberixClosableTabItem();
			var browser = new HSUCF.WPF.WebBrowser.HsWebBrowser();
			// As the page loads, its title replaces the tab header and this window's Title.
			browser.Browser.TitleChanged += (s, e) => { tab.Header = browser.Browser.Title; this.Title = browser.Browser.Title; };
			browser.StartUrl = url;
			tab.Content = browser;
			tab.IsSelected = true;
			browsertabs.Items.Add(tab);
			istUrl.Add(url);
		}

		public void OpenContent(string content, string title)
		{
			// In text mode the title is the key, so two texts with the same title share one tab.
			int i = istUrl.FindIndex(u => u.Equals(title));
			if (-1 != i)
			{
				browsertabs.SelectedIndex = i;
				return;
			}

			Dispatcher.Invoke(() =>{
                //判断是否可以打开新窗口
                if (browsertabs.Items.Count >= MaxTabCount)
                {
                    canOpen = false;
                }
                else
                {
                    canOpen = true;
                }
            });
            if (!canOpen) return;

            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => { this.OpenContent(content, title); }));
                return;
            }

			var tab = new QuaberixClosableTabItem();
            TextBox myTextBox = new TextBox();
            myTextBox.Text = content;
            myTextBox.FontFamily = new FontFamily("宋体");
			tab.Header = this.Title = title;
            tab.Content = myTextBox;
			tab.IsSelected = true;
			browsertabs.Items.Add(tab);
			istUrl.Add(title);
    	}

		/// <summary>
		/// Copies the selected tab's header into Title, and closes the window when no tabs remain
		/// and CloseWndWithNoTabel is set.
		/// </summary>
		private void browsertabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			QuaberixClosableTabControl classtabs = sender as QuaberixClosableTabControl;
			if (classtabs.SelectedItem != null)
			{
				QuaberixClosableTabItem item = classtabs.SelectedItem as QuaberixClosableTabItem;
				if (item.Header != null)
				{
					Title = item.Header.ToString();
				}				
			}

			if (this.browsertabs.Items.Count == 0 && CloseWndWithNoTabel)
			    this.Close();
		}
	}
}
