using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Converters;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// 买卖方向: 买入 ('1') and 卖出 ('2') as two radio buttons; EntrustBs holds the chosen code.
    /// </summary>
    public partial class UCEntrustBs : UserControl
    {
        public static readonly DependencyProperty EntrustBsProperty = DependencyProperty.Register("EntrustBs", typeof(char), typeof(UCEntrustBs),
            new FrameworkPropertyMetadata('1', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UCEntrustBs)d).ShowChoice()));

        private readonly RadioButton buy;
        private readonly RadioButton sell;

        public UCEntrustBs()
        {
            buy = EntrustChoice.Add(this, EntrustConverter.GetBs('1'), () => EntrustBs = '1');
            sell = EntrustChoice.Add(this, EntrustConverter.GetBs('2'), () => EntrustBs = '2');
            ShowChoice();
        }

        public char EntrustBs
        {
            get { return (char)GetValue(EntrustBsProperty); }
            set { SetValue(EntrustBsProperty, value); }
        }

        private void ShowChoice()
        {
            buy.IsChecked = EntrustBs == '1';
            sell.IsChecked = EntrustBs == '2';
        }
    }

    /// <summary>
    /// 开平方向: 开仓 ('1'), 平仓 ('2') and, where the exchange supports it, 平今 ('4').
    /// </summary>
    public partial class UCEntrustKp : UserControl
    {
        public static readonly DependencyProperty EntrustKpProperty = DependencyProperty.Register("EntrustKp", typeof(char), typeof(UCEntrustKp),
            new FrameworkPropertyMetadata('1', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UCEntrustKp)d).ShowChoice()));

        public static readonly DependencyProperty IsSupportCloseTodayProperty = DependencyProperty.Register("IsSupportCloseToday", typeof(bool), typeof(UCEntrustKp),
            new PropertyMetadata(true, (d, e) => ((UCEntrustKp)d).OnSupportCloseTodayChanged()));

        private readonly RadioButton open;
        private readonly RadioButton close;
        private readonly RadioButton closeToday;

        public UCEntrustKp()
        {
            open = EntrustChoice.Add(this, EntrustConverter.GetKp('1'), () => EntrustKp = '1');
            close = EntrustChoice.Add(this, EntrustConverter.GetKp('2'), () => EntrustKp = '2');
            closeToday = EntrustChoice.Add(this, EntrustConverter.GetKp('4'), () => EntrustKp = '4');
            ShowChoice();
        }

        public char EntrustKp
        {
            get { return (char)GetValue(EntrustKpProperty); }
            set { SetValue(EntrustKpProperty, value); }
        }

        /// <summary>
        /// Hides 平今 when false; a chosen 平今 then falls back to 平仓.
        /// </summary>
        public bool IsSupportCloseToday
        {
            get { return (bool)GetValue(IsSupportCloseTodayProperty); }
            set { SetValue(IsSupportCloseTodayProperty, value); }
        }

        private void OnSupportCloseTodayChanged()
        {
            closeToday.Visibility = IsSupportCloseToday ? Visibility.Visible : Visibility.Collapsed;
            if (!IsSupportCloseToday && EntrustKp == '4')
            {
                EntrustKp = '2';
            }
        }

        private void ShowChoice()
        {
            open.IsChecked = EntrustKp == '1';
            close.IsChecked = EntrustKp == '2';
            closeToday.IsChecked = EntrustKp == '4';
        }
    }

    /// <summary>
    /// 投保标志: 投机 ('0'), 套保 ('1') or 套利 ('2'); HedgeType holds the chosen code.
    /// </summary>
    public partial class UCHedgeType : UserControl
    {
        public static readonly DependencyProperty HedgeTypeProperty = DependencyProperty.Register("HedgeType", typeof(char), typeof(UCHedgeType),
            new FrameworkPropertyMetadata('0', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UCHedgeType)d).ShowChoice()));

        private static readonly char[] codes = { '0', '1', '2' };

        private readonly ComboBox box = new ComboBox();

        public UCHedgeType()
        {
            foreach (char code in codes)
            {
                box.Items.Add(EntrustConverter.GetHedge(code));
            }
            box.SelectionChanged += (s, e) =>
            {
                if (box.SelectedIndex >= 0)
                {
                    HedgeType = codes[box.SelectedIndex];
                }
            };
            Content = box;
            ShowChoice();
        }

        public char HedgeType
        {
            get { return (char)GetValue(HedgeTypeProperty); }
            set { SetValue(HedgeTypeProperty, value); }
        }

        private void ShowChoice()
        {
            box.SelectedIndex = System.Array.IndexOf(codes, HedgeType);
        }
    }

    internal static class EntrustChoice
    {
        /// <summary>
        /// Adds a radio button of the control's own group to its row of choices.
        /// </summary>
        internal static RadioButton Add(UserControl owner, string text, System.Action choose)
        {
            if (!(owner.Content is StackPanel panel))
            {
                panel = new StackPanel { Orientation = Orientation.Horizontal };
                owner.Content = panel;
            }
            var button = new RadioButton { Content = text, GroupName = owner.GetHashCode().ToString(), Margin = new Thickness(0, 0, 8, 0) };
            button.Checked += (s, e) => choose();
            panel.Children.Add(button);
            return button;
        }
    }
}
