/*
 * Builds a tab strip from a list of display settings, with one announcement view per visible
 * setting, and relays two template buttons as events. OnApplyTemplate does not read the parts
 * directly; it adds a Loaded handler that finds the tab control and buttons in the visual tree,
 * builds the tabs and sets the tab margin. Until that handler has found the tab control, changes
 * to Configs and StockCodeKey are ignored, and the Loaded build uses their current values instead.
 * After that, a new Configs list rebuilds all tabs and a new StockCodeKey is pushed to every
 * existing announcement view.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情信息组合控件
    /// </summary>
    [TemplatePart(Name = "PART_tabControl", Type = typeof(HsTabControl))]
    [TemplatePart(Name = "PART_setBtn", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_showBtn", Type = typeof(HsButton))]
    public class QuaberixQuoteInformation : ComponentBase
    {
        static QuaberixQuoteInformation()
        {
            // Points the default style key at this type, so the control's template is taken from
            // the theme style keyed by this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteInformation), new FrameworkPropertyMetadata(typeof(QuaberixQuoteInformation)));
        }


        /// <summary>
        /// Stays null until the Loaded handler finds PART_tabControl; both property callbacks check
        /// it before touching any tab.
        /// </summary>
        private HsTabControl tabControl;

        private HsButton btnSet;
        private HsButton btnShow;


        /// <summary>
        /// Both events are raised by the button click handlers with empty EventArgs, and nothing is
        /// raised when no handler is attached.
        /// </summary>
        public event SetInformationConfigHandler SetInformationConfigEvent;
        public event ShowInformationHandler ShowInformationEvent;



        public static readonly DependencyProperty StockCodeKeyProperty =
          DependencyProperty.Register("StockCodeKey",
          typeof(QuoteCode), typeof(QuaberixQuoteInformation), new PropertyMetadata(null, StockCodeKeyPropertyChangedCallback));

        /// <summary>
        /// Copies the new code into every tab whose content is an announcement view. Tabs created
        /// later get the code from CreateTabItemByParam instead.
        /// </summary>
        private static void StockCodeKeyPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as QuaberixQuoteInformation;
            if (uc == null || uc.tabControl == null)
            { return; }

            for (int i = 0; i < uc.tabControl.Items.Count; i++)
            {
                TabItem item = uc.tabControl.Items[i] as TabItem;
                var ucAnnounce = item.Content as QuaberixQuoteAnnouncement;
                if (ucAnnounce != null)
                {
                    ucAnnounce.StockCodeKey = uc.StockCodeKey;
                }
            }
        }

        /// <summary>
        /// 多股共用一个组合控件显示多个股信息时候设置
        /// </summary>
        [Description("股票信息")]
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }


        public static readonly DependencyProperty ShowInformationButtonProperty =
         DependencyProperty.Register("ShowInformationButton",
         typeof(Visibility), typeof(QuaberixQuoteInformation), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// 显示按钮是否显示
        /// </summary>
        [Description("显示按钮是否显示")]
        public Visibility ShowInformationButton
        {
            get { return (Visibility)GetValue(ShowInformationButtonProperty); }
            set { SetValue(ShowInformationButtonProperty, value); }
        }

        public static readonly DependencyProperty ConfigsProperty =
         DependencyProperty.Register("Configs",
         typeof(List<InformationConfigParam>), typeof(QuaberixQuoteInformation), new PropertyMetadata(null, ConfigsPropertyChangedCallback));
        /// <summary>
        /// Only assigning a different list reaches this callback. Adding to or editing the current
        /// list in place does not rebuild the tabs.
        /// </summary>
        private static void ConfigsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteInformation;
            if (ctrl == null || ctrl.tabControl == null)
            { return; }

            ctrl.createTabItembyConfig();
        }

        /// <summary>
        /// 多个显示组合
        /// </summary>
        [Description("显示配置信息")]
        public List<InformationConfigParam> Configs
        {
            get { return (List<InformationConfigParam>)GetValue(ConfigsProperty); }
            set { SetValue(ConfigsProperty, value); }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Each call to OnApplyTemplate adds another Loaded handler, and a control can be
            // loaded more than once. Because of this, each click subscription is removed before it
            // is added, which keeps a single handler per button.
            this.Loaded += (s, e) =>
            {
                tabControl = VisualTreeOper.FindFirstVisualChild<HsTabControl>(this, "PART_tabControl");
                if (tabControl != null)
                {
                    createTabItembyConfig();
                 
                    // Both margins keep 20 on the right. The left side gets 20 only when the show
                    // button is visible at load time, because the margin is set only here.
                    tabControl.Margin = ShowInformationButton == Visibility.Visible ? new Thickness(20, 0, 20, 0) : new Thickness(0, 0, 20, 0);
                }

                btnSet = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "PART_setBtn");
                if (btnSet != null)
                {
                    btnSet.Click -= BtnSet_Click;
                    btnSet.Click += BtnSet_Click;
                }

                btnShow = VisualTreeOper.FindFirstVisualChild<HsButton>(this, "PART_showBtn");
                if (btnShow != null)
                {
                    btnShow.Click -= BtnShow_Click;
                    btnShow.Click += BtnShow_Click;
                }
            };

        }

        /// <summary>
        /// Forwards the show button click as ShowInformationEvent, with this control as the sender.
        /// </summary>
        private void BtnShow_Click(object sender, RoutedEventArgs e)
        {
            if (ShowInformationEvent != null)
            {
                ShowInformationEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Forwards the set button click as SetInformationConfigEvent, with this control as the
        /// sender.
        /// </summary>
        private void BtnSet_Click(object sender, RoutedEventArgs e)
        {
            if (SetInformationConfigEvent != null)
            {
                SetInformationConfigEvent(this, new EventArgs());
            }
        }



        /// <summary>
        /// Rebuilds from scratch: clears all tabs, adds one per config whose Visibility is Visible,
        /// and selects the first when any were added. A null Configs leaves the existing tabs
        /// untouched. Example: three configs with the second collapsed give two tabs, and the first
        /// of them is selected.
        /// </summary>
        void createTabItembyConfig()
        {
            if (Configs == null)
            {
                return;
            }
            this.tabControl.Items.Clear();
            foreach (var item in Configs)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    CreateTabItemByParam(item);
                }
            }
            if (this.tabControl.Items.Count > 0)
            {
                this.tabControl.SelectedIndex = 0;
            }
        }


        void CreateTabItemByParam(InformationConfigParam item)
        {
            // Each tab has a fixed width of 80 and hosts a new announcement view. The view is set
            // up from the config's type name and day count, has its own title hidden, and takes
            // the control's current StockCodeKey.
            TabItem newtab = new TabItem();
            newtab.Header = item.Header;
            newtab.Width = 80;

            QuaberixQuoteAnnouncement content = new QuaberixQuoteAnnouncement();
            content.Type = item.TypeName;
            content.ShowTitle = Visibility.Collapsed;
            content.DayCount = item.DayCount;
            content.StockCodeKey = StockCodeKey;
            newtab.Content = content;

            this.tabControl.Items.Add(newtab);
        }



    }
}
