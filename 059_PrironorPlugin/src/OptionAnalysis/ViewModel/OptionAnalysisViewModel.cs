namespace Prironor.Plugin.OptionAnalysis.ViewModel
{
    using HSQC;
    using HSUCF.WPF.Core;
    using Prironor.Adapter;
    using Prironor.Business.Core.Services;

    /// <summary>
    /// 期权分析窗口的视图模型：与期权策略窗口一样，为当前登录用户设置组件的委托数据接口
    /// </summary>
    public class OptionAnalysisViewModel : ViewModelBase
    {
        public OptionAnalysisViewModel()
        {
            HSQCContext.EntrustData.SetDataApi(new OptionAdapter(ClientService.GetInstance().CurUserBase));
        }
    }
}
