using System.Collections.Generic;
using CommonDataInterfaceCenter;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 当日委托 of the option account: the same two grids as CapitalStockViewModel, under its own
    /// page id; cancels go to the option account.
    /// </summary>
    public class CurrentDayEntrustInfoViewMode : CapitalStockViewModel
    {
        public CurrentDayEntrustInfoViewMode()
        {
            currentHandleId = "CurrentDayEntrustInfoViewMode";
        }

        /// <summary>
        /// Loads the orders again, after the option account changed.
        /// </summary>
        public void InitPage()
        {
            RefreshClick();
        }

        public new Dictionary<int, CommonWithdrawReturn> CancelEntrust(List<CommonOptionWithdrawParameter> withdrawList)
        {
            return TradeUtility.getInstance().OptionWithdraw(withdrawList);
        }
    }
}
