using Prironor.Plugin.OptionStrategy.ViewModel;

namespace Prironor.Plugin.MultipleCombRiskManager.ViewModel
{
    /// <summary>
    /// 多组合风险管理：与风险管理窗口相同，为当前用户设置委托数据接口并登记账户
    /// </summary>
    public class MultipleCombRiskManagerViewModel : OptionRiskManagerViewModel
    {
    }
}
