/*
 * Drives a currency-exchange panel: it picks an account, sends swap-record and fund queries
 * through the shared ClientService singleton, and folds the responses back into bindable
 * properties and the SwapInfoList collection. The constructor subscribes four response handlers
 * and UnLoaded removes them, so the handlers run only between construction and unload. Load,
 * account switch, submit, cancel and refresh each issue requests for BindUserBase. Successful
 * submit or cancel replies trigger a fresh swap query and fund query, so the list and EnableMoney
 * are rebuilt from server replies rather than edited locally.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 结汇
    /// </summary>
    public class ExchangeRateVM : ValidationData
    {
        /// <summary>
        /// Swap records shown in the grid, keyed by SerialNo; filled only by RspSwapQryReceive and
        /// cleared on account switch.
        /// </summary>
        public ObservableCollection<RspSwapQry> SwapInfoList { get; set; }

        public Prironor.DataModel.Common.UserBase _bindUserBase;

        /// <summary>
        /// 当前选中的账号
        /// </summary>
        public Prironor.DataModel.Common.UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set { _bindUserBase = value; NotifyPropertyChange("BindUserBase"); }
        }

        /// <summary>
        /// Set only from FuSwapBalance of an RMB fund reply for the bound account, and reset to 0
        /// on account switch.
        /// </summary>
        public double _enableMoney;//可用

        /// <summary>
        /// 账号可换汇资金
        /// </summary>
        public double EnableMoney
        {
            get { return _enableMoney; }
            set { _enableMoney = value; NotifyPropertyChange("EnableMoney"); }
        }

        /// <summary>
        /// Copied into a new list at construction, so it holds the users the service knew at that
        /// moment.
        /// </summary>
        public List<Prironor.DataModel.Common.UserBase> BindUserBases { get; set; }

        public ExchangeRateVM()
        {
            SwapInfoList = new ObservableCollection<RspSwapQry>();
            EnableMoney = 0;
            BindUserBases = new List<Prironor.DataModel.Common.UserBase>(ClientService.GetInstance().GetAllUsers());
            Prironor.DataModel.Common.UserBase currentuser = ClientService.GetInstance().CurUserBase;

            // Prefer the entry whose AccountID matches the service's current user; otherwise fall
            // back to the first user, which is null when the list is empty.
            if (currentuser != null)
            {
                var master = BindUserBases.FirstOrDefault(p => p.AccountID == currentuser.AccountID);
                if (master != null)
                {
                    BindUserBase = master;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }

            // Handlers are attached once here, not in Loaded, so after UnLoaded detaches them this
            // instance stops receiving responses even if the view loads again.
            ClientService.GetInstance().RspFutuQryFundNotify += new Action<RspFutuQryFund, UserBase>(RspFutuQryFundReceive);
            ClientService.GetInstance().RspSwapCancelNotify += new Action<RspSwapCancel>(RspSwapCancelReceive);
            ClientService.GetInstance().RspSwapQryNotify += new Action<RspSwapQry>(RspSwapQryReceive);
            ClientService.GetInstance().RspSwapActionNotify += new Action<RspSwapAction>(RspSwapActionReceive);
        }

        public ICommand SwitchFundAccountCommand//帐户切换事件
        {
            get
            {
                // The command parameter is expected to be a UserBase; any other value is ignored.
                return new RelayCommand<object>((user) =>
                {
                    Prironor.DataModel.Common.UserBase c = user as Prironor.DataModel.Common.UserBase;
                    if (c != null)
                        this.switchAccount(c);
                });
            }
        }

        /// <summary>
        /// Clears the shown state first so the previous account's data disappears before replies
        /// arrive, then re-queries. Requests go to BindUserBase rather than the argument, so the
        /// selection binding must already have updated BindUserBase when this runs.
        /// </summary>
        public void switchAccount(Prironor.DataModel.Common.UserBase user)
        {
            this.EnableMoney = 0;

            SwapInfoList.Clear();

            ReqSwapQry ReqSwapQry = new ReqSwapQry();

            ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);

            ReqQueryFund(BindUserBase);
        }

        public ICommand LoadedCommand
        {
            get { return new RelayCommand(new Action(Loaded)); }
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        private void Loaded()
        {
            // Same queries as an account switch, but existing rows and EnableMoney are left in
            // place.
            ReqSwapQry ReqSwapQry = new ReqSwapQry();

            ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);

            ReqQueryFund(BindUserBase);
        }

        private double _ocureBalance;//换汇金额 

        public ICommand UnLoadedCommand
        {
            get { return new RelayCommand(new Action(UnLoaded)); }
        }

        /// <summary>
        /// 卸载事件
        /// </summary>
        private void UnLoaded()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            // Removing with freshly built delegates works because C# delegate equality compares
            // target and method, so these match the ones added in the constructor.
            ClientService.GetInstance().RspFutuQryFundNotify -= new Action<RspFutuQryFund, UserBase>(RspFutuQryFundReceive);
            ClientService.GetInstance().RspSwapCancelNotify -= new Action<RspSwapCancel>(RspSwapCancelReceive);
            ClientService.GetInstance().RspSwapQryNotify -= new Action<RspSwapQry>(RspSwapQryReceive);
            ClientService.GetInstance().RspSwapActionNotify -= new Action<RspSwapAction>(RspSwapActionReceive);
        }

        /// <summary>
        /// 换汇金额
        /// </summary>
        public double OcureBalance
        {
            get { return _ocureBalance; }
            set
            {
                _ocureBalance = value;
                NotifyPropertyChange("OcureBalance");
            }
        }

        public ICommand OKCommand
        {
            get
            {
                return new RelayCommand(new Action(OK));
            }
        }

        /// <summary>
        /// 提交换汇申请
        /// </summary>
        private void OK()
        {
            // Only exactly zero is rejected, with a message joined from two resource strings; the
            // amount is not compared with EnableMoney here.
            if (OcureBalance == 0)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("TransactionAmountEmpty") + ResourceUtility.LoadString("TransferInAmount"));
                return;
            }

            ReqSwapAction ReqSwapAction = new ReqSwapAction();
            ReqSwapAction.AskBalance = this.OcureBalance;
            // Fixed flag and type codes sent with every submission from this panel.
            ReqSwapAction.FuswapFlag = '1';
            ReqSwapAction.FuswapType = '3';

            // No local update follows; the outcome arrives through RspSwapActionReceive.
            ClientService.GetInstance().ReqSwapAction(ReqSwapAction, this.BindUserBase);
        }

        /// <summary>
        /// 撤销记录
        /// </summary>
        public ICommand CancelCommand
        {
            get { return new RelayCommand<RspSwapQry>(new Action<RspSwapQry>(Cancel)); }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        private void Cancel(RspSwapQry c)
        {
            // Cancels the grid's current SelectedSwapInfo; the command argument c is not
            // consulted, so nothing happens until a row is selected.
            if (SelectedSwapInfo == null)
            {
                return;
            }

            // The cancel request is built from the RspSwapCancel type and carries only the
            // SerialNo of the selected record.
            RspSwapCancel CancelCommand = new RspSwapCancel();
            CancelCommand.SerialNo = SelectedSwapInfo.SerialNo;

            ClientService.GetInstance().ReqSwapCancel(CancelCommand, this.BindUserBase);
        }

        public ICommand QryCommand//查询换汇记录
        {
            get { return new RelayCommand(new Action(QryOrder)); }
        }

        /// <summary>
        /// 查询换汇记录
        /// </summary>
        private void QryOrder()
        {
            ReqSwapQry ReqSwapQry = new ReqSwapQry();

            ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);
        }

        /// <summary>
        /// 选中的换汇信息
        /// </summary>
        private RspSwapQry _selectedSwapInfo;

        /// <summary>
        /// 选中的换汇信息
        /// </summary>
        public RspSwapQry SelectedSwapInfo
        {
            get { return _selectedSwapInfo; }
            set { _selectedSwapInfo = value; NotifyPropertyChange("SelectedSwapInfo"); }
        }

        public ICommand RefreshSwapInfoCommand//刷新换汇条件表格
        {
            get { return new RelayCommand(new Action(RefreshSwapInfo)); }
        }

        /// <summary>
        /// 刷新换汇条件表格
        /// </summary>
        private void RefreshSwapInfo()
        {
            ReqSwapQry ReqSwapQry = new ReqSwapQry();

            ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);
        }

        /// <summary>
        /// 资金查询应答事件
        /// </summary>
        /// <param name="value"></param>
        /// <param name="user"></param>
        public void RspFutuQryFundReceive(RspFutuQryFund value, Prironor.DataModel.Common.UserBase user)
        {
            // Replies tagged with a user other than BindUserBase are dropped, so a late reply for
            // a previous account cannot overwrite EnableMoney.
            if (BindUserBase != user)
            {
                return;
            }

            //应答数据为空
            if (value == null || string.IsNullOrWhiteSpace(value.FundAccount) || value.MoneyType != "RMB")
            {
                return;
            }

            // Only RMB rows with a non-blank FundAccount get here; FuSwapBalance becomes the
            // displayed exchangeable amount.
            this.EnableMoney = value.FuSwapBalance;//换汇金额
        }

        /// <summary>
        /// 撤销响应
        /// </summary>
        public void RspSwapCancelReceive(RspSwapCancel value)
        {
            if (value == null)
            {
                return;
            }

            // ErrorNo 0 means success: log it and re-query both swap records and funds so the row
            // status and balance reflect the cancellation; otherwise only the server's ErrorInfo
            // is logged.
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString(DataModel.Const.CmBankConstant.Retreated), "");
                ReqSwapQry ReqSwapQry = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);
                ReqQueryFund(BindUserBase);
            }
            else
            {
                NLogger.LogBusiError(value.ErrorInfo, "");
            }
        }

        /// <summary>
        /// 换汇查询应答
        /// </summary>
        public void RspSwapQryReceive(RspSwapQry value)
        {
            // Records without a positive SerialNo are ignored, so they never enter the list or
            // match an existing row.
            if (value == null || value.SerialNo <= 0)
            {
                return;
            }
            // List changes are posted to the WPF dispatcher so the bound ObservableCollection is
            // modified on the UI thread; BeginInvoke does not wait, so the update happens after
            // this method returns.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (SwapInfoList.Count() == 0)
                {
                    SwapInfoList.Add(value);
                }
                else
                {
                    // Merge by SerialNo: an unseen record is inserted at index 0 (item.Count() is
                    // 0 in that branch), so newly arrived rows appear on top, while a known record
                    // has its fields overwritten in place. E.g. a reply with SerialNo 7 already
                    // listed updates that row's FuswapStatus and AskBalance instead of adding a
                    // duplicate.
                    var item = SwapInfoList.Where(o => o.SerialNo == value.SerialNo);

                    if (item.Count() == 0)
                    {
                        SwapInfoList.Insert(item.Count(), value);
                    }
                    else
                    {
                        // item is a lazy query, so each ToList re-runs it over SwapInfoList;
                        // SerialNo is written back unchanged, so every run finds the same first
                        // match.
                        item.ToList()[0].FundAccount = value.FundAccount;
                        item.ToList()[0].InitDate = value.InitDate;
                        item.ToList()[0].CurrDate = value.CurrDate;
                        item.ToList()[0].FuswapTime = value.FuswapTime;
                        item.ToList()[0].SerialNo = value.SerialNo;
                        item.ToList()[0].FuswapFlag = value.FuswapFlag;
                        item.ToList()[0].FuswapType = value.FuswapType;
                        item.ToList()[0].AskBalance = value.AskBalance;
                        item.ToList()[0].FuswapStatus = value.FuswapStatus;
                    }
                }
            }));
        }

        /// <summary>
        /// 换汇处理应答
        /// </summary>
        public void RspSwapActionReceive(RspSwapAction value)
        {
            if (value == null)
            {
                return;
            }

            // The success message comes from a resource key; both queries are refreshed so the new
            // request appears in the list and the exchangeable balance is reloaded.
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString(DataModel.Const.CmBankConstant.ConvertedSucceeded), "");
                ReqSwapQry ReqSwapQry = new ReqSwapQry();
                ClientService.GetInstance().ReqSwapQry(ReqSwapQry, this.BindUserBase);
                ReqQueryFund(BindUserBase);
            }
            else
            {
                NLogger.LogBusiError(value.ErrorInfo, "");
            }
        }

        /// <summary>
        /// Shared fund-query helper; a null account, possible when no users exist, sends nothing.
        /// </summary>
        private void ReqQueryFund(UserBase c)
        {
            if (c == null)
            {
                return;
            }

            ReqQryField ReqQryField = new ReqQryField();

            ClientService.GetInstance().QryFunds(ReqQryField, c);
        }
    }
}
