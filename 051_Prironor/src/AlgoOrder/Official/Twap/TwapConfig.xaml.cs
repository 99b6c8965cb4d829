/*
 * Hosts the TWAP settings panel and, when given an order, binds that order as its data context so
 * edits reach it.
 */
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Twap
{
    public partial class TwapConfig : UserControl
    {
        public TwapConfig()
        {
            InitializeComponent();
        }

        public TwapConfig(TwapOrder twap)
            : this()
        {
            // 初始化
            this.DataContext = twap;
        }
    }
}
