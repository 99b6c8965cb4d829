/*
 * Modal help window that writes a bold FOK heading and a one-paragraph explanation into the
 * FokTips rich text box, and closes when its button is clicked. PlaceOrderLightlyComponent shows
 * it with ShowDialog when the FOK option is checked.
 */
using HSUCF.WPF.Controls;
using System.Windows;

namespace OptionsTradingInfo
{
    /// <summary>
    /// FokTipsWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FokTipsWindow : HsWindow
    {
        public FokTipsWindow()
        {
            InitializeComponent();

            //设置tags数据
            FontWeight tags = SystemFonts.MessageFontWeight;
            System.Windows.Documents.Paragraph para = new System.Windows.Documents.Paragraph();
            para.Inlines.Add(new System.Windows.Documents.Run() { Text = "FOK指令", FontWeight = tags });
            System.Windows.Documents.Paragraph para1 = new System.Windows.Documents.Paragraph();
            para1.Inlines.Add(new System.Windows.Documents.Run() { Text = "也称全部成交否则取消指令，是指所下委托单要么全部成交，如果市场不能满足交易者输入的数量，则立即取消。" });


            // The heading is added first so it renders above the explanation.
            FokTips.Document.Blocks.Add(para);
            FokTips.Document.Blocks.Add(para1);
        }

        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
