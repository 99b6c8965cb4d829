/*
 * Hosts the all-commands plugin view and binds it and its withdraw-all button to the view model
 * returned by CmdVm.GetInstance, so the view shows and acts on whatever state that instance holds.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Windows;
using Prironor.Plugin.TradeCmd.ViewModel;
using System.Windows.Controls;
using Prironor.CustomControls;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.Log;

namespace Prironor.Plugin.TradeCmd.View
{
    /// <summary>
    /// AllCmdView.xaml 的交互逻辑
    /// </summary>
    public partial class AllCmdView : PluginBase
    {
        public AllCmdView()
        {
            // InitializeComponent must run first so that the named button field exists before the
            // constructor sets its DataContext.
            InitializeComponent();
            
            //设置datacontext
            this.DataContext = CmdVm.GetInstance();

            //添加命令
            this.btnWithdrawAll.DataContext = this.DataContext;
        }
    }
}
