/*
 * Keeps an observable list of orders that are not yet final for the current user or trader, and
 * runs cancels, price changes, timed cancels, opponent-price monitoring and Excel import and
 * export from it. The constructor subscribes to ClientService order, withdraw-response and
 * user-change notifications, then fills the list through LoadOrderList. After that, InsertOrder
 * merges each pushed order on the UI thread, placing it before the first row with a smaller Key
 * and removing it once it reaches a final state. The user and trader ID cached by LoadOrderList
 * decide which loaded and pushed orders are shown. Every cancel path goes through
 * QryWithdrawOrder, which sends one shared request ID that RspWithdrawRecv uses to pick out the
 * failures to log.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Utilities = Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Common;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    public class QryGuaDanVM : ViewModelBase
    {
        public QryGuaDanVM()
        {
            m_GuaDanList = new ObservableCollection<RspQryOrder>();

            // Every cancel request from this instance carries this same ID, and RspWithdrawRecv
            // compares responses against it. The value is set only here.
            m_WithdrawRequestId = -10001;

            ClientService.GetInstance().OrderNotify += OrderNotify;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;
            // Loading runs after the handlers are attached while the cached user is still null, so
            // a logged-in user normally differs from the cache and the first load goes through.
            LoadOrderList();
        }

        #region Property
        /// <summary>
        /// Export columns as (header key, localized caption) pairs, built on the first export and
        /// then reused. The keys are the same header names ImportCommand looks up.
        /// </summary>
        private List<KeyValuePair<string, string>> clist;
        private object _lock = new object();

        /// <summary>
        /// Trader ID and user taken at the last reload in LoadOrderList. InsertOrder and
        /// FilterOrder filter against them, and LoadOrderList compares against them to skip a
        /// reload when neither has changed.
        /// </summary>
        private string strTraderIdBack;

        private UserBase userBaseBack;

        private int m_WithdrawRequestId;

        /// <summary>
        /// Rows are meant to stay in descending Key order: InsertOrder inserts before the first
        /// smaller key, and LoadOrderList reverses its source into the list. Only orders that are
        /// not final at that moment are ever added.
        /// </summary>
        private ObservableCollection<RspQryOrder> m_GuaDanList;
        public ObservableCollection<RspQryOrder> GuaDanList
        {
            get { return m_GuaDanList; }
            set { m_GuaDanList = value; }
        }

        public RspQryOrder selectOrder;

        private int m_TotalEntrustAmount;
        /// <summary>
        /// PropertyChanged is raised only when the value actually differs; TotalBusinessAmount
        /// below follows the same pattern.
        /// </summary>
        public int TotalEntrustAmount
        {
            get { return m_TotalEntrustAmount; }
            set
            {
                if (m_TotalEntrustAmount != value)
                {
                    m_TotalEntrustAmount = value;
                    OnPropertyChanged("TotalEntrustAmount");
                }
            }
        }

        private int m_TotalBusinessAmount;
        public int TotalBusinessAmount
        {
            get { return m_TotalBusinessAmount; }
            set
            {
                if (m_TotalBusinessAmount != value)
                {
                    m_TotalBusinessAmount = value;
                    OnPropertyChanged("TotalBusinessAmount");
                }
            }
        }
        #endregion

        #region OrderNotify
        /// <summary>
        /// Handler for ClientService.OrderNotify; each pushed order update goes straight to
        /// InsertOrder.
        /// </summary>
        private void OrderNotify(RspQryOrder c)
        {
            InsertOrder(c);
        }

        /// <summary>
        /// Merges one pushed order into GuaDanList after checking that it falls within the scope
        /// cached by LoadOrderList.
        /// </summary>
        private void InsertOrder(RspQryOrder c)
        {
            // With no trader ID cached, a master account accepts every order, and any other
            // account accepts only orders whose user key equals its own.
            if (string.IsNullOrWhiteSpace(strTraderIdBack))
            {
                if (userBaseBack.AccountID != AccountType.MASTER_ACCOUNT)
                {
                    if (userBaseBack.GetUserKey() != c.GetUserKey())
                        return;
                }
            }
            // With a trader ID cached, the order's TraderId must match it first, and then the same
            // user-key rule applies to non-master accounts.
            if (!string.IsNullOrWhiteSpace(strTraderIdBack))
            {
                if (c.TraderId != strTraderIdBack)
                    return;
                if (userBaseBack.AccountID != AccountType.MASTER_ACCOUNT)
                {
                    if (userBaseBack.GetUserKey() != c.GetUserKey())
                        return;
                }
            }

            // The scope checks above run on the calling thread. The list change is queued on the
            // UI dispatcher so the bound collection is only modified on the UI thread, whichever
            // thread raised the notification.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The walk assumes descending Key. Example: with keys 9, 7, 4, a live order with
                // key 5 stops at index 2 (4 < 5) and is inserted there, giving 9, 7, 5, 4. A final
                // update for key 7 instead removes row 1.
                for (int i = 0; i < GuaDanList.Count; i++)
                {
                    if (c.Key > GuaDanList[i].Key)
                    {
                        // A final order that reaches a smaller key has no row of its own, so it is
                        // simply dropped.
                        if (!c.IsFinalState)
                        {
                            GuaDanList.Insert(i, c);
                        }
                        return;
                    }
                    else if (c.Key == GuaDanList[i].Key)
                    {
                        if (c.IsFinalState)
                        {
                            GuaDanList.RemoveAt(i);
                        }
                        else
                        {
                            // Assigning through the indexer raises a Replace notification, so the
                            // row shows the new object's fields.
                            GuaDanList[i] = c;
                        }
                        return;
                    }
                }

                // Reached when the list is empty or every existing key is larger; a live order
                // then becomes the last row.
                if (!c.IsFinalState)
                {
                    GuaDanList.Add(c);
                }
            }));
        }

        /// <summary>
        /// Rebuilds the whole list from ClientService for the current user, but only when the user
        /// or the trader ID differs from the cached pair.
        /// </summary>
        private void LoadOrderList()
        {
            UserBase curUser = ClientService.GetInstance().CurUserBase;
            // With no logged-in user, the list and the cache are left untouched.
            if (curUser == null)
                return;

            // A blank trader ID with the same user skips the reload whatever trader ID was cached.
            // A non-blank one skips it only if it equals the cached one.
            if (string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == userBaseBack)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(curUser.TraderID) && curUser == userBaseBack && curUser.TraderID == strTraderIdBack)
            {
                return;
            }

            // The cache must be updated before the Where below, because FilterOrder reads
            // userBaseBack.
            strTraderIdBack = curUser.TraderID;
            userBaseBack = curUser;

            List<RspQryOrder> AllItemList;
            // Master accounts, and the case with no current user, fetch every order for the trader
            // ID. Other accounts fetch only orders for their own UserBase.
            if (ClientService.GetInstance().CurUserBase == null || ClientService.GetInstance().CurUserBase?.AccountID == AccountType.MASTER_ACCOUNT)
            {
                AllItemList = ClientService.GetInstance().GetAllOrders(strTraderIdBack);
            }
            else
            {
                AllItemList = ClientService.GetInstance().GetOrderByUserBase(ClientService.GetInstance().CurUserBase, strTraderIdBack);
            }

            // Removes final orders and, for non-master users, orders with another user key.
            AllItemList = AllItemList.Where(FilterOrder).ToList();

            // Clearing and refilling run in one dispatcher callback, so no queued InsertOrder
            // change can interleave with this rebuild.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                GuaDanList.Clear();

                foreach (var item in AllItemList)
                {
                    // Inserting each item at index 0 reverses AllItemList. Source keys 1, 2, 3 end
                    // up as 3, 2, 1, which matches the descending order InsertOrder expects when
                    // ClientService returns them ascending.
                    GuaDanList.Insert(0, item);
                }
            }));
        }

        /// <summary>
        /// Handles a price-edit event for order c. It marks the event handled so it is processed
        /// once, rejects final orders, and after confirmation starts PriceChangeView with the new
        /// price. Returns true only when the user confirmed; a null order or an already-handled
        /// event returns false without any prompt.
        /// </summary>
        private bool EntrustPriceChanged(RspQryOrder c, EntrustPriceChangedArgs e)
        {
            if (c != null && !e.Handled)
            {
                e.Handled = true;

                if (c.IsFinalState)
                {
                    HsMessageBox.Show(StringResourceId.Err_Invalid_Withdraw);
                    return false;
                }

                if (HsMessageBox.Show(string.Format(StringResourceId.CONFIRM_MODIFY_ENTRUST_PRICE, e.NewValue)
                    , StringResourceId.CONFIRM, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    //显示确认框
                    var model = PriceChangeModel.GetInstance();
                    // If PriceChangeModel has no instance, the view is built from the order and
                    // price directly; otherwise a parameterless view receives them through
                    // setInfo. The other commands below build the view the same way.
                    PriceChangeView view = null;
                    if (model == null)
                    {
                        view = new PriceChangeView(c, e.NewValue);
                    }
                    else
                    {
                        view = new PriceChangeView();
                        view.setInfo(c, e.NewValue);
                    }

                    // Here OtherVmAction is called without showing the view, unlike
                    // ShowModiPriceCommand, which opens it with ShowDialog.
                    view.OtherVmAction();
                    return true;
                }
                else
                {
                    //不做任何处理
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Handler for ClientService.UserChangeNotify. The argument is ignored: LoadOrderList reads
        /// ClientService.CurUserBase itself and skips the reload if nothing changed.
        /// </summary>
        public void UserChangedRecv(UserBase user)
        {
            LoadOrderList();
        }

        #endregion

        #region 命令
        /// <summary>
        /// Each command getter builds a new RelayCommand on every access; this one does nothing
        /// when executed.
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                });
            }
        }

        public ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    UcfContext.EventAggregator.Unsubscribe(this);
                });
            }
        }

        /// <summary>
        /// The parameter is the ExCommandParameter that MouseDoubleClick unpacks.
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get { return new RelayCommand<object>(obj => MouseDoubleClick(obj)); }
        }

        /// <summary>
        /// Cancels every listed order after a single confirmation; see WithdrawAllOrder.
        /// </summary>
        public ICommand WithdrawAllCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    WithdrawAllOrder();
                });
            }
        }

        /// <summary>
        /// The parameter is the row's RspQryOrder; see Withdraw.
        /// </summary>
        public ICommand WithdrawCommand
        {
            get
            {
                return new RelayCommand<object>(obj => Withdraw(obj));
            }
        }

        /// <summary>
        /// Runs when the in-grid price editor loses focus. It locks the editor and snaps
        /// NewEntrustPrice to the contract's tick. If the result differs from EntrustPrice, it then
        /// rejects the change, reverts it, or starts it through PriceChangeView.
        /// </summary>
        public ICommand EntrustPriceLostFocusCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    //确认修改价格
                    var numericUpDown = obj as HsNumericUpDown;
                    if (numericUpDown == null)
                        return;
                    // The editor goes back to read-only with no spin buttons before any check, so
                    // this holds whatever the outcome below.
                    numericUpDown.IsReadOnly = true;
                    numericUpDown.HideUpDownButtons = HideUpDownButtons.Both;

                    RspQryOrder c = numericUpDown.DataContext as RspQryOrder;
                    if (c != null)
                    {
                        //修正为tick的倍数
                        double tick = PublicDataService.GetInstance().GetStepPrice(c.EntrustCode, c.ExchangeType);
                        // Rounding happens before the comparison, so an edit that rounds back to
                        // the current EntrustPrice raises no prompt at all.
                        c.NewEntrustPrice = c.NewEntrustPrice.RoundByTick(tick);

                        if (c.EntrustPrice != c.NewEntrustPrice)
                        {
                            // Final orders cannot be repriced, so NewEntrustPrice is reset and the
                            // grid shows the real price again.
                            if (c.IsFinalState)
                            {
                                HsMessageBox.Show(StringResourceId.Err_Invalid_Withdraw);
                                c.NewEntrustPrice = c.EntrustPrice;
                            }
                            else
                            {
                                // Order commands and entrust properties listed in ConstDef are
                                // refused with a message instead of a confirmation.
                                if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)c.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(c.EntrustProp))
                                {
                                    HsMessageBox.Show(Utilities.ResourceUtility.LoadString(StringResourceId.ERROR_NOT_ALLOW_MODIFY_PRICE));
                                }
                                else if (HsMessageBox.Show(string.Format(StringResourceId.CONFIRM_MODIFY_ENTRUST_PRICE, c.NewEntrustPrice)
                                    , StringResourceId.CONFIRM, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                                {
                                    //显示确认框
                                    var model = PriceChangeModel.GetInstance();
                                    PriceChangeView view = null;
                                    if (model == null)
                                    {
                                        view = new PriceChangeView(c, c.NewEntrustPrice);
                                    }
                                    else
                                    {
                                        view = new PriceChangeView();
                                        view.setInfo(c, c.NewEntrustPrice);
                                    }

                                    view.OtherVmAction();
                                }
                                else
                                {
                                    //不做任何处理
                                    c.NewEntrustPrice = c.EntrustPrice;
                                }
                            }
                        }
                    }
                    // Runs after every branch: if the parent grid is still editing the row,
                    // CommitDatagridRowEdited is called on it.
                    var dataGrid = TreeHelper.TryFindParent<EditableSettingDataGrid>(numericUpDown);
                    if (dataGrid != null && dataGrid.IsEditingRow)
                    {
                        dataGrid.CommitDatagridRowEdited();
                    }
                });
            }
        }

        /// <summary>
        /// Opens the price-change dialog for a row, seeded with its current EntrustPrice, after the
        /// same final-state and not-allowed checks as the inline editor.
        /// </summary>
        public ICommand ShowModiPriceCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder c = obj as RspQryOrder;
                    if (c == null)
                        return;

                    if (c.IsFinalState)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString(StringResourceId.ERR_INVALID_WITHDRAW));
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)c.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(c.EntrustProp))
                    {
                        HsMessageBox.Show(Utilities.ResourceUtility.LoadString(StringResourceId.ERROR_NOT_ALLOW_MODIFY_PRICE));
                        return;
                    }

                    var model = PriceChangeModel.GetInstance();
                    PriceChangeView view = null;
                    if (model == null)
                    {
                        view = new PriceChangeView(c, c.EntrustPrice);
                    }
                    else
                    {
                        view = new PriceChangeView();
                        view.setInfo(c, c.EntrustPrice);
                    }

                    // The dialog is modal over the main window and kept topmost, so the grid is
                    // blocked until it closes.
                    view.Owner = PBoxContext.MainWindow;
                    view.Topmost = true;
                    view.ShowDialog();
                });
            }
        }

        /// <summary>
        /// 刷新订单
        /// </summary>
        public ICommand RefreshGuadanCommand
        {
            get
            {
                // Commits any row being edited, then sends a new order query to ClientService. In
                // this class the list itself changes only when InsertOrder or LoadOrderList runs.
                return new RelayCommand<object>((obj) =>
                {
                    var grd = obj as EditableSettingDataGrid;
                    if (grd != null && grd.IsEditingRow)
                    {
                        grd.CommitDatagridRowEdited();
                    }
                    ReqQryField req = new ReqQryField
                    {
                        QueryMode = '1',
                        RequestNum = 500
                    };
                    ClientService.GetInstance().QryOrder(req);
                });
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                // Reads orders from an Excel sheet laid out like ExportCommand's output and opens
                // them in OrderImportWnd. No request is sent from here.
                return new RelayCommand<object>((obj) =>
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.Title = ResourceHelper.LoadString(Const.Import_Excel_Title);
                    dlg.DefaultExt = ".xls";
                    dlg.Filter = "Excel Files|*.xls;*.xlsx";

                    bool? ret = dlg.ShowDialog();
                    if (ret == true)
                    {
                        ExcelOperator operater = new ExcelOperator(dlg.FileName);
                        string error = string.Empty;
                        if (!operater.Open(ExcelOperatorAccess.Read, ref error))
                        {
                            HsMessageBox.Show(error);
                            return;
                        }
                        int firstRow = operater.FirstRow;
                        int lastRow = operater.LastRow;

                        // A negative FirstRow is treated as a sheet with no header row; the file
                        // is closed before the error is shown.
                        if (firstRow < 0)
                        {
                            operater.Close();
                            HsMessageBox.Show(ResourceHelper.LoadString(StringResourceId.ERROR_NULL_COL_NAME));
                            return;
                        }

                        //读取表头，并把表头装进字典里
                        List<string> titleList = operater.ReadRow(firstRow++);

                        // The header row was read with a post-increment, so firstRow now points at
                        // the row just after it.
                        List<OrderImportInfo> orders = new List<OrderImportInfo>();

                        // Maps each header text to its column index; a duplicated header keeps the
                        // last column with that text.
                        Dictionary<string, int> titleDict = new Dictionary<string, int>();

                        int curIndex = 0;
                        foreach (var title in titleList)
                        {
                            titleDict[title] = curIndex++;
                        }

                        // The pre-increment skips one more row before reading data. Example: a
                        // header at row 0 leaves firstRow at 1, and ++firstRow makes row 2 the
                        // first data row, passing over the caption row that ExportCommand writes
                        // at row 1. Reading stops after lastRow.
                        while (++firstRow <= lastRow)
                        {
                            List<string> contentList = operater.ReadRow(firstRow);
                            // Short rows are padded with empty strings up to the header width, so
                            // every index stored in titleDict is valid.
                            for (int i = contentList.Count; i < titleList.Count; i++)
                            {
                                contentList.Add(string.Empty);
                            }

                            OrderImportInfo info = new OrderImportInfo();
                            // A row is kept only if the header has ExchangeType, EntrustCode,
                            // FundAccount, EntrustBs and GuadanAmount columns. These checks test
                            // whether the column exists, so a missing column drops every row,
                            // while empty cells are still accepted.
                            if (titleDict.TryGetValue("ExchangeType", out curIndex))
                            {
                                info.Exchange = contentList[curIndex];
                                if (titleDict.TryGetValue("EntrustCode", out curIndex))
                                {
                                    info.ContractCode = contentList[curIndex];
                                    if (titleDict.TryGetValue("FundAccount", out curIndex))
                                    {
                                        info.FundAccount = contentList[curIndex];
                                        if (titleDict.TryGetValue("EntrustBs", out curIndex))
                                        {
                                            string str = contentList[curIndex];
                                            if (!string.IsNullOrWhiteSpace(str))
                                            {
                                                // Single-character fields take the first character
                                                // of the cell; a blank cell leaves the default.
                                                info.Bs = str[0];
                                            }

                                            if (titleDict.TryGetValue("EntrustKp", out curIndex))
                                            {
                                                str = contentList[curIndex];
                                                if (!string.IsNullOrWhiteSpace(str))
                                                {
                                                    info.Direction = str[0];
                                                }
                                            }

                                            double d;
                                            if (titleDict.TryGetValue("EntrustPrice", out curIndex))
                                            {
                                                // An unparseable number leaves EntrustPrice, and
                                                // below EntrustAmount, at its default instead of
                                                // rejecting the row.
                                                if (double.TryParse(contentList[curIndex], out d))
                                                {
                                                    info.EntrustPrice = d;
                                                }
                                            }
                                            if (titleDict.TryGetValue("GuadanAmount", out curIndex))
                                            {
                                                if (double.TryParse(contentList[curIndex], out d))
                                                {
                                                    info.EntrustAmount = d;
                                                }

                                                if (titleDict.TryGetValue("Hedge", out curIndex))
                                                {
                                                    str = contentList[curIndex];
                                                    if (!string.IsNullOrWhiteSpace(str))
                                                    {
                                                        info.Hedge = str[0];
                                                    }
                                                }

                                                // This column's name comes from Const.EntrustProp.
                                                // ExportCommand does not write such a column, so
                                                // sheets it exported leave EntrustProp unset.
                                                if (titleDict.TryGetValue(Const.EntrustProp, out curIndex))
                                                {
                                                    info.EntrustProp = contentList[curIndex];
                                                }

                                                if (titleDict.TryGetValue("WeaveType", out curIndex))
                                                {
                                                    if (!string.IsNullOrWhiteSpace(contentList[curIndex]))
                                                    {
                                                        info.WeaveType = contentList[curIndex][0];
                                                    }
                                                }

                                                // ProductNo and StrategyNo are the columns that
                                                // ExportCommand fills from ProdAccount and CombiNo.
                                                if (titleDict.TryGetValue("ProductNo", out curIndex))
                                                {
                                                    info.ProductNo = contentList[curIndex];
                                                }

                                                if (titleDict.TryGetValue("StrategyNo", out curIndex))
                                                {
                                                    info.StrategyNo = contentList[curIndex];
                                                }

                                                orders.Add(info);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        operater.Close();
                        // The window opens without blocking, even when no row qualified.
                        var view = new OrderImportWnd(orders);
                        view.Show();
                    }
                });
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                // Writes the listed orders that are not final, and whose EntrustProp is blank,
                // LimitOrder or CombOrder, to an Excel file, after two header rows.
                return new RelayCommand<object>((obj) =>
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Title = Prironor.DataModel.Common.ResourceHelper.LoadString(DataModel.Common.StringResourceId.PROMPT_FOLDER);
                    dlg.DefaultExt = ".xls";
                    dlg.Filter = "Excel Files|*.xls;*.xlsx";
                    dlg.FileName = Prironor.DataModel.Common.ResourceHelper.LoadString(DataModel.Common.StringResourceId.ENTRUSTBRW_NEED_SAVE_TITLE);

                    bool? ret = dlg.ShowDialog();
                    if (ret == true)
                    {
                        ExcelOperator operater = new ExcelOperator(dlg.FileName);

                        string error = string.Empty;
                        if (!operater.Open(ExcelOperatorAccess.ReadWrite, ref error))
                        {
                            HsMessageBox.Show(error);
                            return;
                        }

                        int curRows = 0;
                        // Built once per view model and reused, so the localized captions stay as
                        // they were at the first export.
                        if (clist == null)
                        {
                            clist = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("ExchangeType", ResourceHelper.LoadString(StringResourceId.EXCHANGE_TYPE)),
                    new KeyValuePair<string, string>("EntrustCode", ResourceHelper.LoadString(StringResourceId.CONTRACT_CODE)),
                    new KeyValuePair<string, string>("FundAccount", ResourceHelper.LoadString(StringResourceId.FUND_ACCOUNT)),
                    new KeyValuePair<string, string>("EntrustBs", ResourceHelper.LoadString(DataModel.Common.StringResourceId.INQ_DIRECTION)),
                    new KeyValuePair<string, string>("EntrustKp", ResourceHelper.LoadString(DataModel.Common.StringResourceId.HEDG_EB_OFFSETFLAG)),
                    new KeyValuePair<string, string>("EntrustPrice", ResourceHelper.LoadString(DataModel.Common.StringResourceId.COND_ODR_ZH02)),
                    new KeyValuePair<string, string>("GuadanAmount", ResourceHelper.LoadString(DataModel.Common.StringResourceId.ENTRUST_NUM)),
                    new KeyValuePair<string, string>("Hedge", ResourceHelper.LoadString(DataModel.Common.StringResourceId.HEDGE_FLAG)),
                    new KeyValuePair<string, string>("WeaveType", ResourceHelper.LoadString(DataModel.Common.StringResourceId.COMPREHENSIVE_OPTIONS)),
                    new KeyValuePair<string, string>("ProductNo", ResourceHelper.LoadString(DataModel.Common.StringResourceId.PRODUCT_NUMBER)),
                    new KeyValuePair<string, string>("StrategyNo", ResourceHelper.LoadString(StringResourceId.STRATEGY_NUMBER))
                };
                        }
                        int curCol = 0;
                        List<string> titles = clist.Select(x => x.Key).ToList();
                        // Row 0 holds the keys that ImportCommand matches on and row 1 the
                        // localized captions, so order data starts at row 2.
                        operater.WriteRow(curRows++, curCol, titles);
                        List<string> names = clist.Select(x => x.Value).ToList();
                        operater.WriteRow(curRows++, curCol, names);

                        foreach (var item in GuaDanList)
                        {
                            if (!item.IsFinalState)
                            {
                                // Orders with any other entrust property are left out of the file.
                                if (string.IsNullOrWhiteSpace(item.EntrustProp) ||
                                    item.EntrustProp == EntrustProp.LimitOrder ||
                                    item.EntrustProp == EntrustProp.CombOrder)
                                {
                                    // Values follow clist's column order. ProdAccount and CombiNo
                                    // fill the ProductNo and StrategyNo columns, and null values
                                    // become empty cells.
                                    operater.WriteRow(curRows++, curCol, new List<string>()
                        {
                            item.ExchangeType,
                            item.EntrustCode,
                            item.FundAccount,
                            item.EntrustBs.ToString(),
                            item.EntrustKp.ToString(),
                            item.EntrustPrice.ToString(),
                            item.GuadanAmount.ToString(),
                            item.Hedge.ToString(),
                            item.WeaveType.ToString(),
                            item.ProdAccount?.ToString() ?? "",
                            item.CombiNo?.ToString() ?? ""
                        });
                                }
                            }
                        }

                        operater.Close();

                        HsMessageBox.Show(ResourceHelper.LoadString(StringResourceId.ERR_SAVE_SUCCESS));
                    }
                });
            }
        }

        public ICommand ShowChangeOrderByOpponentPriceCommand
        {
            get
            {
                // Hands the order to OpponentPriceOrderQueue, keyed by contract code and exchange
                // type, after the same final-state and not-allowed checks as the price commands.
                return new RelayCommand<object>((obj) =>
                {
                    RspQryOrder order = obj as RspQryOrder;
                    if (order == null)
                        return;

                    if (order.IsFinalState)
                    {
                        HsMessageBox.Show(StringResourceId.ERR_INVALID_WITHDRAW);
                        return;
                    }

                    if (ConstDef.NotAllowModifyPriceOrder.Contains((OrderCommandExt)order.OrderCommand) || ConstDef.NotAllowModifyPriceOrderProp.Contains(order.EntrustProp))
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString(StringResourceId.ERROR_NOT_ALLOW_MODIFY_PRICE));
                        return;
                    }

                    // The order's Key travels with it as BusinessOrderKey, together with the order
                    // itself and the current exchange time.
                    OpponentPriceOrderParam param = new OpponentPriceOrderParam()
                    {
                        InsertTime = PublicDataService.GetInstance().GetCurrentExchangeTime(""),
                        BusinessOrderKey = order.Key,
                        RspQryOrder = order
                    };

                    //端上监控对价下单 -- 不需要提示 ，点击后直接开始监控
                    OpponentPriceOrderQueue.Instance.AddOpponentPriceOrder(order.EntrustCode, order.ExchangeType, param);
                    return;
                });
            }
        }

        public ICommand AutoWithdrawTimeEditedCommand
        {
            get
            {
                // Runs when a row's auto-withdraw time editor is committed. A cleared value
                // cancels the pending timer; a set value schedules WithdrawOrder at the computed
                // expire time.
                return new RelayCommand<object>(obj =>
                {
                    HsDatePicker control = obj as HsDatePicker;
                    if (control == null)
                        return;
                    RspQryOrder item = control.DataContext as RspQryOrder;
                    if (item == null)
                        return;

                    // A final order is only logged, with no message box.
                    if (item.IsFinalState)
                    {
                        NLogger.LogBusiError(StringResourceId.Err_Invalid_Withdraw);
                        return;
                    }
                    // A cleared picker cancels the cell edit, removes any timer for this Key and
                    // exchange type, and clears the row's time.
                    if (control.Value == null)
                    {
                        EditableSettingDataGrid dataGrid = TreeHelper.TryFindParent<EditableSettingDataGrid>(control);

                        if (dataGrid != null && dataGrid.IsEditingRow)
                        {
                            dataGrid.CancelEdit(System.Windows.Controls.DataGridEditingUnit.Cell);
                        }
                        //移除定时撤单
                        WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(item.Key, item.ExchangeType);
                        item.AutoWithdrawTimeDt = null;
                        return;
                    }

                    //获得当前exchange time
                    DateTime curDt = PublicDataService.GetInstance().GetCurrentExchangeTime(item.ExchangeType);

                    // The chosen time is read from item.AutoWithdrawTimeDt rather than
                    // control.Value, so the picker's binding must already have written it there.
                    // It is passed with the current exchange time to GenerateExpireDateTime, and
                    // the result is stored back.
                    item.AutoWithdrawTimeDt = WithdrawOrderTimer.Instance.GenerateExpireDateTime(curDt, item.AutoWithdrawTimeDt.Value);

                    WithdrawOrderParam orderParam = new WithdrawOrderParam()
                    {
                        InsertTime = curDt,
                        ExpireTime = item.AutoWithdrawTimeDt.Value,
                        BusinessOrderKey = item.Key,
                        RspQryOrder = item
                    };

                    //设置定时撤单
                    WithdrawOrderTimer.Instance.AddWithdrawOrderTimer(WithdrawOrder, orderParam, item.AutoWithdrawTimeDt.Value);
                });
            }
        }

        public ICommand ExportToConditionOrderCommand
        {
            get
            {
                // Passes a copy of the current rows, so later list changes do not reach the
                // export.
                return new RelayCommand<object>(obj =>
                {
                    OrderExportToConditionHelper.Instance.ExportToCondition(GuaDanList.ToList());
                });
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 撤单请求
        /// </summary>
        private void WithdrawOrder(WithdrawOrderParam orderParam)
        {
            // Timer callback registered by AutoWithdrawTimeEditedCommand. It checks the final
            // state again because the order may have finished while the timer was pending.
            RspQryOrder item = orderParam.RspQryOrder;
            if (item == null)
                return;

            if (item.IsFinalState)
            {
                NLogger.LogBusiError(StringResourceId.Err_Invalid_Withdraw);
                return;
            }
            // The cancel and the timer removal run on a background task. The message text is built
            // with the exchange time at firing and passed to TryRemoveWithdrawOrder.
            Task.Factory.StartNew(new Action(() =>
            {
                string contents = string.Format(
                StringResourceId.TSK_AUTO_WITHDRAW_TIME_REACHED.ToString(),
                item.EntrustCode,
                item.ExchangeType,
                PublicDataService.GetInstance().GetCurrentExchangeTime(item.ExchangeType).ToString(StringResourceId.DATETIME_LONG_FORMAT));
                QryWithdrawOrder(item);
                // The timer entry is removed once QryWithdrawOrder returns, whatever Withdraw
                // returned.
                WithdrawOrderTimer.Instance.TryRemoveWithdrawOrder(item.Key, item.ExchangeType, contents);
            }));
        }

        /// <summary>
        /// 批量撤单
        /// </summary>
        /// <param name="nowList">要撤的单</param>
        /// <param name="confirmStr">自定义内容提示框</param>
        public void MutipleWithdraw(IList<RspQryOrder> nowList, string confirmStr)
        {
            // The confirmation shows only while CancelOrderPrompt is on. Unticking the dialog's
            // prompt-again option turns that setting off, which also silences the prompts in
            // Withdraw and MouseDoubleClick.
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(StringResourceId.PROMPT), confirmStr, "");
                bool isOk = dialog.ShowModal();
                if (!isOk)
                    return;
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // Requests are sent one by one on a background task, skipping final orders; an empty
            // list sends nothing, but the prompt has already been shown.
            Task.Factory.StartNew(new Action(() =>
            {
                foreach (var order in nowList)
                {
                    if (order.IsFinalState)
                    {
                        continue;
                    }
                    QryWithdrawOrder(order);
                }
            }));
        }

        private void WithdrawAllOrder()
        {

            // The snapshot is taken on the calling thread, so the background loop is not affected
            // by InsertOrder changing the list meanwhile.
            List<RspQryOrder> nowList = GuaDanList.ToList();
            if (nowList?.Count > 0)
            {
                // This path always asks for its own confirmation, regardless of CancelOrderPrompt.
                if (HsMessageBox.Show(ResourceUtility.LoadString(StringResourceId.PARTQRY_ISORDERS), ResourceUtility.LoadString(StringResourceId.COMMON_QRY_CAPTION),
                                   MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.OK)
                {
                    Task.Factory.StartNew(new Action(() =>
                    {
                        foreach (var order in nowList)
                        {
                            QryWithdrawOrder(order);
                        }
                    }));
                }
            }
            else
            {
                // With no rows, only an informational message is shown.
                HsMessageBox.Show(ResourceUtility.LoadString(StringResourceId.ERR_DEPART_ALLSUCCESS), ResourceUtility.LoadString(StringResourceId.COMMON_QRY_CAPTION));
            }
        }

        /// <summary>
        /// Every cancel path ends here. Null or final orders are skipped silently, and telephone is
        /// only filled in by the teller-mode double-click path.
        /// </summary>
        private void QryWithdrawOrder(RspQryOrder item, string telephone = "")
        {
            if (item == null)
                return;

            if (item.IsFinalState)
                return;

            // RequestID is always m_WithdrawRequestId, so a response cannot be matched to one
            // order by ID; the entrust fields copied from the order identify it instead.
            ReqWithdrawField req = new ReqWithdrawField
            {
                RequestID = m_WithdrawRequestId,
                EntrustNo = item.EntrustNo,
                ConfirmId = item.ConfirmId,
                SessionNo = item.SessionNo,
                EntrustReference = item.EntrustReference,
                ExchangeType = item.ExchangeType,
                EntrustCode = item.EntrustCode,
                InitDate = item.InitDate,
                ProdAccount = item.ProdAccount,
                TelePhone = telephone
            };

            // The sending account is resolved from the order's fund account, broker and access
            // platform rather than from the current user, so each order is cancelled under the
            // account it belongs to.
            UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(item.FundAccount, item.BrokerId, item.AccessPlatType);

            // A log entry is written only when Withdraw returns true; a false return is not
            // reported here.
            if (ClientService.GetInstance().Withdraw(req, user))
            {
                NLogger.LogBusiInfo(StringResourceId.CANCEL_SUC + item.EntrustNo + StringResourceId.COMMA
                    + item.EntrustCode + StringResourceId.CANCEL_REQUEST_REFUSED);
            }
        }

        /// <summary>
        /// Handler for ClientService.RspWithdrawNotice. It logs only failed responses that carry
        /// this class's request ID, with entrust number, code, error number and text; successes and
        /// other IDs are ignored.
        /// </summary>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            if (value.RequestID == m_WithdrawRequestId && value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format("{0} {1} {2} {3}", value.EntrustNo, value.EntrustCode, value.ErrorNo, value.ErrorInfo));
            }
        }

        /// <summary>
        /// 过滤条件，用于各种配置
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private bool FilterOrder(RspQryOrder c)
        {
            //管理员账户可以查看下单人员是所有人的
            if (userBaseBack.AccountID == AccountType.MASTER_ACCOUNT || c.GetUserKey() == userBaseBack.GetUserKey())
            {
                // Used by LoadOrderList: only non-final orders pass, and only for a master account
                // or an order with the cached user's key. Unlike InsertOrder it does not check
                // TraderId, which LoadOrderList already passed to the fetch.
                if (!c.IsFinalState)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 事件
        /// <summary>
        /// Cancels the double-clicked row's order when IsClickWithdraw is on. It uses the same
        /// optional confirmation as Withdraw, plus a phone field in teller mode.
        /// </summary>
        private void MouseDoubleClick(object obj)
        {
            ExCommandParameter pdata = obj as ExCommandParameter;
            if (pdata == null) return;
            RoutedEventArgs e = pdata.EventArgs as RoutedEventArgs;

            //获得行数据
            System.Windows.Controls.DataGridRow datagrid = null;
            if (e != null)
            {
                // The row is found from the routed event; a double-click outside a row does
                // nothing.
                datagrid = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            }
            if (datagrid == null)
                return;

            System.Windows.Controls.DataGrid dataGrid = pdata.Sender as System.Windows.Controls.DataGrid;

            // Double-clicks in the withdraw, modify-price and COLUMN_CLOPTRATEDATE columns are
            // ignored, matched by comparing header text with the localized strings, so using those
            // cells never also cancels the order.
            if (dataGrid != null && dataGrid.CurrentColumn != null)
            {
                var obj1 = dataGrid.CurrentColumn.Header;
                if (obj1.ToString() == Utilities.ResourceUtility.LoadString(StringResourceId.TXT_WITHDRAW) ||
                    obj1.ToString() == Utilities.ResourceUtility.LoadString(StringResourceId.TXT_MODIFY_PRICE) || obj1.ToString() == Utilities.ResourceUtility.LoadString(StringResourceId.COLUMN_CLOPTRATEDATE))
                {
                    return;
                }
            }

            // This setting is checked before any prompt, so with IsClickWithdraw off a
            // double-click never cancels.
            if (!ConfigManager.GetInstance().BizConfig.IsClickWithdraw)
                return;

            RspQryOrder item = datagrid.DataContext as RspQryOrder;
            if (item == null)
                return;

            UserParam param = null;
            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO2);
                // The direction text is chosen by EntrustBs: '2' and '1' each have their own
                // resource, and any other value keeps CANCEL_PROMPT_INFO2.
                if (item.EntrustBs == '2')
                    cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO1);
                else if (item.EntrustBs == '1')
                    cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO);
                string content = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO3) + item.EntrustCode + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO4) + item.EntrustPrice + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO5) + item.GuadanAmount + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO6) + cancelOrderPromptStr;

                MTOrderConfirmDialog confirmDialog;
                //电销模式下在此增加联系电话
                if (UserLoginMgr.GetInstance().TellerMode)
                {
                    // In teller mode the dialog gets a phone field that starts empty. The
                    // ReqQryDictaterInfo callback later fills it on the UI thread, possibly while
                    // the dialog is already open.
                    param = new UserParam() { ParamName = Utilities.ResourceUtility.LoadString(StringResourceId.COLUMN_TEL), ParamValue = "" };
                    confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(StringResourceId.PROMPT), content, param);
                    //获取联系方式
                    ClientService.GetInstance().ReqQryDictaterInfo(new ReqDictaterInfo() { FundAccount = item.FundAccount }, item.UserInfo, (rsp) =>
                    {
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            confirmDialog.SetValue(param.ParamName, rsp.Telephone);
                        }));
                    });
                }
                else
                {
                    confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(StringResourceId.PROMPT), content, "");
                }

                // ShowModal blocks until the dialog closes; a cancel returns without sending
                // anything.
                bool isOk = confirmDialog.ShowModal();
                if (!isOk)
                    return;
                if (!confirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            // Whatever param.ParamValue holds after the dialog closes is sent as the telephone.
            // When there was no prompt, or outside teller mode, an empty string is sent.
            QryWithdrawOrder(item, param != null ? param.ParamValue : string.Empty);
        }

        /// <summary>
        /// 撤单事件
        /// </summary>
        /// <param name="obj"></param>
        private void Withdraw(Object obj)
        {
            // Handler for a row's withdraw button. It rejects final orders with a log entry, shows
            // the optional confirmation without a phone field, then cancels through
            // QryWithdrawOrder.
            RspQryOrder item = obj as RspQryOrder;
            if (item == null)
                return;

            if (item.IsFinalState)
            {
                NLogger.LogBusiError(StringResourceId.Err_Invalid_Withdraw);
                return;
            }

            if (ConfigManager.GetInstance().BizConfig.CancelOrderPrompt)
            {
                string cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO2);
                if (item.EntrustBs == '2')
                    cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO1);
                else if (item.EntrustBs == '1')
                    cancelOrderPromptStr = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO);
                string content = Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO3) + item.EntrustCode + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO4) + item.EntrustPrice + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO5) + item.GuadanAmount + StringResourceId.CHAR_GAP +
                    Utilities.ResourceUtility.LoadString(StringResourceId.CANCEL_PROMPT_INFO6) + cancelOrderPromptStr;
                MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog(ResourceUtility.LoadString(StringResourceId.PROMPT), content, "");
                bool isOk = confirmDialog.ShowModal();
                if (!isOk)
                    return;
                if (!confirmDialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.CancelOrderPrompt = false;
                }
            }

            QryWithdrawOrder(item);
        }
        #endregion
    }
}
