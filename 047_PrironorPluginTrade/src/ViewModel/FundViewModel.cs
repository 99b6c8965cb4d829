/*
 * Holds the fund balance rows shown for one account in a WPF trading view and keeps them in step
 * with the client service singleton. The constructor takes the service's current user, loads that
 * user's rows through GetBalance, then Init subscribes to the service's fund-reply and user-change
 * events. A user change clears and reloads the list, while each fund reply adds or replaces one
 * row on the UI dispatcher. The refresh command only sends a query, so new data reaches the list
 * through the reply handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    internal class FundViewModel : ViewModelBase
    {
        /// <summary>
        /// 账户集合
        /// </summary>
        private ObservableCollection<UserBase> bindUserBases;
        /// <summary>
        /// 账户集合
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return bindUserBases;
            }
            set
            {
                bindUserBases = value;
            }
        }
        /// <summary>
        /// 绑定账号
        /// </summary>
        public UserBase BindUserBase
        {
            get
            {
                return GetValue(() => BindUserBase);
            }
            set
            {
                SetValue(() => BindUserBase, value);
            }
        }
        /// <summary>
        /// 资金数据集合
        /// </summary>
        public ObservableCollection<RspFutuQryFund> FundLst
        {
            get
            {
                return GetValue(() => FundLst);
            }
            set
            {
                SetValue(() => FundLst, value);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FundViewModel()
        {
            // The bound user is set before the list exists, but OnUserChanged returns early on a
            // null list, so the list must be created on the next line before the initial load
            // runs.
            this.BindUserBase = ClientService.GetInstance().CurUserBase;
            this.FundLst = new ObservableCollection<RspFutuQryFund>();
            OnUserChanged(this.BindUserBase);
            this.Init();
        }

        /// <summary>
        /// 用户变更
        /// </summary>
        /// <param name="c"></param>
        public void OnUserChanged(UserBase c)
        {
            // A null user or list leaves the current rows untouched instead of clearing them.
            if (c == null || this.FundLst == null) return;
            if (this.FundLst.Count > 0) this.FundLst.Clear();
            this.BindUserBase = c;
            // GetBalance chooses the data source, so the root login gets the service's full fund
            // info and any other user gets only its own list.
            foreach(var f in this.GetBalance(c)) this.FundLst.Add(f);
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                // Each get returns a new command that does nothing when executed.
                return new RelayCommand(() => {});
            }
        }

        /// <summary>
        /// 资金查询返回
        /// </summary>
        public void OnRspFutuQryFund(RspFutuQryFund b, UserBase e)
        {
            if (b == null || b.FundAccount == null || this.FundLst == null) return;
            // A reply is kept when its account equals the bound account, or when the bound
            // account, lowercased, is the root login name, which accepts every account; for
            // example, bound "A1" drops a reply for "B2".
            if (b.FundAccount != this.BindUserBase.AccountID && this.BindUserBase.AccountID.ToLower() != MtGlobalDef.ROOT_LOGIN_NAME)
                return;

            // Rows are keyed by account plus money type; a reply whose key is already listed
            // replaces that row with the newer balance.
            var sd1 = this.FundLst.FirstOrDefault(p => p.FundAccount == b.FundAccount && p.MoneyType == b.MoneyType);
            if (sd1 == null)
            {
                // Invoke blocks until the UI thread has added the row, so collection change events
                // reach bound views on the thread that owns them.
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => {
                    this.FundLst.Add(b);
                }));
            }
            else
            {
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => {
                    // The index is looked up again on the UI thread; if the row was removed in the
                    // meantime, IndexOf gives -1 and the reply is dropped.
                    int idx = this.FundLst.IndexOf(sd1);
                    if (idx >= 0) this.FundLst[idx] = b;
                }));
            }
        }

        /// <summary>
        /// 点击刷新按钮
        /// </summary>
        public ICommand RefreshBalanceCommand
        {
            get
            {
                return new RelayCommand<object>(OnRefreshBalance);
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        protected virtual void Init()
        {
            // Removing each handler before adding it means a second Init call on the same instance
            // still leaves one subscription per event, not two.
            ClientService.GetInstance().RspFutuQryFundNotify -= OnRspFutuQryFund;
            ClientService.GetInstance().RspFutuQryFundNotify += OnRspFutuQryFund;
            ClientService.GetInstance().UserChangeNotify -= OnUserChanged;
            ClientService.GetInstance().UserChangeNotify += OnUserChanged;
        }

        /// <summary>
        /// 获取资金列表
        /// </summary>
        protected virtual List<RspFutuQryFund> GetBalance(UserBase c)
        {
            // This comparison is case-sensitive, unlike the lowercased check in OnRspFutuQryFund.
            if (c.AccountID == MtGlobalDef.ROOT_LOGIN_NAME) return ClientService.GetInstance().GetFutuFundInfo();
            else return ClientService.GetInstance().GetFutuFundListByUserBase(c);
        }

        /// <summary>
        /// 查询资金
        /// </summary>
        protected virtual void QueryFunds()
        {
            // 多账户查询
            var req = new ReqQryField();
            req.QueryMode = '1';
            req.RequestNum = 500;
            // Any result of this call is ignored; rows change only when RspFutuQryFundNotify
            // reaches OnRspFutuQryFund.
            ClientService.GetInstance().QryFunds(req);
        }

        /// <summary>
        /// 点击刷新按钮
        /// </summary>
        private void OnRefreshBalance(object c)
        {
            // The command parameter is not used.
            QueryFunds();
        }
    }
}
