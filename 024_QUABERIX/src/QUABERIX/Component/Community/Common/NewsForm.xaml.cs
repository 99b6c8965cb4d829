/*
 * Shows one news item in a popup window and turns a JSON text into news items. InitData lazily
 * creates a single shared window owned by the main window, binds its grid to a display copy of the
 * news (convertNews), then shows it. Closing the window clears the shared instance, so the next
 * call builds a new one. ConverNews reads the first element of the JSON "data" array and returns
 * the news list stored under its fixed key.
 */
using HSUCF.WPF.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq.Expressions;
using QUABERIX.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Community.Common
{
    /// <summary>
    /// NewsForm.xaml 的交互逻辑
    /// </summary>
    public partial class NewsForm : HsWindow
    {
        /// <summary>
        /// Holds the one open window; null when none is open.
        /// </summary>
        static NewsForm _WindowData;
        public NewsForm()
        {
            InitializeComponent();
        }
        private static NewsForm WindowData
        {
            get
            {
                if (_WindowData == null)
                {
                    _WindowData = new NewsForm();
                    _WindowData.Owner = QuaberixContext.MainWidow;

                    // Clearing the field on close keeps a closed window from being reused.
                    _WindowData.Closed += (s, e) =>
                    {
                        _WindowData = null;
                    };
                }
                return _WindowData;
            }
        }

        public static void InitData(News news1)
        {
            // A call while the window is already open reuses it and replaces the shown news.
            WindowData.GetNewsMessage(news1);
            WindowData.Show();
        }

        private void GetNewsMessage(News e)
        {
            convertNews news = new convertNews(e);
            newsGrid.DataContext = news;
        }
    }

    public class convertNews
    {
        public string title { get; set; }//标题
        public string media { get; set; }//作者
        public string content { get; set; }//内容
        public string data { get; set; }//时间
        public convertNews(News aa)
        {
            this.title = aa.Title;
            this.media = aa.Media;
            this.content = aa.Content;
            // "g" is the culture's general date with short time, e.g. in en-US 5 March 2020 14:30
            // becomes "3/5/2020 2:30 PM".
            this.data = aa.DateTime.ToString("g");
        }
    }

    public class TranslateFromOpenApi
    {
        public static List<News> ConverNews(string text)
        {
            NewsList obj = JsonConvert.DeserializeObject<NewsList>(text);
            // Only the first element of "data" is used; an empty array makes First throw
            // InvalidOperationException.
            return obj.List.First().data;
        }
    }

    public class NewsList
    {
        [JsonProperty("data")]
        public List<FistYear> List { get; set; }
    }
    public class FistYear
    {
        /// <summary>
        /// The list is read only from this exact property key.
        /// </summary>
        [JsonProperty("20104005")]
        public List<News> data { get; set; }
    }

    public class News
    {
        public News()
        {

        }

        public News(string id, DateTime dateTime, string title, string content, string media)
        {
            Id = id;
            DateTime = dateTime;
            Title = title;
            Content = content;
            Media = media;
        }

        [JsonProperty("content")]
        public string Content { get; set; }
        [JsonProperty("date")]
        public DateTime DateTime { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("media")]
        public string Media { get; set; }
        [JsonProperty("title")]
        public string Title { get; set; }
    }
}
