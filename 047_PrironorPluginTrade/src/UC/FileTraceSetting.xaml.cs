/*
 * Code-behind for a WPF user control whose constructor only builds the XAML-defined content; the
 * control holds no state and no logic of its own.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// FileTraceSetting.xaml 的交互逻辑
    /// </summary>
    public partial class FileTraceSetting : UserControl
    {
        #region 构造函数
        public FileTraceSetting()
        {
            InitializeComponent();
        }
        #endregion
    }
}
