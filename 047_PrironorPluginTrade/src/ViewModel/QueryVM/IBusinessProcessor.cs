using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 成交合计处理：重置全部成交后逐笔合并推送的成交
    /// </summary>
    public interface IBusinessProcessor
    {
        void AddBusiness(RspQryBusiness business);

        void ResetBusinessDatas(List<RspQryBusiness> businesses);
    }
}
