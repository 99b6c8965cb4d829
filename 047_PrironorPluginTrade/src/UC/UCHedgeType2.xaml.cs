/*
 * Holds hedge settings as four dependency properties registered without metadata: a hedge type
 * code, a hedge model, a shift check state and a shift visibility. Each starts at its type's
 * default: '\0', the enum's zero value, null and Visible. No callbacks are registered, so changing
 * any of them runs no code in this class.
 */
using Prironor.DataModel.Common;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCHedgeType2.xaml 的交互逻辑
    /// </summary>
    public partial class UCHedgeType2 : UserControl
    {
        public static readonly DependencyProperty HedgeTypeProperty = DependencyProperty.Register("HedgeType", typeof(char), typeof(UCHedgeType2));
        public static readonly DependencyProperty HedgeModelProperty = DependencyProperty.Register("HedgeModel", typeof(HedgeModelType), typeof(UCHedgeType2));
        public char HedgeType
        {
            get { return (char)GetValue(HedgeTypeProperty); }
            set { SetValue(HedgeTypeProperty, value); }
        }
        public HedgeModelType HedgeModel
        {
            get { return (HedgeModelType)GetValue(HedgeModelProperty); }
            set { SetValue(HedgeModelProperty, value); }
        }

        /// <summary>
        /// bool? allows an unset null state besides true and false, and null is the starting value.
        /// </summary>
        public static readonly DependencyProperty ShiftCheckProperty = DependencyProperty.Register("ShiftCheck", typeof(bool?), typeof(UCHedgeType2));
        public bool? ShiftCheck
        {
            get { return (bool?)GetValue(ShiftCheckProperty); }
            set { SetValue(ShiftCheckProperty, value); }
        }

        /// <summary>
        /// Starts as Visible, because Visible is the zero value of the Visibility enum.
        /// </summary>
        public static readonly DependencyProperty ShiftVisiableProperty = DependencyProperty.Register("ShiftVisiable", typeof(Visibility), typeof(UCHedgeType2));
        public Visibility ShiftVisiable
        {
            get { return (Visibility)GetValue(ShiftVisiableProperty); }
            set { SetValue(ShiftVisiableProperty, value); }
        }

        public UCHedgeType2()
        {
            InitializeComponent();
        }
    }
}
