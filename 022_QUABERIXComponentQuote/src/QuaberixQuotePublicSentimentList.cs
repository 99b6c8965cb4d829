/*
 * A templated WPF control that shows one tab for each visible public sentiment config, with each
 * tab hosting a QuaberixQuotePublicSentiment child that tracks the current stock code. After the
 * template is applied, a Loaded handler finds the tab control and two buttons by part name, builds
 * the tabs and wires the button clicks to the two public events. Changing Configs rebuilds every
 * tab, while changing StockCodeKey updates the existing children in place. Both property callbacks
 * do nothing until tabControl has been found, so values set earlier take effect through the first
 * InitTab run on Loaded.
 */
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using HSUCF.WPF.Controls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace QUABERIX.Component.Quote
{
    [TemplatePart(Name = "PART_tabControl", Type = typeof(HsTabControl))]
    [TemplatePart(Name = "PART_setBtn", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_showBtn", Type = typeof(HsButton))]
    public class QuaberixQuotePublicSentimentList : ComponentBase
    {
        /// <summary>
        /// 设置公众信息配置按钮点击
        /// </summary>
        public event SetPublicSentimentConfigHandler SetPublicSentimentConfigEvent;

        /// <summary>
        /// 展示公众信息显示按钮点击
        /// </summary>
        public event ShowPublicSentimentHandler ShowPublicSentimentEvent;

        private HsTabControl tabControl;
        private HsButton setBtn;
        private HsButton showBtn;
        static QuaberixQuotePublicSentimentList()
        {
            // The callback copies the new stock code into each existing child instead of
            // rebuilding, so the tabs and the current selection stay as they are; items whose
            // content is not a QuaberixQuotePublicSentiment are skipped.
            StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuotePublicSentimentList), new PropertyMetadata(null, (d, e) =>
           {
               var self = d as QuaberixQuotePublicSentimentList;
               // Before Loaded has located the tab control there are no children yet, and AddItem
               // later reads the current StockCodeKey when it creates them.
               if (self == null || self.tabControl == null) { return; }

               for(int i = 0; i < self.tabControl.Items.Count; i++)
               {
                   var item = self.tabControl.Items[i] as TabItem;
                   var control = item.Content as QuaberixQuotePublicSentiment;
                   if (control != null)
                   {
                       control.StockCodeKey = self.StockCodeKey;
                   }
               }
           }));



            // A WPF property callback fires only when a different value is assigned, so changing
            // the contents of the same list object does not rebuild the tabs.
            ConfigsProperty = DependencyProperty.Register("Configs", typeof(List<PublicSentimentConfigParam>), typeof(QuaberixQuotePublicSentimentList), new PropertyMetadata(null, (d, e) =>
            {
                var self = d as QuaberixQuotePublicSentimentList;
                if (self == null || self.tabControl == null) { return; }
                //重新生成所有
                self.InitTab();
            }));
            
            //是否展示信息按钮
            ShowInformationButtonProperty = DependencyProperty.Register("ShowInformationButton", typeof(Visibility), typeof(QuaberixQuotePublicSentimentList), new PropertyMetadata(Visibility.Collapsed));
            // Ties the default style to this type, and that style is expected to supply the
            // template with the named parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuotePublicSentimentList), new FrameworkPropertyMetadata(typeof(QuaberixQuotePublicSentimentList)));
            
        }

        public QuaberixQuotePublicSentimentList()
        {
        }


        #region 依赖
        /// <summary>
        /// 股票信息
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty;
        /// <summary>
        ///  股票信息
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("股票信息")]
        public QUABERIX.Common.Models.QuoteCode StockCodeKey
        {
            get { return (QUABERIX.Common.Models.QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }


        /// <summary>
        /// 显示配置
        /// </summary>
        public static readonly DependencyProperty ConfigsProperty;

        /// <summary>
        /// 显示配置
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("显示配置信息")]
        public List<PublicSentimentConfigParam> Configs
        {
            get { return (List<PublicSentimentConfigParam>)GetValue(ConfigsProperty); }
            set { SetValue(ConfigsProperty, value); }
        }

        /// <summary>
        /// 信息按钮是否显示
        /// </summary>
        public static readonly DependencyProperty ShowInformationButtonProperty;

        /// <summary>
        /// 信息按钮是否显示
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("显示按钮是否显示")]
        public Visibility ShowInformationButton
        {
            get { return (Visibility)GetValue(ShowInformationButtonProperty); }
            set { SetValue(ShowInformationButtonProperty, value); }
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Loaded can fire again, for example when the control is removed and re-added, and
            // then InitTab rebuilds all tabs and the parts are looked up again.
            this.Loaded += (sender, args) => {

                tabControl = VisualTreeOper.FindFirstVisualChild<HsTabControl>(this, "PART_tabControl");
                if (tabControl != null)
                {
                    InitTab();
                    // The left margin is 20 when the information button is visible and 0
                    // otherwise, and the right margin is always 20; it is read only at load, so
                    // later changes to ShowInformationButton do not move the tabs.
                    tabControl.Margin = ShowInformationButton == Visibility.Visible ? new Thickness(20, 0, 20, 0) : new Thickness(0, 0, 20, 0);
                }
                
                setBtn = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "PART_setBtn");
                if (setBtn != null)
                {
                    // Removing the handler before adding it keeps a single subscription when the
                    // Loaded handler runs more than once.
                    setBtn.Click -= OnSetBtnClick;
                    setBtn.Click += OnSetBtnClick;
                }
                
                
                showBtn = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "PART_showBtn");
                if (showBtn != null)
                {
                    showBtn.Click -= OnShowBtnClick;
                    showBtn.Click += OnShowBtnClick;
                }
            };
        }


        private void OnSetBtnClick(object sender, RoutedEventArgs e)
        {
            // Subscribers receive this control as the sender and an empty EventArgs.
            SetPublicSentimentConfigEvent?.Invoke(this, new EventArgs());
        }

        private void OnShowBtnClick(object sender, RoutedEventArgs e)
        {
            ShowPublicSentimentEvent?.Invoke(this, new EventArgs());
        }

        private void InitTab()
        {
            // A null Configs leaves any existing tabs in place rather than clearing them; callers
            // must make sure tabControl is set first.
            if (Configs == null) { return; }

            tabControl.Items.Clear();

            foreach (PublicSentimentConfigParam param in Configs)
            {
                //隐藏的数据配置不展示
                if (param.Visibility != PublicSentimentConfigParam.PublicSentimentVisibility.Visible) { continue; }

                AddItem(param);
            }

            // With no visible configs the tab control stays empty and no selection is made.
            if (tabControl.Items.Count > 0) { tabControl.SelectedIndex = 0; }

        }

        /// <summary>
        /// Creates a tab 80 units wide whose child takes its type name and day count from the
        /// config; the stock code is copied once here, and later changes arrive through the
        /// StockCodeKey callback.
        /// </summary>
        private void AddItem(PublicSentimentConfigParam param)
        {
            TabItem item = new TabItem();
            item.Header = param.Header;
            item.Width = 80;

            QuaberixQuotePublicSentiment it = new QuaberixQuotePublicSentiment();
            it.Type = param.TypeName;
            it.DayCount = param.DayCount;
            it.StockCodeKey = StockCodeKey;

            item.Content = it;
            tabControl.Items.Add(item);

        }
    }
}
