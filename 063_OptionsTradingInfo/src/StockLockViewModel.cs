using System.Collections.ObjectModel;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 备兑证券锁定: the stock account's holding of every option underlying; what it may still
    /// lock is its available amount.
    /// </summary>
    public class StockLockViewModel : ViewModelBase
    {
        public ObservableCollection<StockLockModel> CoveredStockHoldColletcion { get { return GetValue(() => CoveredStockHoldColletcion); } set { SetValue(() => CoveredStockHoldColletcion, value); } }

        public StockLockViewModel()
        {
            CoveredStockHoldColletcion = new ObservableCollection<StockLockModel>();
            foreach (string stockCode in TradeUtility.getInstance().GetOptionType())
            {
                CommonHoldTable hold = TradeUtility.getStockInstance().GetStockTradeHoldSingle(stockCode);
                CoveredStockHoldColletcion.Add(new StockLockModel
                {
                    StockCode = stockCode,
                    StockName = hold.OptionName,
                    TotalAmount = hold.HoldAmount,
                    MaxLockAmount = hold.EnableAmount
                });
            }
        }
    }
}
