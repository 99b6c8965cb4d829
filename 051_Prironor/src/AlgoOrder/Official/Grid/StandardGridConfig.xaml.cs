using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// 标准网格参数设置: the boxes edit the algorithm's own parameters.
    /// </summary>
    public partial class StandardGridConfig : UserControl
    {
        public StandardGridConfig(StandardGrid grid)
        {
            InitializeComponent();
            DataContext = grid;
        }
    }
}
