/*
 * Manages one shared quote detail window. The static InitData fills it for a product and shows it,
 * and creates it on first use with the main window as its owner. ShowQuote writes the snapshot
 * name and last price into the header and passes the product and simplified market code to the
 * description control. Radio buttons switch between the description and analysis panels by their
 * Tag text.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote;
using QUABERIX.Core;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     QuaberixF10.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixF10
    {
        /// <summary>
        /// The Closed handler clears this field, so a closed window is never reused and the next
        /// request builds a new one.
        /// </summary>
        private static QuaberixF10 _instance;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuaberixF10()
        {
            InitializeComponent();
        }

        private static QuaberixF10 Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                {
                    _instance = new QuaberixF10();
                    _instance.Owner = QuaberixContext.MainWidow;
                    _instance.Closed += (sender, e) => _instance = null;
                }
                return _instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitData(string product, string market)
        {
            // The market code is simplified once here, and that form is used for both the snapshot
            // and the description lookup.
            Instance.ShowQuote(product, QuoteUtil.SimplifyHqTypeCode(market));
            Instance.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowQuote(string product, string marketCode)
        {
            var snap = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshot(product, marketCode, null, null);
            // Without a snapshot, only the raw product code is shown. Otherwise the text reads
            // like "Name（600000.SH）" with full-width brackets.
            name.Text = snap == null ? product : string.Format("{0}（{1}.{2}）", snap.Name, snap.ProdCode, marketCode);
            // The "f2" format gives two decimals, so 12.3 becomes "12.30".
            price.Text = snap == null ? string.Empty : snap.LastPrice.ToString("f2");

            description.InitData(product, marketCode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RadioButtonBase_OnChecked(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null)
                return;
            // string.Concat turns a null Tag into an empty string, which falls to the default case
            // and changes nothing.
            var s = string.Concat(radioButton.Tag);
            switch (s)
            {
                case "简介":
                    description.Visibility = Visibility.Visible;
                    analysis.Visibility = Visibility.Hidden;
                    break;
                case "基本面":
                    description.Visibility = Visibility.Hidden;
                    analysis.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
    }
}
