using HSUCF.WPF.Controls;

namespace OrderSync
{
    /// <summary>
    /// 指令的委托和成交
    /// </summary>
    public partial class CmdEntrustView : HsWindow
    {
        public CmdEntrustView(string cmdId)
        {
            InitializeComponent();
            CmdEntrustViewModel vm = new CmdEntrustViewModel(cmdId);
            this.DataContext = vm;
            this.Title = cmdId;
            this.Loaded += (s, e) => vm.LoadedCommand.Execute(null);
            this.Closed += (s, e) => vm.UnLoadedCommand.Execute(null);
        }
    }
}
