using Prironor.Common.Public;

namespace Prironor.Plugin.Trade.ViewModel;

public partial class OrderInsertFastVm
{
    /// <summary>
    /// 上交所期权: its "&amp;" codes get no combo-shift choice.
    /// </summary>
    private const string ShangHaiOption = GlobalConstants.SHSEOPTEX;
}
