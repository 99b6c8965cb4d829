using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// 组合网格参数设置: the boxes edit the algorithm's own parameters.
    /// </summary>
    public partial class ComboGridConfig : UserControl
    {
        public ComboGridConfig(ComboGrid grid)
        {
            InitializeComponent();
            DataContext = grid;
        }
    }
}
