/*
 * Modal help window that fills the CoveredTips rich text box with a bold heading followed by two
 * term and explanation pairs, and closes when its button is clicked. PlaceOrderLightlyComponent
 * opens it with ShowDialog when the covered option is checked.
 */
using HSUCF.WPF.Controls;

namespace OptionsTradingInfo
{
    /// <summary>
    /// CoveredTipsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CoveredTipsWindow : HsWindow
    {
        public CoveredTipsWindow()
        {
            // InitializeComponent must run first, because CoveredTips is created from the XAML and
            // is null until then.
            InitializeComponent();

            //设置tags数据
            var tags = System.Windows.SystemFonts.MessageFontWeight;
            // Only the heading run takes the system message font weight; the other runs keep the
            // box's default weight.
            var para = new System.Windows.Documents.Paragraph();

            para.Inlines.Add(new System.Windows.Documents.Run() { Text = "备兑", FontWeight = tags });
            System.Windows.Documents.Paragraph para1 = new System.Windows.Documents.Paragraph();
            para1.Inlines.Add(new System.Windows.Documents.Run() { Text = "备兑开仓" });

            System.Windows.Documents.Paragraph para2 = new System.Windows.Documents.Paragraph();
            para2.Inlines.Add(new System.Windows.Documents.Run() { Text = "指在拥有足额标的证券的基础上，在先行锁定该标的物的情况下，备兑卖出相应数量的认购期权合约。此时卖方以标的物作为抵押，而不用再缴纳现金保证金。" });

            System.Windows.Documents.Paragraph para3 = new System.Windows.Documents.Paragraph();
            para3.Inlines.Add(new System.Windows.Documents.Run() { Text = "备兑平仓" });

            System.Windows.Documents.Paragraph para4 = new System.Windows.Documents.Paragraph();
            para4.Inlines.Add(new System.Windows.Documents.Run() { Text = "指买入平仓对应的期权合约，对冲备兑卖出持仓（义务仓）。平仓后，释放出抵押标的物。" });
            // Blocks render in the order they are appended: heading, first term, its explanation,
            // second term, its explanation.
            CoveredTips.Document.Blocks.Add(para);
            CoveredTips.Document.Blocks.Add(para1);
            CoveredTips.Document.Blocks.Add(para2);
            CoveredTips.Document.Blocks.Add(para3);
            CoveredTips.Document.Blocks.Add(para4);
        }

        private void HsButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
