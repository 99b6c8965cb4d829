using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// T0:投资操作-策略持仓
    /// </summary>
    public class QryStrategyHoldVM : ViewModelBase
    {
        /// <summary>
        /// This shared entry stands for "all strategies". Refresh recognises it by its CombiNo and
        /// then queries every holding.
        /// </summary>
        private static readonly RspStrategy StrategyFormatAll = new RspStrategy()
        {
            CombiName = "全部",
            CombiNo = "CombiNo-ALL"
        };
        private List<RspStrategy> strategyInfos;
        public List<RspStrategy> StrategyInfos
        {
            get { return strategyInfos; }
            set {
                // The setter changes the assigned list in place by inserting the "all" entry at
                // index 0. The Contains check stops it from being inserted twice when the same
                // list is assigned again.
                strategyInfos = value;

                if (strategyInfos != null && !strategyInfos.Contains(StrategyFormatAll))
                {
                    strategyInfos.Insert(0, StrategyFormatAll);
                }
                OnPropertyChanged("StrategyInfos");
            }
        }

        private RspStrategy selectedStrategy;
        public RspStrategy SelectedStrategy
        {
            get
            {
                return selectedStrategy;
            }
            set
            {
                // The previous CombiNo is saved before the field is overwritten, so a null
                // assignment can be undone. For example, if the previous selection was "A" and
                // null is assigned, "A" is selected again when the list still holds it. Otherwise
                // the first entry is selected, which is the "all" entry when the list came through
                // the StrategyInfos setter.
                string lastStrategyNo = this.SelectedStrategy?.CombiNo ?? string.Empty;
                selectedStrategy = value;
                OnPropertyChanged("SelectedStrategy");
                if (SelectedStrategy == null && this.StrategyInfos != null && this.StrategyInfos.Any() && !string.IsNullOrEmpty(lastStrategyNo))
                {
                    RspStrategy strategy = this.StrategyInfos.FirstOrDefault(s => s.CombiNo == lastStrategyNo);
                    selectedStrategy = strategy ?? this.StrategyInfos.FirstOrDefault();
                    OnPropertyChanged("SelectedStrategy");
                }
                // Holdings are always narrowed to the current traderId. If the selection is still
                // null here, for example on an empty list, the holdings are left as they are.
                if (SelectedStrategy != null)
                {
                    // Holdings are read from the client service for the selected CombiNo and kept
                    // only where TraderId equals the traderId field. Under "CTO" that field is an
                    // empty string, so only holdings with an empty TraderId match.
                    StrategyHolds = ClientService.GetInstance().GetStrategyHold(SelectedStrategy.CombiNo).Where(c => c.TraderId == traderId).ToList();
                }
            }
        }

        private List<RspStrategyHold> strategyHolds;

        public List<RspStrategyHold> StrategyHolds
        {
            get { return strategyHolds; }
            set {
                strategyHolds = value;
                OnPropertyChanged("StrategyHolds");
            }
        }

        object obj;

        private UserBase curUserBase;

        public QryStrategyHoldVM()
        {
            // obj is used only as the lock in UpateUI.
            obj = new object();
            ClientService.GetInstance().StrategyHoldNotify += StrategyHoldsRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;

            // Called here so the trader ID and the strategy list are loaded as soon as the view
            // model is built.
            RefreshTradeId();
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(Refresh);
            }
        }

        #region event handler

        private void StrategyHoldsRecv(List<RspStrategyHold> strategyholds)
        {
            // BeginInvoke queues the work on the dispatcher and returns at once. StrategyHolds is
            // first set to null, which raises its own change notification, before the new list is
            // assigned. When a strategy is selected, the payload is ignored and the holdings are
            // read again from the service for that strategy. Otherwise the payload itself is
            // filtered by traderId.
            Application.Current.Dispatcher.BeginInvoke( new Action(() =>
            {
                StrategyHolds = null;
                if (SelectedStrategy != null)
                {
                    StrategyHolds = ClientService.GetInstance().GetStrategyHold(SelectedStrategy.CombiNo).Where(c => c.TraderId == traderId).ToList();
                }
                else
                {
                    StrategyHolds = strategyholds.Where(c => c.TraderId == traderId).ToList();
                }
            
            }));
        }

        string traderId = null;
        public void UserChangedRecv(UserBase user)
        {
            RefreshTradeId();
        }

        private void RefreshTradeId()
        {
            UserBase curUser = ClientService.GetInstance().CurUserBase;
            // With no current user, the logged message is the only effect, and the trader ID and
            // UI stay unchanged.
            if(curUser == null)
            {
                NLogger.LogSysDebug(string.Format("RefreshTradeId - curUser is null"), "mtlog");
                return;
            }

            // 当登录用户没有交易ID，并且用户对象没有发生变化时，不刷新UI
            if (string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == curUserBase)
            {
                NLogger.LogSysDebug(string.Format("RefreshTradeId - traderID is null, old userBase is new, new Trader={0}, old Trader={1}", curUser.TraderID ?? "", curUserBase == null ? "" : curUserBase.AccountID), "mtlog");
                return;
            }

            // 之前有交易ID,并且用户对象没有发生变化 交易员ID没有变化，不刷新UI
            if (!string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == curUserBase && curUser.TraderID == traderId)
            {
                NLogger.LogSysDebug(string.Format("RefreshTradeId - traderID is old, old userBase is new, new Trader={0}, old Trader={1}, new user Account={2}", curUser.TraderID ?? "", curUserBase == null ? "" : curUserBase.AccountID, curUser.AccountID ?? ""), "mtlog");
                return;
            }

            // Under system version "CTO", traderId becomes an empty string. Otherwise it takes the
            // user's TraderID. Both the strategy lookup and every holding filter use this value.
            traderId = UserLoginMgr.GetInstance().SystemVersion == "CTO"?( "") :( curUser.TraderID);

            // UpateUI is queued, so RefreshTradeId returns before the strategies are reloaded.
            Application.Current.Dispatcher.BeginInvoke(new Action(UpateUI));
        }

        private void UpateUI()
        {
            lock (obj)
            {
                // The StrategyInfos setter puts the "all" entry first, so the selection made next
                // is that entry. Its setter then calls GetStrategyHold with the entry's CombiNo.
                StrategyInfos = UserLoginMgr.GetInstance().GetStrategysByTraderId(traderId);
                if (StrategyInfos != null && StrategyInfos.Any())
                {
                    SelectedStrategy = StrategyInfos.FirstOrDefault();
                }
            }
        }
        #endregion

        private void Refresh()
        {
            // The securities-business user is looked up once and passed to whichever query is
            // sent.
            UserBase userBase = ClientService.GetInstance().GetUserBaseByBusiType(BusiType.BusiSecu);

            // With no selection, or the "all" entry selected, an empty request asks for all
            // holdings. Otherwise the request carries the selected strategy's own CombiNo and
            // TraderId, not the traderId field.
            if(SelectedStrategy == null || SelectedStrategy.CombiNo == StrategyFormatAll.CombiNo)
            {
                ClientService.GetInstance().QryAllStrategyHold(new ReqQryField(), userBase);
            }
            else
            {
                ClientService.GetInstance().QryStrategyHold(new ReqQryField { CombiNo = SelectedStrategy.CombiNo, TraderId = SelectedStrategy.TraderId }, userBase);
            }
        }
    }
}
