using HSUCF.WPF.Controls;

namespace CombCommandEditor
{
    /// <summary>
    /// 导入的组合指令：选中后按组合下单
    /// </summary>
    public partial class CombCmdView : HsWindow
    {
        public CombCmdView()
        {
            InitializeComponent();
        }
    }
}
