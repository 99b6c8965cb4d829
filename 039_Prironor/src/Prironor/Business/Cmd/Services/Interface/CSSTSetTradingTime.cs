using Prironor.Business.Core.Services;
using Prironor.DataModel.TradeCmd;

namespace Prironor.Business.Cmd.Services.Interface
{
    /// <summary>
    /// 修改交易时段
    /// </summary>
    public class CSSTSetTradingTime
    {
        /// <summary>
        /// 交易开始时间戳
        /// </summary>
        public int BeginTime = 0;

        /// <summary>
        /// 交易结束时间戳
        /// </summary>
        public int EndTime = 0;

    }
}
