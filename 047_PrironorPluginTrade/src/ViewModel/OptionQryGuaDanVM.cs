/*
 * Keeps a WPF grid of working orders in step with order pushes from ClientService for one chosen
 * user and trader, and drives cancelling, price changes, timed auto-withdrawal and Excel import
 * and export for those orders. TraderNotify picks the user and trader and reloads the grid from a
 * ClientService snapshot. After that, OrderNotify pushes pass the same user and trader filter in
 * ExecInMainThread and are inserted or removed by Key, which keeps the list in descending Key
 * order. Every change is made on the dispatcher and ends with CalcLvTotalMoney refreshing the two
 * totals. Each cancel path ends in ExWithdraw, which tags its request with qryRequestId so that
 * RspWithdrawRecv logs failures for this model's own requests only. Event subscriptions are made
 * in the constructor and in LoadCommand, and dropped in OnUnload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 期指挂单视图模型
    /// </summary>
    public class OptionQryGuaDanVM : ViewModelBase
    {
        /// <summary>
        /// 合约代码/合约名称的映射表
        /// </summary>
        /// <remarks>
        /// 用于导出
        /// </remarks>
        private List<KeyValuePair<string, string>> listMapping;
        private object lock_GuaDanList = new object();
        /// <summary>
        /// Trader filter for incoming orders. Blank means no trader filter. TraderNotify is the
        /// only place it is set, always together with _curUser.
        /// </summary>
        private string _traderID;

        /// <summary>
        /// 当前用户
        /// </summary>
        private UserBase _curUser;

        public RspQryOrder selectOrder;

        /// <summary>
        /// 撤单请求号
        /// </summary>
        private int qryRequestId;

        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionQryGuaDanVM()
        {
            // The collection is created before the ClientService events are hooked, so a push that
            // arrives right away already has a list to change.
            GuaDanList = new ObservableCollection<RspQryOrder>();

            // This value stays the same for the model's whole lifetime. Every ReqWithdrawField
            // built in ExWithdraw carries it as RequestID, and RspWithdrawRecv compares against it
            // to pick out responses to this model's own cancels.
            qryRequestId = -10001;

            // The same handlers are hooked again in LoadCommand, which removes them first, so
            // loading the view after construction still leaves one subscription per handler.
            ClientService.GetInstance().OrderNotify += OrderNotify;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
        }

        /// <summary>
        /// 挂单列表
        /// </summary>
        public ObservableCollection<RspQryOrder> GuaDanList { get; set; }

        private int _totalEntrustAmount;
        /// <summary>
        /// 委托总量
        /// </summary>
        public int TotalEntrustAmount
        {
            get
            {
                return _totalEntrustAmount;
            }
            set
            {
                // PropertyChanged is raised only on a real change. Repeated recalculations that
                // give the same sum do not refresh the binding.
                if (_totalEntrustAmount != value)
                {
                    _totalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }

        private int _totalBusinessAmount;
        /// <summary>
        /// 成交总量
        /// </summary>
        public int TotalBusinessAmount
        {
            get
            {
                return _totalBusinessAmount;
            }
            set
            {
                // Same rule as TotalEntrustAmount: no notification when the recomputed sum is
                // unchanged.
                if (_totalBusinessAmount != value)
                {
                    _totalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }

        private void OrderNotify(RspQryOrder c)
        {
            // The filtering in ExecInMainThread runs on whatever thread raised the event. Only the
            // change to the list is sent to the dispatcher.
            ExecInMainThread(c);
        }

        private void ExecInMainThread(RspQryOrder item)
        {
            // Until TraderNotify has picked a user, every push is dropped. The later reload in
            // TraderNotify takes the current orders from ClientService instead.
            if (_curUser == null)
            {
                return;
            }

            // With no trader filter, a user whose AccountID is ConstDef.AccountNoAll accepts
            // orders from every account. Any other user accepts only orders whose user key equals
            // its own.
            if (string.IsNullOrWhiteSpace(_traderID) && _curUser.AccountID != ConstDef.AccountNoAll && _curUser.GetUserKey() != item.GetUserKey())
            {
                return;
            }

            // With a trader filter, the order's TraderId must match first, and then the same
            // account rule as above applies.
            if (!string.IsNullOrWhiteSpace(_traderID))
            {
                if (item.TraderId != _traderID)
                {
                    return;
                }

                if (_curUser.AccountID != ConstDef.AccountNoAll && _curUser.GetUserKey() != item.GetUserKey())
                {
                    return;
                }
            }

            // The bound ObservableCollection is changed only inside this queued dispatcher action.
            // BeginInvoke returns at once, so the filter thread never waits on the UI.
            Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate
                {
                    // The list is kept in descending Key order. The walk stops at the first row
                    // whose key is smaller (insert before it) or equal (the same order). Example:
                    // keys [9,7,4] and a working order with key 5 reach i=2, where 5>4, giving
                    // [9,7,5,4]. A final-state push with key 7 stops at i=1 and removes that row.
                    for (int i = 0; i < GuaDanList.Count; i++)
                    {
                        if (item.Key > GuaDanList[i].Key)
                        {
                            // A final-state order with a key the list doesn't contain is never
                            // added. Totals are still recomputed.
                            if (!item.IsFinalState)
                            {
                                GuaDanList.Insert(i, item);
                            }
                            CalcLvTotalMoney();
                            return;
                        }
                        else if (item.Key == GuaDanList[i].Key)
                        {
                            // Only a final state removes an existing row. A non-final push with a
                            // known key leaves the list as it is.
                            if (item.IsFinalState)
                            {
                                GuaDanList.RemoveAt(i);
                            }
                            CalcLvTotalMoney();
                            return;
                        }
                    }

                    // Reached when the list is empty or the new key is smaller than every key in
                    // it, so appending at the end keeps the descending order.
                    if (!item.IsFinalState)
                    {
                        GuaDanList.Add(item);
                    }
                    CalcLvTotalMoney();
                }
            ));
        }

        /// <summary>
        /// 交易员信息更新通知
        /// </summary>
        /// <param name="obj"></param>
        internal void TraderNotify(UserBase obj)
        {
            // Compares by reference. Passing the same user object again does nothing, even if its
            // TraderID has changed since.
            if (obj == _curUser)
            {
                return;
            }

            // A null user or one without an account empties the grid and drops the current user,
            // so the same user coming back reloads; the trader stays as it was.
            if (obj == null || string.IsNullOrWhiteSpace(obj?.AccountID))
            {
                _curUser = null;
                GuaDanList.Clear();
                return;
            }

            if (string.IsNullOrWhiteSpace(obj.TraderID) && obj == _curUser)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(obj.TraderID) && obj == _curUser && obj.TraderID == _traderID)
            {
                return;
            }

            // Both are stored before the reload is queued, so pushes filtered from now on already
            // use the new user and trader.
            _traderID = obj.TraderID;
            _curUser = obj;

            List<RspQryOrder> AllItemList = null;
            // The all-accounts user gets every order for the trader. Any other user gets only the
            // orders ClientService links to that user and trader.
            if (_curUser?.AccountID == ConstDef.AccountNoAll)
            {
                AllItemList = ClientService.GetInstance().GetAllOrders(_traderID);
            }
            else
            {
                AllItemList = ClientService.GetInstance().GetOrderByUserBase(_curUser, _traderID);
            }
            // The snapshot is filtered again on the calling thread, keeping only working orders
            // that belong to this user (or all of them for AccountNoAll). The dispatcher action
            // then only has to swap the contents.
            AllItemList = AllItemList.Where(c => (_curUser.AccountID == ConstDef.AccountNoAll || c.GetUserKey() == _curUser.GetUserKey()) && !c.IsFinalState).ToList();

            Application.Current.Dispatcher.BeginInvoke(new Action(
                delegate
                {
                    GuaDanList.Clear();
                    // Each item goes to the front, so the grid shows the snapshot reversed. For
                    // example, keys 1,2,3 come out as 3,2,1, the descending order
                    // ExecInMainThread's insert walk expects when the snapshot is in ascending Key
                    // order.
                    foreach (var item in AllItemList)
                    {
                        GuaDanList.Insert(0, item);
                    }
                    CalcLvTotalMoney();
                }
            ));
        }

        /// <summary>
        /// Returns true only when the order is still working, the user confirms the new price and a
        /// PriceChangeView is prepared. It sets e.Handled first, so a second handler for the same
        /// event sees it as already handled and returns false.
        /// </summary>
        private bool OnChangeOrderPriceAfter(RspQryOrder c, EntrustPriceChangedArgs e)
        {
            if (c != null && !e.Handled)
            {
                e.Handled = true;
                if (c.IsFinalState)
                {
                    //该委托已经是终态
                    HsMessageBox.Show(UILoader.GetString("errInfo_orderInfo12"));
                    return false;
                }
                //弹出确认信息
                if (HsMessageBox.Show(string.Format(PBoxContext.GetString("LabelNewOrderPriceTip"), e.NewValue), PBoxContext.GetString("LabelMessageBoxTitle"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    PriceChangeModel priceChangeModel = PriceChangeModel.GetInstance();
                    PriceChangeView v_priceChange = null;

                    // The view is built differently depending on whether PriceChangeModel already
                    // has an instance. In both cases it gets the order and the new price.
                    // OtherVmAction is then called without showing the view as a dialog.
                    if (priceChangeModel == null)
                    {
                        v_priceChange = new PriceChangeView(c, e.NewValue);
                    }
                    else
                    {
                        v_priceChange = new PriceChangeView();
                        v_priceChange.setInfo(c, e.NewValue);
                    }
                    v_priceChange.OtherVmAction();

                    return true;
                }
                else
                {
                    return false;
                }

            }
            return false;
        }

        /// <summary>
        /// 加载处理命令
        /// </summary>
        public ICommand LoadCommand
        {
            // Each read of a command property builds a new RelayCommand object around the same
            // handler.
            get { return new RelayCommand(() =>
                {
                    // Removing before adding keeps exactly one subscription per handler however
                    // often the view loads. Removing a handler that was never added does nothing
                    // in C# events.
                    ClientService.GetInstance().OrderNotify -= OrderNotify;
                    ClientService.GetInstance().RspWithdrawNotice -= RspWithdrawRecv;
                    ClientService.GetInstance().OrderNotify += OrderNotify;
                    ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
                });
            }
        }

        /// <summary>
        /// 卸载处理命令
        /// </summary>
        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(OnUnload); }
        }

        /// <summary>
        /// 鼠标双击命令
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get { return new RelayCommand<object>(ExecuteDoubleClick); }
        }

        /// <summary>
        /// 全撤命令
        /// </summary>
        public ICommand WithdrawAllCommand
        {
            get { return new RelayCommand(ExecuteWithdrawAll); }
        }

        /// <summary>
        /// 撤单命令
        /// </summary>
        public ICommand WithdrawCommand
        {
            get { return new RelayCommand<object>(ExecuteWithdraw); }
        }

        /// <summary>
        /// 编辑失去焦点时
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand
        {
            get { return new RelayCommand<object>(OnEditLostFocus); }
        }

        /// <summary>
        /// 修改价格命令
        /// </summary>
        public ICommand ShowModiPriceCommand
        {
            get { return new RelayCommand<object>(ExecShowModiPrice); }
        }

        /// <summary>
        /// 刷新挂单命令
        /// </summary>
        public ICommand RefreshGuadanCommand
        {
            // The command parameter is expected to be the grid, so RefreshGuadan can commit a
            // pending row edit.
            get { return new RelayCommand<object>(o =>
                { 
                    RefreshGuadan(o);
                });
            }
        }

        /// <summary>
        /// 导入命令
        /// </summary>
        public ICommand ImportCommand
        {
            get { return new RelayCommand<object>(obj =>
                {
                    OpenFileDialog openDlg = new OpenFileDialog()
                    {
                        Title = ResourceHelper.LoadString("LabelOpenFile"),
                        DefaultExt = ".xls",
                        Filter = "Excel Files|*.xlsx;*.xls",
                    };

                    Nullable<bool> result = openDlg.ShowDialog();
                    if (result == true)
                    {
                        string fileName = openDlg.FileName;
                        var t = new ExcelOperator(fileName);
                        string err = string.Empty;
                        // The file is opened read-only. On failure the operator's error text is
                        // shown and nothing is imported.
                        if (!t.Open(ExcelOperatorAccess.Read, ref err))
                        {
                            HsMessageBox.Show(err);
                            return;
                        }

                        int start = t.FirstRow;
                        int last = t.LastRow;
                        // A negative first row is treated as a sheet with nothing to import.
                        if (start < 0)
                        {
                            HsMessageBox.Show(Prironor.DataModel.Common.ResourceHelper.LoadString("MsgNoOrderToImport"));
                            return;
                        }

                        // Reads the title row and moves start past it. The ++start in the loop
                        // below then skips one more row before reading data. Example: FirstRow 0
                        // gives titles from row 0, row 1 is skipped and data is read from row 2 to
                        // LastRow. This matches the two header rows ExportCommand writes: keys,
                        // then localized labels.
                        List<string> titles = t.ReadRow(start++);
                        List<OrderImportInfo> orders = new List<OrderImportInfo>();

                        // Maps each title text to its column index. If a title appears twice, the
                        // later column wins.
                        Dictionary<string, int> pos = new Dictionary<string, int>();
                        var i = 0;
                        foreach (var title in titles)
                        {
                            pos[title] = i++;
                        }

                        while ((++start) <= last)
                        {
                            var items = t.ReadRow(start);

                            // Short rows are padded with empty strings up to the number of titles,
                            // so every index taken from pos is valid for items.
                            for (int k = items.Count;  k < titles.Count; k++)
                            {
                                items.Add(string.Empty);
                            }

                            var o = new OrderImportInfo();

                            // Exchange, contract code, fund account, buy/sell and entrust amount
                            // must exist as columns, or the row is skipped. The header is the same
                            // for every row, so a file missing one of them imports no rows at all.
                            // Only the column must exist; an empty cell still passes.
                            if (pos.TryGetValue(ImportColumnName.ExchName, out i))
                            {
                                o.Exchange = items[i];
                            }
                            else
                            {
                                continue;
                            }

                            if (pos.TryGetValue(ImportColumnName.ContractCode, out i))
                            {
                                o.ContractCode = items[i];
                            }
                            else
                            {
                                continue;
                            }

                            if (pos.TryGetValue(ImportColumnName.FundAccount, out i))
                            {
                                o.FundAccount = items[i];
                            }
                            else
                            {
                                continue;
                            }

                            if (pos.TryGetValue(ImportColumnName.Bs, out i))
                            {
                                // Only the first character of the cell is used, and a blank cell
                                // leaves Bs at its default. The same first-character rule applies
                                // to open/close, hedge flag and arbitrage type below.
                                string sBs = items[i];
                                if (!string.IsNullOrWhiteSpace(sBs))
                                {
                                    o.Bs = sBs[0];
                                }
                            }
                            else
                            {
                                continue;
                            }

                            // Open/close and every column after it except entrust amount are
                            // optional. A missing column just leaves that property unset.
                            if (pos.TryGetValue(ImportColumnName.OpenClose, out i))
                            {
                                string sKp = items[i];
                                if (!string.IsNullOrWhiteSpace(sKp))
                                {
                                    o.Direction = sKp[0];
                                }
                            }

                            if (pos.TryGetValue(ImportColumnName.EntrustPrice, out i))
                            {
                                double entrustPrice;
                                // A price that doesn't parse leaves EntrustPrice at its default,
                                // and the row is still imported.
                                if (double.TryParse(items[i], out entrustPrice))
                                {
                                    o.EntrustPrice = entrustPrice;
                                }
                            }

                            if (pos.TryGetValue(ImportColumnName.EntrustAmount, out i))
                            {
                                double entrustAmount;
                                if (double.TryParse(items[i], out entrustAmount))
                                {
                                    o.EntrustAmount = entrustAmount;
                                }
                            }
                            else
                            {
                                continue;
                            }

                            if (pos.TryGetValue(ImportColumnName.HedgeFlag, out i))
                            {
                                string sHedge = items[i];
                                if (!string.IsNullOrWhiteSpace(sHedge))
                                {
                                    o.Hedge = sHedge[0];
                                }
                            }

                            if (pos.TryGetValue(ImportColumnName.EntrustProp, out i))
                            {
                                o.EntrustProp = items[i];
                            }

                            if (pos.TryGetValue(ImportColumnName.ArbitType, out i))
                            {
                                string sWeaveType = items[i];
                                if (!string.IsNullOrWhiteSpace(sWeaveType))
                                {
                                    o.WeaveType = sWeaveType[0];
                                }
                            }

                            if (pos.TryGetValue(ImportColumnName.ProductNo, out i))
                            {
                                o.ProductNo = items[i];
                            }

                            if (pos.TryGetValue(ImportColumnName.StrategyNo, out i))
                            {
                                o.StrategyNo = items[i];
                            }

                            // Rows are collected in sheet order with no further checks here. The
                            // window below receives the whole list, even an empty one.
                            orders.Add(o);
                        }

                        OrderImportWnd dialog = new OrderImportWnd(orders);
                        // Shown without waiting, so the import window runs alongside the main
                        // window.
                        dialog.Show();
                    }
                });
            }
        }

        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportCommand
        {
            get { return new RelayCommand<object>(o =>
                {
                    SaveFileDialog saveDlg = new SaveFileDialog()
                    {
                        Title = ResourceHelper.LoadString("LabelSaveAsTitle"),
                        DefaultExt = ".xls",
                        Filter = "Excel Files|*.xlsx;*.xls",
                        FileName = ResourceHelper.LoadString("LabelSaveAsTitle"),
                    };

                    Nullable<bool> result = saveDlg.ShowDialog();
                    if (result == true)
                    {
                        string filename = saveDlg.FileName;
                        var t = new ExcelOperator(filename);
                        string err = string.Empty;
                        // Opened for read and write so the rows can be written into the chosen
                        // file. An open failure shows the error and stops.
                        if (!t.Open(ExcelOperatorAccess.ReadWrite, ref err))
                        {
                            HsMessageBox.Show(err);
                            return;
                        }
                        int i = 0;

                        //标题行导出中文
                        if (this.listMapping == null)
                        {
                            this.listMapping = new List<KeyValuePair<string, string>> {
                                new KeyValuePair<string, string>(ImportColumnName.ExchName, ResourceHelper.LoadString("LabelExchangeName")),
                                new KeyValuePair<string, string>(ImportColumnName.ContractCode, ResourceHelper.LoadString("LabelContractCodeEx")),
                                new KeyValuePair<string, string>(ImportColumnName.FundAccount, ResourceHelper.LoadString("labelFundAccountEx")),
                                new KeyValuePair<string, string>(ImportColumnName.Bs, ResourceHelper.LoadString("LabelBsEx")),
                                new KeyValuePair<string, string>(ImportColumnName.OpenClose, ResourceHelper.LoadString("LabelKpInfo")),
                                new KeyValuePair<string, string>(ImportColumnName.EntrustPrice, ResourceHelper.LoadString("LabelEntrustPrice")),
                                new KeyValuePair<string, string>(ImportColumnName.EntrustAmount, ResourceHelper.LoadString("LabelGuadanAmount")),
                                new KeyValuePair<string, string>(ImportColumnName.HedgeFlag, ResourceHelper.LoadString("LabelHedge")),
                                new KeyValuePair<string, string>(ImportColumnName.ArbitType, ResourceHelper.LoadString("LabelWeaveType")),
                                new KeyValuePair<string, string>(ImportColumnName.ProductNo, ResourceHelper.LoadString("LabelProductNo")),
                                new KeyValuePair<string, string>(ImportColumnName.StrategyNo, ResourceHelper.LoadString("LabelStrategyNo")),
                            };
                        }
                        var titles = this.listMapping.Select(x => x.Key).ToList();
                        var titles2 = this.listMapping.Select(x => x.Value).ToList();
                        // Row 0 holds the import column keys that ImportCommand matches titles
                        // against. Row 1 holds the localized labels, which ImportCommand skips.
                        t.WriteRow(i++, 0, titles);
                        t.WriteRow(i++, 0, titles2);

                        foreach (RspQryOrder item in GuaDanList)
                        {
                            // Only working orders are written, and of those only orders with no
                            // EntrustProp or a limit or combination EntrustProp. The cells follow
                            // the mapping order, with ProdAccount in the product-number column and
                            // CombiNo in the strategy-number column.
                            if (!item.IsFinalState)
                            {
                                if (string.IsNullOrWhiteSpace(item.EntrustProp) || item.EntrustProp == EntrustProp.LimitOrder || item.EntrustProp == EntrustProp.CombOrder)
                                {
                                    t.WriteRow(i++, 0, new List<string>
                                    {
                                        item.ExchangeType
                                        ,item.EntrustCode
                                        ,item.FundAccount
                                        ,item.EntrustBs.ToString()
                                        ,item.EntrustKp.ToString()
                                        ,item.EntrustPrice.ToString()
                                        ,item.GuadanAmount.ToString()
                                        ,item.Hedge.ToString()
                                        ,item.WeaveType.ToString()
                                        ,item.ProdAccount?.ToString()??""
                                        ,item.CombiNo?.ToString()??""
                                    });
                                }
                            }
                        }

                        t.Close();
                        HsMessageBox.Show(ResourceHelper.LoadString("InfoExportSuccess"));
                    }
                });
            }
        }

        /// <summary>
        /// 对手价自动撤改单命令
        /// </summary>
        public ICommand ShowChangeOrderByOpponentPriceCommand
        {
            get { return new RelayCommand<object>(o =>
                {
                    // Anything other than an order (such as a null selection) is ignored quietly.
                    RspQryOrder rspQryOrder = o as RspQryOrder;
                    if (rspQryOrder == null)
                    {
                        return;
                    }

                    if (rspQryOrder.IsFinalState)
                    {
                        HsMessageBox.Show(UILoader.GetString("errInfo_orderInfo20"));
                        return;
                    }

                    // Orders whose command or entrust property is in the ConstDef not-allowed
                    // lists cannot be repriced at the opponent price. The same check guards
                    // OnEditLostFocus and ExecShowModiPrice.
                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)rspQryOrder.OrderCommand) ||
                             ConstDef.NotAllowModifyPriceOrderProp.Contains(rspQryOrder.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("HS_TraderMgr_NotAllowPriceConditionOrder"));
                        return;
                    }

                    OpponentPriceOrderParam param = new OpponentPriceOrderParam();
                    param.InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime("");
                    param.BusinessOrderKey = rspQryOrder.Key;
                    param.RspQryOrder = rspQryOrder;
                    // The request is queued under the order's contract code and exchange, carrying
                    // its Key and the order itself. Acting on it is left to
                    // OpponentPriceOrderQueue.
                    OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(rspQryOrder.EntrustCode, rspQryOrder.ExchangeType, param);
                });
            }
        }
        /// <summary>
        /// 自动撤单时间更改命令
        /// </summary>
        public ICommand AutoWithdrawTimeEditedCommand
        {
            get { return new RelayCommand<object>(WithdrawDateTimeChanged); }
        }

        /// <summary>
        /// Callback that WithdrawDateTimeChanged registers with WithdrawOrderTimer. It cancels the
        /// order once the timer reaches the expiry time. An order that is already final is only
        /// logged and left in the timer.
        /// </summary>
        private void WithdrawOrderAction(WithdrawOrderParam withdrawOrderParam)
        {
            RspQryOrder rspQryOrder = withdrawOrderParam.RspQryOrder;
            if (rspQryOrder == null)
            {
                return;
            }

            if (rspQryOrder.IsFinalState)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("InfoCanNotWithdraw"));
                return;
            }

            //撤销执行线程
            Task.Factory.StartNew(() =>
            {
                // The notice names the contract, the exchange and the exchange's current time as
                // HH:mm:ss. It is built before the cancel is sent and handed to the timer when the
                // entry is removed.
                string tip = string.Format(ResourceUtility.LoadString("LabelAutoWithdrawHasEnd"), rspQryOrder.EntrustCode, rspQryOrder.ExchangeType, PublicDataService.GetInstance().GetCurrentExchangeTime(rspQryOrder.ExchangeType).ToString("HH:mm:ss"));
                ExWithdraw(rspQryOrder);

                //把自动撤单移除列表
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(rspQryOrder.Key, rspQryOrder.ExchangeType, tip);
            });
        }

        /// <summary>
        /// 撤销指定委托
        /// </summary>
        /// <param name="order"></param>
        private void ExWithdraw(RspQryOrder order, string telePhone = "")
        {
            // Every cancel path in this model ends here. Null or final-state orders are skipped
            // without any message, which also covers orders that became final while a background
            // loop was running.
            if (order == null || order.IsFinalState)
            {
                return;
            }

            // The request identifies the order by the fields copied from it and is tagged with
            // qryRequestId. TelePhone is filled only on the double-click path in teller mode.
            ReqWithdrawField req = new ReqWithdrawField()
            {
                RequestID = qryRequestId,
                EntrustNo = order.EntrustNo,
                ConfirmId = order.ConfirmId,

                SessionNo = order.SessionNo,
                EntrustReference = order.EntrustReference,
                ExchangeType = order.ExchangeType,
                EntrustCode = order.EntrustCode,
                InitDate = order.InitDate,
                ProdAccount = order.ProdAccount,

                TelePhone = telePhone
            };

            // The sending user is looked up from the order's fund account, broker and access
            // platform, not taken from _curUser, so orders from the all-accounts view go out under
            // their own account.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(order.FundAccount, order.BrokerId, order.AccessPlatType);
            // Only an accepted send is logged here. A rejected answer arrives later through
            // RspWithdrawRecv.
            if (ClientService.GetInstance().Withdraw(req, user))
            {
                NLogger.LogBusiInfo("已发送撤单:" + order.EntrustNo + "(" + order.EntrustCode + ")" + ".", "");
            }
        }

        /// <summary>
        /// 导出到条件单命令
        /// </summary>
        public ICommand ExportToConditionOrderCommand
        {
            get { return new RelayCommand<object>(ExportToConditionOrder); }
        }

        /// <summary>
        /// 撤单响应
        /// </summary>
        /// <param name="value"></param>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            // Only failed responses (ErrorNo not zero) to requests carrying this model's
            // qryRequestId are logged. Responses to other requests and successes are ignored. The
            // order is named from the EntrustNo and EntrustCode in the response.
            if (value.RequestID == qryRequestId && value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(UILoader.GetString("errInfo_orderInfo15"), value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo), "");
            }
        }


        /// <summary>
        /// 多委托合并撤单
        /// </summary>
        public void MutipleWithdraw(System.Collections.Generic.IList<RspQryOrder> nowList, string confirmStr)
        {
            // Asks for confirmation only while CancelOrderPrompt is on. If the user clears the
            // dialog's prompt-again option, the setting is turned off for every later cancel path
            // in this model.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(ResourceUtility.LoadString("LabelBatchCancelOrderTip"), confirmStr, "");
                if (!dlg.ShowModal())
                {
                    return;
                }
                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // The cancels are sent one after another on a background task, so the caller returns
            // before any request goes out.
            Task.Factory.StartNew(() =>
            {
                foreach (RspQryOrder item in nowList)
                {
                    ExWithdraw(item);
                }
            });
        }

        /// <summary>
        /// 全撤
        /// </summary>
        private void ExecuteWithdrawAll()
        {
            // Copies the rows into a new list so the background loop is not affected when
            // dispatcher updates change GuaDanList during the sends.
            List<RspQryOrder> nowList = GuaDanList.ToList();  

            if (nowList?.Count() > 0)
            {
                // Cancel-all always asks for confirmation, whatever CancelOrderPrompt says.
                // Choosing Cancel sends nothing.
                if (HsMessageBox.Show(ResourceUtility.LoadString("LabelCancelAllOrderTip"), ResourceUtility.LoadString("LabelMtFunctionTip"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    Task.Factory.StartNew(() =>
                    {
                        foreach (RspQryOrder item in nowList)
                        {
                            ExWithdraw(item);
                        }
                    });
                    return;
                }
            }
            else
            {
                HsMessageBox.Show(ResourceUtility.LoadString("LabelNoCancelOrder"), ResourceUtility.LoadString("LabelMtFunctionTip"));
            }
        }

        /// <summary>
        /// 资源回收
        /// </summary>
        private void OnUnload()
        {
            //取消订阅事件，避免人为原因没有关闭窗口的情况下，仍然定时刷新数据
            UcfContext.EventAggregator.Unsubscribe(this);
            // After unloading, pushes no longer reach this model. LoadCommand hooks them again if
            // the view is loaded again.
            ClientService.GetInstance().OrderNotify -= OrderNotify;
            ClientService.GetInstance().RspWithdrawNotice -= RspWithdrawRecv;
        }

        /// <summary>
        /// 数据表格行双击处理命令
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteDoubleClick(object obj)
        {
            ExCommandParameter ret = obj as ExCommandParameter;
            if (ret == null)
            {
                return;
            }

            // Double-clicks that don't resolve to a row, such as on the header or empty space, are
            // ignored.
            RoutedEventArgs clickArgs = ret.EventArgs as RoutedEventArgs;
            DataGridRow row = null;
            if (clickArgs != null)
            {
                row = DataGridPlus.GetDataGridRowByRoutedEventArgs(clickArgs);
            }
            if (row == null)
            {
                return;
            }

            DataGrid dg = ret.Sender as DataGrid;
            if (dg != null && dg.CurrentColumn != null)
            {
                object header = dg.CurrentColumn.Header;
                // Columns are recognised by their localized header text. Double-clicks on the
                // editable price, lots and auto-withdraw-time columns are left for editing and
                // don't cancel.
                if (header.ToString() == ResourceUtility.LoadString("LabelEntrustPrice")
                    || header.ToString() == ResourceUtility.LoadString("LabelEntrustLots")
                    || header.ToString() == ResourceUtility.LoadString("LabelAutoWithdrawTime"))
                {
                    //编辑列不处理双击事件
                    return;
                }
            }

            // When click-to-cancel is turned off in the settings, double-click does nothing else.
            if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
            {
                return;
            }

            RspQryOrder rspQryOrder = row.DataContext as RspQryOrder;
            if (rspQryOrder == null)
            {
                return;
            }

            UserParam param = null;

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string bs = ResourceUtility.LoadString("LabelUnknowBs");
                // Side label for the confirmation: '2' uses the sell label, '1' the buy label, and
                // any other value the unknown label.
                if (rspQryOrder.EntrustBs == '2')
                {
                    bs = ResourceUtility.LoadString("LabelSell");
                }
                else if (rspQryOrder.EntrustBs == '1')
                {
                    bs = ResourceUtility.LoadString("LabelBuy");
                }

                string confirmInfo = ResourceUtility.LoadString("LabelCancelOrder")
                    + rspQryOrder.EntrustCode + "，"
                    + ResourceUtility.LoadString("LabelGuadanPriceEx")
                    + rspQryOrder.EntrustPrice + "，"
                    + ResourceUtility.LoadString("LabelGuadanAmountEx4")
                    + rspQryOrder.GuadanAmount + "，"
                    + ResourceUtility.LoadString("LabelExchangeInfo")
                    + bs;
                MTOrderConfirmDialog withdrawDialog;
                // In teller mode the dialog gets an extra telephone field. The account's details
                // are requested before the dialog opens, and the reply's Telephone is written into
                // the field through the dispatcher, so the field can fill in while the dialog is
                // showing.
                if (Prironor.Business.Core.Services.Detail.UserLoginMgr.GetInstance().TellerMode)
                {
                    param = new UserParam() { ParamName = ResourceUtility.LoadString("LabelTelephoneEx"), ParamValue = "" };

                    withdrawDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LabelBatchCancelOrderTip"), confirmInfo, param);

                    ReqDictaterInfo reqDictaterInfo = new ReqDictaterInfo() { FundAccount = rspQryOrder.FundAccount };
                    Action<RspDictaterInfo> action = delegate (RspDictaterInfo rsp)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(delegate ()
                        {
                            withdrawDialog.SetValue(param.ParamName, rsp.Telephone);
                        }), null);
                    };
                    ClientService.GetInstance().ReqQryDictaterInfo(reqDictaterInfo, rspQryOrder.UserInfo, action);
                }
                else
                {
                    withdrawDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString("LabelBatchCancelOrderTip"), confirmInfo, "");
                }

                // Closing the dialog without confirming sends no cancel.
                if (!withdrawDialog.ShowModal())
                {
                    return;
                }
                if (!withdrawDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // param exists only when the prompt was shown in teller mode. Otherwise the telephone
            // passed on is empty.
            ExWithdraw(rspQryOrder, param != null ? param.ParamValue : string.Empty);
        }

        /// <summary>
        /// 撤单处理命令
        /// </summary>
        /// <param name="obj"></param>
        private void ExecuteWithdraw(object obj)
        {
            RspQryOrder rspQryOrder = obj as RspQryOrder;
            if (rspQryOrder == null)
            {
                return;
            }

            // Unlike the double-click path, a final-state order is logged here before any prompt,
            // and no telephone is ever collected.
            if (rspQryOrder.IsFinalState)
            {
                NLogger.LogBusiError("该委托已经是终态，不能撤单", "");
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string bs = ResourceUtility.LoadString("LabelUnknowBs");
                if (rspQryOrder.EntrustBs == '2')
                {
                    bs = ResourceUtility.LoadString("LabelSell");
                }
                else if (rspQryOrder.EntrustBs == '1')
                {
                    bs = ResourceUtility.LoadString("LabelBuy");
                }

                string confirmInfo = ResourceUtility.LoadString("LabelCancelOrder")
                    + rspQryOrder.EntrustCode + "，"
                    + ResourceUtility.LoadString("LabelGuadanPriceEx")
                    + rspQryOrder.EntrustPrice + "，"
                    + ResourceUtility.LoadString("LabelGuadanAmountEx4")
                    + rspQryOrder.GuadanAmount + "，"
                    + ResourceUtility.LoadString("LabelExchangeInfo")
                    + bs;

                MTOrderConfirmDialog dlg = new MTOrderConfirmDialog(ResourceUtility.LoadString("LabelBatchCancelOrderTip"), confirmInfo, "");
                if (!dlg.ShowModal())
                {
                    return;
                }
                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            ExWithdraw(rspQryOrder, "");
        }

        /// <summary>
        /// 编辑失去焦点时处理命令
        /// </summary>
        private void OnEditLostFocus(object obj)
        {
            HsNumericUpDown numeric = obj as HsNumericUpDown;
            if (numeric == null)
            {
                return;
            }

            // Losing focus returns the editor to read-only mode with its buttons hidden, whatever
            // happens to the price afterwards.
            numeric.IsReadOnly = true;
            numeric.HideUpDownButtons = HideUpDownButtons.Always;
            if ((numeric.DataContext as RspQryOrder) != null)
            {
                RspQryOrder c = numeric.DataContext as RspQryOrder;
                var stepPrice = PublicDataService.GetInstance().GetStepPrice(c.EntrustCode, c.ExchangeType);
                // The typed price is rounded to the contract's price step before it is compared. A
                // value that rounds back to the current EntrustPrice starts no price change.
                c.NewEntrustPrice = c.NewEntrustPrice.RoundByTick(stepPrice);
                if (c.EntrustPrice != c.NewEntrustPrice)
                {
                    if (c.IsFinalState)
                    {
                        //该委托已经是终态
                        HsMessageBox.Show(UILoader.GetString("errInfo_orderInfo12"));
                        // A final-state order gets its edit reset to the current price, and so
                        // does a cancelled confirmation below. For a not-allowed order type only
                        // the message is shown.
                        c.NewEntrustPrice = c.EntrustPrice;
                    }
                    else if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)c.OrderCommand) ||
             ConstDef.NotAllowModifyPriceOrderProp.Contains(c.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("HS_TraderMgr_NotAllowPriceConditionOrder"));
                    }
                    else if (HsMessageBox.Show(string.Format(PBoxContext.GetString("LabelNewOrderPriceTip"), c.NewEntrustPrice), PBoxContext.GetString("LabelMessageBoxTitle"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                    {
                        PriceChangeModel priceChangeModel = PriceChangeModel.GetInstance();
                        PriceChangeView v_priceChange = null;

                        if (priceChangeModel == null)
                        {
                            // The view is built as in OnChangeOrderPriceAfter, but with the
                            // rounded NewEntrustPrice as the target.
                            v_priceChange = new PriceChangeView(c, c.NewEntrustPrice);
                        }
                        else
                        {
                            v_priceChange = new PriceChangeView();
                            v_priceChange.setInfo(c, c.NewEntrustPrice);
                        }
                        v_priceChange.OtherVmAction();
                    }
                    else
                    {
                        c.NewEntrustPrice = c.EntrustPrice;
                    }
                }
            }
            // The grid is found by walking up from the editor. A row edit still open is committed,
            // so the edited values go back into the bound order.
            EditableSettingDataGrid dataGrid = TreeHelper.TryFindParent<EditableSettingDataGrid>(numeric);
            if (dataGrid != null && dataGrid.IsEditingRow)
            {
                dataGrid.CommitDatagridRowEdited();
            }
        }

        /// <summary>
        /// 修改价格处理命令
        /// </summary>
        /// <param name="obj"></param>
        private void ExecShowModiPrice(object obj)
        {
            RspQryOrder order = obj as RspQryOrder;
            if (order == null)
            {
                return;
            }
            // Final-state orders and order types in the ConstDef not-allowed lists are refused
            // with a message before any view is created.
            if (order.IsFinalState)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("InfoCanNotWithdraw"));
                return;
            }

            if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) ||
                             ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("HS_TraderMgr_NotAllowPriceConditionOrder"));
                return;
            }

            PriceChangeModel priceChangeModel = PriceChangeModel.GetInstance();
            PriceChangeView v_priceChange = null;

            if (priceChangeModel == null)
            {
                // Unlike the edit and drag paths, the dialog starts at the order's current
                // EntrustPrice rather than at a new value.
                v_priceChange = new PriceChangeView(order, order.EntrustPrice);
            }
            else
            {
                v_priceChange = new PriceChangeView();
                v_priceChange.setInfo(order, order.EntrustPrice);
            }

            // Owned by the main window and kept on top. ShowDialog blocks here until the user
            // closes it.
            v_priceChange.Owner = PBoxContext.MainWindow;
            v_priceChange.Topmost = true;
            v_priceChange.ShowDialog();
        }

        /// <summary>
        /// 刷新挂单
        /// </summary>
        /// <param name="o"></param>
        private void RefreshGuadan(object o)
        {
            // Any open row edit in the grid is committed before the new query is sent.
            EditableSettingDataGrid dataGrid = o as EditableSettingDataGrid;
            if (dataGrid != null && dataGrid.IsEditingRow)
            {
                dataGrid.CommitDatagridRowEdited();
            }

            // The query's return value isn't used here. The grid changes only through the
            // OrderNotify and TraderNotify paths.
            ReqQryField req = new ReqQryField()
            {
                QueryMode = '1',
                RequestNum = 500
            };

            ClientService.GetInstance().QryOrder(req);
        }

        /// <summary>
        /// 自动撤单时间更改处理
        /// </summary>
        /// <param name="obj"></param>
        private void WithdrawDateTimeChanged(object obj)
        {
            HsDatePicker datePicker = obj as HsDatePicker;
            if (datePicker == null)
            {
                return;
            }

            RspQryOrder order = datePicker.DataContext as RspQryOrder;
            if (order == null)
            {
                return;
            }

            // A final-state order can't get a timer. The attempt is only logged, and the picker
            // value stays as entered.
            if (order.IsFinalState)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("InfoCanNotWithdraw"));
                return;
            }

            // Clearing the picker cancels the cell edit, removes any existing timer entry for the
            // order with an empty notice, and clears the order's auto-withdraw time.
            if (!datePicker.Value.HasValue)
            {
                EditableSettingDataGrid dataGrid = TreeHelper.TryFindParent<EditableSettingDataGrid>(datePicker);
                if (dataGrid != null && dataGrid.IsEditingRow)
                {
                    dataGrid.CancelEdit(DataGridEditingUnit.Cell);
                }

                //取消自动撤单
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(order.Key, order.ExchangeType, "");
                order.AutoWithdrawTimeDt = null;
                return;
            }

            // The expiry is computed from the exchange's current time and the order's bound
            // AutoWithdrawTimeDt by GenerateExpireDateTime. It is written back to the order, so
            // the grid shows the expiry the timer uses.
            DateTime insertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(order.ExchangeType);
            order.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(insertTime, order.AutoWithdrawTimeDt.Value);

            WithdrawOrderParam param = new WithdrawOrderParam()
            {
                InsertTime = insertTime,
                ExpireTime = order.AutoWithdrawTimeDt.Value,
                BusinessOrderKey = order.Key,
                RspQryOrder = order
            };

            // Registers WithdrawOrderAction with the order's insert and expiry times. When the
            // expiry is reached the timer calls back and the order is cancelled.
            WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(WithdrawOrderAction, param, order.AutoWithdrawTimeDt.Value);
        }

        /// <summary>
        /// 导出到条件单
        /// </summary>
        /// <param name="c"></param>
        private void ExportToConditionOrder(object c)
        {
            // Every row currently in the grid is handed over as a copied list, with no filtering
            // by state or entrust property.
            OrderExportToConditionHelper.Instance.ExportToCondition(GuaDanList.ToList());
        }

        /// <summary>
        /// 计算
        /// </summary>
        private void CalcLvTotalMoney()
        {
            // Sums over all rows. An empty grid gives 0 for both totals. Example: rows with
            // EntrustAmount 3 and 5 and BusinessAmount 1 and 0 give 8 and 1. It is called only
            // from dispatcher actions, so it always reads the list on the UI thread.
            TotalEntrustAmount = GuaDanList.Sum(x => x.EntrustAmount);
            TotalBusinessAmount = GuaDanList.Sum(x => x.BusinessAmount);
        }
    }
}
