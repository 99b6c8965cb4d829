/*
 * Lets the user pick a trading algorithm by name from a popup menu, switch it on with a toggle and
 * edit its settings in a popup. The chosen name is stored in Algo. Changes to Algo, IsAlgoEnabled,
 * EntrustBs or HQ look that name up in the shared PublicDataService. They then push the current
 * quote snapshot, the direction or both into the algo object found. Group decides which names fill
 * the menu.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// AlgoOrder.xaml 的交互逻辑
    /// </summary>
    public partial class AlgoOrder : UserControl
    {
        /// <summary>
        /// The default is the localized string for the HSTR_NONE key, the same key the constructor
        /// uses for the first menu list. A change pushes both HQ and direction, so a newly chosen
        /// algo gets the current quote and side straight away.
        /// </summary>
        public static readonly DependencyProperty AlgoProperty = DependencyProperty.Register("Algo", typeof(string), typeof(AlgoOrder), new PropertyMetadata(ResourceUtility.LoadString("HSTR_NONE"), new PropertyChangedCallback((c, e) =>
        {
            var o = c as AlgoOrder;
            if (o != null)
            {
                o.OnHQPropertyChanged(e);
                o.OnEntrustBsPropertyChanged(e);
            }
        })));
        /// <summary>
        /// Toggling enablement also pushes HQ and direction to the selected algo. The old and new
        /// values are not checked, so a change to false pushes them too.
        /// </summary>
        public static readonly DependencyProperty IsAlgoEnabledProperty = DependencyProperty.Register("IsAlgoEnabled", typeof(bool?), typeof(AlgoOrder), new PropertyMetadata(false, new PropertyChangedCallback((c, e) =>
        {
            var o = c as AlgoOrder;
            if (o != null)
            {
                o.OnHQPropertyChanged(e);
                o.OnEntrustBsPropertyChanged(e);
            }
        })));
        /// <summary>
        /// Defaults to '1'. Only the direction is pushed again here, not the quote.
        /// </summary>
        public static readonly DependencyProperty EntrustBsProperty = DependencyProperty.Register("EntrustBs", typeof(Char), typeof(AlgoOrder), new PropertyMetadata('1', new PropertyChangedCallback((c, e) =>
        {
            var o = c as AlgoOrder;
            if (o != null)
                o.OnEntrustBsPropertyChanged(e);
        })));

        /// <summary>
        /// Ignores the event args and reads the current Algo and EntrustBs. It does nothing when no
        /// algo is found under that name.
        /// </summary>
        private void OnEntrustBsPropertyChanged(DependencyPropertyChangedEventArgs c)
        {
            var algo = PublicDataService.GetInstance().GetAlgo(Algo);
            if (algo != null)
                algo.SetDirection(EntrustBs);
        }

        /// <summary>
        /// Defaults to null. A change pushes only the snapshot, and a change back to null is passed
        /// on as null if an algo is selected.
        /// </summary>
        public static readonly DependencyProperty HQProperty = DependencyProperty.Register("HQ", typeof(RspQryHQSnapshot), typeof(AlgoOrder), new PropertyMetadata(null, new PropertyChangedCallback((c, e) =>
        {
            var o = c as AlgoOrder;
            if (o != null)
                o.OnHQPropertyChanged(e);
        })));
        public static readonly DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(AlgoOrder), new PropertyMetadata(ResourceUtility.LoadString("HSTR_NONE"), new PropertyChangedCallback((c, e) =>
        {
            var o = c as AlgoOrder;
            if (o != null)
                o.OnGroupPropertyChanged(e);
        })));

        /// <summary>
        /// Like the direction handler, this uses the current Algo name rather than the changed
        /// value, so it also serves changes to Algo and IsAlgoEnabled.
        /// </summary>
        private void OnHQPropertyChanged(DependencyPropertyChangedEventArgs c)
        {
            var algo = PublicDataService.GetInstance().GetAlgo(Algo);
            if (algo != null)
                algo.SetHQ(HQ);
        }
        private void OnGroupPropertyChanged(DependencyPropertyChangedEventArgs c)
        {
            // A null new value leaves the menu's current names in place instead of clearing them.
            var group = c.NewValue as string;
            if (group != null)
                algoMenu.ItemsSource = PublicDataService.GetInstance().GetAlgoNamesByGroup(group);
        }

        public AlgoOrder()
        {
            InitializeComponent();
            // Fills the menu before any Group is set. A default value raises no change callback,
            // so without this line the menu would start empty.
            algoMenu.ItemsSource = PublicDataService.GetInstance().GetAlgoNamesByGroup(ResourceUtility.LoadString("HSTR_NONE"));
        }

        public string Algo
        {
            get { return (string)GetValue(AlgoProperty); }
            set { SetValue(AlgoProperty, value); }
        }

        public bool? IsAlgoEnabled
        {
            get { return (bool?)GetValue(IsAlgoEnabledProperty); }
            set { SetValue(IsAlgoEnabledProperty, value); }
        }

        public char EntrustBs
        {
            get { return (char)GetValue(EntrustBsProperty); }
            set { SetValue(EntrustBsProperty, value); }
        }

        public RspQryHQSnapshot HQ
        {
            get { return (RspQryHQSnapshot)GetValue(HQProperty); }
            set { SetValue(HQProperty, value); }
        }
        public string Group
        {
            get { return (string)GetValue(GroupProperty); }
            set { SetValue(GroupProperty, value); }
        }

        private void btnBonus_Click(object sender, RoutedEventArgs e)
        {
            popCfg.IsOpen = true;
        }

        private void btnGrp_Click(object sender, RoutedEventArgs e)
        {
            // Opens the algorithm menu at the mouse pointer, relative to btnAlgo, with a zero-size
            // placement rectangle.
            algoMenu.PlacementTarget = btnAlgo;
            algoMenu.Placement = PlacementMode.MousePoint;
            algoMenu.PlacementRectangle = new Rect() { Width = 0, Height = 0 };
            algoMenu.IsOpen = true;
        }

        private void btnAlgo_Initialized(object sender, EventArgs e)
        {
            // Drops any context menu on btnAlgo, so a right-click on it opens nothing.
            btnAlgo.ContextMenu = null;
        }

        private void tbtnEnable_Checked(object sender, RoutedEventArgs e)
        {
            // Setting the property runs IsAlgoEnabled's callback, which pushes HQ and direction
            // again; the border turns blue while enabled.
            SetValue(IsAlgoEnabledProperty, true);
            bdAlgo.Background = new SolidColorBrush(Color.FromRgb(46, 129, 229));
        }

        private void tbtnEnable_Unchecked(object sender, RoutedEventArgs e)
        {
            SetValue(IsAlgoEnabledProperty, false);
            bdAlgo.Background = new SolidColorBrush(Color.FromRgb(128, 128, 128));
        }

        private void MenuItemAlgo_Click(object sender, RoutedEventArgs e)
        {
            var mi = sender as MenuItem;
            if (mi == null) return;
            (btnAlgo.Template.FindName("PART_Text", btnAlgo) as TextBlock).Text = mi.Header as string;
            // Setting Algo fires its callback, so the chosen algo receives HQ and direction before
            // its config is shown.
            SetValue(AlgoProperty, mi.Header);
            var algo = PublicDataService.GetInstance().GetAlgo(mi.Header as string);
            if (algo != null)
            {
                btnCfg.Visibility = Visibility.Visible;
                cfgContent.Content = algo.Config;
                popCfg.IsOpen = true;
                // Checking the toggle raises tbtnEnable_Checked, which marks the algo enabled. If
                // it is already checked, it is left alone.
                if(tbtnEnable.IsChecked != true)
                {
                    tbtnEnable.IsChecked = true;
                } 
            }
            else
            {
                // No algo is registered for this name, so the settings button is hidden, though
                // Algo still holds the name.
                btnCfg.Visibility = Visibility.Collapsed;
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Resets whichever algo the current Algo name finds; it does nothing when none is
            // found.
            var algo = PublicDataService.GetInstance().GetAlgo(Algo);
            if (algo != null)
                algo.Reset();
        }
    }
}
