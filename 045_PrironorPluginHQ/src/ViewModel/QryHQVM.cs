/*
 * Backs a WPF quote board. Per-market snapshot collections are bound to tabs, a watchlist of
 * chosen instruments is kept, an option T-quote view pairs call and put rows, and clicks on grid
 * rows become EntrustHq messages on the event aggregator. Row load and unload commands queue
 * instruments into two static lists under one lock, and a background thread started by the
 * constructor drains them every 200 ms into subscribe and cancel requests. Aggregator messages and
 * ClientService events feed the watchlist, rebind markets or replay subscriptions after reconnect.
 * Snapshot pushes for the option underlying are copied into the shown row on the dispatcher by
 * UpdateHQ.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.HQ.View;
using Prironor.Plugin.KLines;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// INFO 行情的ViewModel
    /// </summary>
    public class QryHQVM : INotifyPropertyChanged,
                           IHandle<ReqEntrustField>,
                           IHandle<RspCheckCode>,
                           IHandle<PluginBase>,
                           IHandle<H5Linked>,
                           IHandle<CustomArbUpdate>
    {
        /// <summary>
        /// Rows currently loaded in any grid, grouped by ExchangeType. LoadingRow adds to it,
        /// UnLoadingRow removes by code, and ResubscribeExchange uses it to cancel every group and
        /// resubscribe one. Only the UI-command handlers touch it, and no lock is taken.
        /// </summary>
        private Dictionary<string, List<RspQryHQSnapshot>> selfSubList = new Dictionary<string, List<RspQryHQSnapshot>>();

        #region 变量

        #region public标识
        /// <summary>
        /// Static, so it is shared by every instance. LoadingRow overwrites it with each row the
        /// grid loads, including rows whose DataContext is not a snapshot.
        /// </summary>
        public static DataGridRow DgRow = null; //当前行情表格用的标识
        /// <summary>
        /// Holds whatever UcfContext.PluginOper.OpenPlugin returned on the last double-click of a
        /// securities row. MouseDoubleClick casts it to KLineFromQUABERIX to pass the code on.
        /// </summary>
        private static PluginBase hQFromQUABERIXPlugin = null; //IUV插件的标识
        /// <summary>
        /// Set only by the first non-null PluginBase message. Later messages are ignored.
        /// </summary>
        private static PluginBase HqPlugin = null; //本插件的标识
        /// <summary>
        /// Reassigned with a fresh Thread over RecvData by every constructor. StartHQDeal only
        /// starts it while threadFlag is false.
        /// </summary>
        private static Thread mHQSubCancelThread = null; //订阅和退订的进程标识
        /// <summary>
        /// Dropdown entries that SelectSameCode rewrites in place, so bound controls keep the same
        /// CSelectCode objects where the count allows.
        /// </summary>
        public static ObservableCollection<CSelectCode> SelectAllCode = new ObservableCollection<CSelectCode>(); //下拉栏的代码
        /// <summary>
        /// Backing field for Code. Mouse_Down assigns it from the grid's selected item before it
        /// checks whether that item is usable.
        /// </summary>
        private RspQryHQSnapshot code; //当前选择代码
        public static double FairValuePric = 0; //40项的FV50,仅供使用
        #endregion public标识

        #region private标识
        /// <summary>
        /// Shared between the UI thread, which adds and removes rows, and the worker thread, which
        /// sends and clears the list. Both sides lock on this list while touching either list.
        /// </summary>
        private static List<RspQryHQSnapshot> m_SubCodeList = new List<RspQryHQSnapshot>(); //需订阅的代码
        /// <summary>
        /// Guarded by the lock on m_SubCodeList, like its partner. LoadingRow and UnLoadingRow each
        /// add a row to one list and remove it from the other. For example, a row that loads and
        /// then unloads within one 200 ms tick is left only here, so the worker cancels it and does
        /// not subscribe it.
        /// </summary>
        private static List<RspQryHQSnapshot> m_CancaelSubCodeList = new List<RspQryHQSnapshot>(); //需退订的代码
        /// <summary>
        /// StartHQDeal checks and sets this, so the worker is started only while it is false. The
        /// finalizer clears it again.
        /// </summary>
        private static bool threadFlag = false; //线程标识:防止多次启动线程

        /// <summary>
        /// Rebuilt each time SelfHQSettings runs and disposed when its dialog closes.
        /// </summary>
        private SelfHQSettingsView selfHQSetting; //自选行情设置View

        /// <summary>
        /// Built on the first SelfHQSettings call from the keys of PublicDataService.Market,
        /// skipping "COMBHQ". It is reused afterwards without being refreshed.
        /// </summary>
        private List<HqExchangeOpr> allExchanges; //所有交易所集合
        /// <summary>
        /// Header text of the market tab that was selected when the settings dialog last opened. It
        /// keeps its old value if SelfHQSettings receives something other than a TabControl.
        /// </summary>
        private string lastExchange; //当前选中交易所类型

        #endregion private标识

        #region 值变化的变量
        public event PropertyChangedEventHandler PropertyChanged; //属性变化的事件处理类型

        /// <summary>
        /// Backs SelectedIndex, whose setter raises no PropertyChanged.
        /// </summary>
        private int m_SelectedIndex = 0; //当前选择的索引

        private ObservableCollection<RspQryHQSnapshot> m_HqList; //行情集合

        /// <summary>
        /// PluginOpened points this at PublicDataService.Market["COMB"] when that key exists, so it
        /// shares that collection rather than copying it.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> m_ArbCodeHQList; //IUV的组合行情的List，不显示，只是为了保存HQ

        /// <summary>
        /// Bound to Market["COMBHQ"] by PluginOpened. DeleteCombHQCommand removes rows from it,
        /// which also removes them from the shared Market collection because the reference is the
        /// same.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> m_SelfArbCodeHQList; //IUV的组合行情的List，显示

        private ObservableCollection<RspQryHQSnapshot> m_OptionHQList; //期权的List

        private ObservableCollection<RspQryHQSnapshot> m_SelfHQList; //自选行情集合

        /// <summary>
        /// PluginOpened assigns the very collection stored under "SH0", so rows added to or changed
        /// in that market collection elsewhere show up here without a rebind. The other market
        /// fields follow the same pattern with their own keys.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> m_SecuSHHQList; //股票上证行情

        private ObservableCollection<RspQryHQSnapshot> m_SecuSZHQList; //股票深证行情

        private ObservableCollection<RspQryHQSnapshot> m_FutuSHHQList; //上证期货行情

        private ObservableCollection<RspQryHQSnapshot> m_FutuZjHQList; //中金期货行情

        private ObservableCollection<RspQryHQSnapshot> m_FutuSNYHQList; //上能源期货行情

        /// <summary>
        /// Underlying code chosen in the option view. TQuoteLoaded, SelectedCodeChanged and
        /// MonthChanged all pass it to PublicDataService to fetch months and option rows.
        /// </summary>
        private string m_SelectedCode; //期权选择的合格

        /// <summary>
        /// Mouse_Down skips publishing when the clicked row's Code equals this. Only Code is
        /// compared, so the same code on another exchange is also treated as a repeat.
        /// </summary>
        private string m_LastClickCode; //最近点击的行情代码

        /// <summary>
        /// Replaced by TQuoteLoaded with the SubjectCode of every underlying that PublicDataService
        /// reports.
        /// </summary>
        private ObservableCollection<string> m_TargetCodes; //曾经选择过的期权标的
        private OptionMonth m_DefaultMonth; //当前期权标的选择的月份
        private ObservableCollection<OptionMonth> m_AllMonth; //所有的月份的代码

        /// <summary>
        /// Call rows for one month. They pair by index with m_DownOptionList to build
        /// m_OptionLists.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> m_UpOptionList; //一个月份对应的上证认购期权行情

        private ObservableCollection<RspQryHQSnapshot> m_DownOptionList; //一个月份对应的上证认沽期权行情

        /// <summary>
        /// Rows for the option underlying. SelectedCodeChanged adds a placeholder row, MonthChanged
        /// clears and refills it, and HQSnapshotRecv adds or updates rows from snapshot pushes.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> m_SubjectInfoLists; //标的代码行情信息

        private ObservableCollection<RspQryHQSnapshot> m_FutuDLHQList; //大连期货行情

        private ObservableCollection<RspQryHQSnapshot> m_FutuZZHQList; //郑州期货行情

        /// <summary>
        /// Each tuple is (UpOptionList[i], DownOptionList[i]). Mouse_Down and MouseDoubleClick
        /// choose Item1 or Item2 by the clicked column.
        /// </summary>
        private ObservableCollection<Tuple<RspQryHQSnapshot, RspQryHQSnapshot>> m_OptionLists; //上证期权行情

        private object m_SelectedItem; //当前选中的行情标签页
        /// <summary>
        /// Raises PropertyChanged on every set, even when the same snapshot is assigned again.
        /// </summary>
        public RspQryHQSnapshot Code
        {
            get { return code; }
            set
            {
                code = value;
                OnPropertyUpdate("Code");
            }
        }//当前选择代码
        #endregion 值变化的变量

        #endregion 变量

        #region 方法

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public QryHQVM()
        {
            // The option collections are created before anything else subscribes, so
            // HQSnapshotRecv and the option commands never see them as null.
            DownOptionList =
                new ObservableCollection<RspQryHQSnapshot>();
            UpOptionList =
                new ObservableCollection<RspQryHQSnapshot>();
            SubjectInfoLists = new ObservableCollection<RspQryHQSnapshot>();
            OptionLists = new ObservableCollection<Tuple<RspQryHQSnapshot, RspQryHQSnapshot>>();
            // Seeds the watchlist from ClientService before the SelfHQAdded handler is attached,
            // so later additions arrive through SelfHQMgrAddNotify.
            SelfHQList =
                new ObservableCollection<RspQryHQSnapshot>(ClientService.GetInstance().GetSelfHQ(false, false));
            QryHQServiceEx.SelfHQAdded += SelfHQMgrAddNotify;
            // A new thread object is created for every instance, but StartHQDeal only starts it
            // while threadFlag is false.
            mHQSubCancelThread = new Thread(RecvData);
            StartHQDeal();

            // The isPush flag is dropped. HQSnapshotRecv itself filters for the current option
            // underlying and moves any UI change onto the dispatcher.
            ClientService.GetInstance().RspQryHQSnapshotNotify += (hq, isPush) => HQSnapshotRecv(hq);

            // When code info finishes initialising, ClientService_CodeInfoInitNotify rebinds the
            // market collections through PluginOpened.
            ClientService.GetInstance().CodeInfoInitNotify += ClientService_CodeInfoInitNotify;
        }
        #endregion 构造函数



        /// <summary>
        /// 析构函数
        /// </summary>
        ~QryHQVM()
        {
            // Runs on the finalizer thread. Besides unhooking the aggregator and the SelfHQAdded
            // handler, clearing threadFlag lets the next instance's StartHQDeal start its own
            // worker.
            UcfContext.EventAggregator.Unsubscribe(this); //取消订阅消息
            QryHQServiceEx.SelfHQAdded -= SelfHQMgrAddNotify;
            threadFlag = false; //关闭线程
        }

        #region 定义值变化的变量
        /// <summary>
        /// 属性变量时调用
        /// </summary>
        /// <param name="e"></param>
        private void OnPropertyUpdate(String e)
        {
            // The null check avoids a NullReferenceException when nothing is bound yet.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(e));
            }
        }
        #endregion 定义值变化的变量

        #region 定义一系列高效率方法

        /// <summary>
        /// 开启行情订阅线程
        /// </summary>
        private void StartHQDeal()
        {
            // threadFlag is static, so the first instance to reach this starts the worker and
            // later instances skip the start.
            if (!threadFlag)
            {
                threadFlag = true;
                // As a background thread, the endless loop does not keep the process alive once
                // the foreground threads end.
                mHQSubCancelThread.IsBackground = true;
                mHQSubCancelThread.Start();
            }
        }

        /// <summary>
        /// 处理行情的订阅和退订
        /// </summary>
        private static void RecvData()
        {
            while (true)
            {
                // Requests are batched: anything queued during a 200 ms interval goes out
                // together, so a row can wait up to one interval before its subscription is sent.
                Thread.Sleep(200);

                // The quick empty check runs without the lock, so an idle tick does not contend
                // with the UI thread.
                if (m_SubCodeList.Count == 0 && m_CancaelSubCodeList.Count == 0)
                {
                    continue;
                }

                List<RspQryHQSnapshot> subList;
                List<RspQryHQSnapshot> cancelList;
                // One lock object guards both lists. LoadingRow, UnLoadingRow, MonthChanged and
                // HQUnLoaded take the same lock, so each snapshot taken here is consistent between
                // the two lists.
                lock (m_SubCodeList)
                {
                    subList = new List<RspQryHQSnapshot>(m_SubCodeList);
                    cancelList = new List<RspQryHQSnapshot>(m_CancaelSubCodeList);
                    m_SubCodeList.Clear();
                    m_CancaelSubCodeList.Clear();
                }

                for (int index = 0; index < subList.Count; index++)
                {
                    // A zero LastPx is treated as having no price yet, so a one-off query is sent
                    // before subscribing. For example, with 3 queued rows where only one has
                    // LastPx 0, one ReqQuotaQry goes out, followed by a single ReqSubHq for all 3.
                    if (subList[index].LastPx == 0)
                    {
                        ClientService.GetInstance().ReqQuotaQry(subList[index].Code, subList[index].ExchangeType);
                    }
                }

                // Both requests are sent on every non-idle tick, even when one of the copied lists
                // is empty.
                ClientService.GetInstance().ReqSubHq(subList);

                ClientService.GetInstance().ReqCancelSubHq(cancelList);

                // Both lists were copied and cleared under the lock, so rows added from the UI
                // thread during the requests are sent on the next tick.
            }
        }

        /// <summary>
        /// 获取或设置当前选择的索引
        /// </summary>
        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            // No PropertyChanged is raised here, so bindings that read SelectedIndex are not told
            // when it changes.
            set
            {
                m_SelectedIndex = value;
            }
        }

        /// <summary>
        /// 获取或设置全部代码列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return m_HqList; }
            set
            {
                m_HqList = value;
                this.OnPropertyUpdate("AllCode");
            }
        }

        /// <summary>
        /// 获取或设置套利行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> ArbCodeHQList
        {
            get { return m_ArbCodeHQList; }
            set
            {
                m_ArbCodeHQList = value;
                OnPropertyUpdate("ArbCodeHQList");
            }
        }

        /// <summary>
        /// 获取或设置自选的套利行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SelfArbCodeHQList
        {
            get { return m_SelfArbCodeHQList; }
            set
            {
                m_SelfArbCodeHQList = value;
                OnPropertyUpdate("SelfArbCodeHQList");
            }
        }

        /// <summary>
        /// 获取或设置期权行情
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> OptionHQList
        {
            get { return m_OptionHQList; }
            set
            {
                m_OptionHQList = value;
                OnPropertyUpdate("OptionHQList");
            }
        }

        /// <summary>
        /// 获取或设置自选行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SelfHQList
        {
            get { return m_SelfHQList; }
            set
            {
                m_SelfHQList = value;
                OnPropertyUpdate("SelfHQList");
            }
        }

        /// <summary>
        /// 获取或设置上证行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SecuSHHQList
        {
            get { return m_SecuSHHQList; }
            set
            {
                m_SecuSHHQList = value;
                OnPropertyUpdate("SecuSHHQList");
            }
        }

        /// <summary>
        /// 获取或设置深证行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SecuSZHQList
        {
            get { return m_SecuSZHQList; }
            set
            {
                m_SecuSZHQList = value;
                OnPropertyUpdate("SecuSZHQList");
            }
        }

        /// <summary>
        /// 获取或设置上期Futu行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> FutuSHHQList
        {
            get { return m_FutuSHHQList; }
            set
            {
                m_FutuSHHQList = value;
                OnPropertyUpdate("FutuSHHQList");
            }
        }

        /// <summary>
        /// 获取或设置中金Futu行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> FutuZjHQList
        {
            get { return m_FutuZjHQList; }
            set
            {
                m_FutuZjHQList = value;
                OnPropertyUpdate("FutuZjHQList");
            }
        }

        /// <summary>
        /// 获取或设置当前期权透视界面的代码
        /// </summary>
        public String SelectedCode
        {
            get { return m_SelectedCode; }
            set
            {
                m_SelectedCode = value;
                OnPropertyUpdate("SelectedCode");
            }
        }

        /// <summary>
        /// 获取或设置所有有期权代码的标的
        /// </summary>
        public ObservableCollection<string> TargetCodes
        {
            get { return m_TargetCodes; }
            set
            {
                m_TargetCodes = value;
                OnPropertyUpdate("TargetCodes");
            }
        }

        /// <summary>
        /// 获取或设置默认的交割月份
        /// </summary>
        public OptionMonth DefaultMonth
        {
            get { return m_DefaultMonth; }
            set
            {
                m_DefaultMonth = value;
                OnPropertyUpdate("DefaultMonth");
            }
        }

        /// <summary>
        /// 获取或设置所有的交割月份
        /// </summary>
        public ObservableCollection<OptionMonth> AllMonth
        {
            get { return m_AllMonth; }
            set
            {
                m_AllMonth = value;
                OnPropertyUpdate("AllMonth");
            }
        }

        /// <summary>
        /// 获取或设置认购代码的行情集合
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> UpOptionList
        {
            get { return m_UpOptionList; }
            set
            {
                m_UpOptionList = value;
                OnPropertyUpdate("UpOptionList");
            }
        }

        /// <summary>
        /// 获取或设置认沽代码的行情集合
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> DownOptionList
        {
            get { return m_DownOptionList; }
            set
            {
                m_DownOptionList = value;
                OnPropertyUpdate("DownOptionList");
            }
        }

        /// <summary>
        /// 获取或设置标的集合
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> SubjectInfoLists
        {
            get { return m_SubjectInfoLists; }
            set
            {
                m_SubjectInfoLists = value;
                OnPropertyUpdate("SubjectInfoLists");
            }
        }

        /// <summary>
        /// 获取或设置大连Futu行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> FutuDLHQList
        {
            get { return m_FutuDLHQList; }
            set
            {
                m_FutuDLHQList = value;
                OnPropertyUpdate("FutuDLHQList");
            }
        }

        /// <summary>
        /// 获取或设置郑州Futu行情列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> FutuZZHQList
        {
            get { return m_FutuZZHQList; }
            set
            {
                m_FutuZZHQList = value;
                OnPropertyUpdate("FutuZZHQList");
            }
        }

        /// <summary>
        /// 获取或设置行情集合
        /// </summary>
        public ObservableCollection<Tuple<RspQryHQSnapshot, RspQryHQSnapshot>> OptionLists
        {
            get { return m_OptionLists; }
            set
            {
                m_OptionLists = value;
                OnPropertyUpdate("OptionLists");
            }
        }

        /// <summary>
        /// 获取或设置上能源期货行情
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> FutuSNYHQList
        {
            get { return m_FutuSNYHQList; }
            set
            {
                m_FutuSNYHQList = value;
                OnPropertyUpdate("FutuSNYHQList");
            }
        }

        #endregion 定义一系列高效率方法

        #region 定义ICommand绑定事件
        /// <summary>
        /// 获取改变当前期权标的的命令
        /// </summary>
        public ICommand ISelectionItemChanged
        {
            get
            {
                // Each read of the property builds a new RelayCommand. The handler leaves early on
                // a null parameter, null event args or a selection that removes a tab without
                // adding one.
                return new RelayCommand<ExCommandParameter>(para =>
                {
                    if (para == null || para.EventArgs == null)
                    {
                        return;
                    }

                    SelectionChangedEventArgs selectedEventArgs = para.EventArgs as SelectionChangedEventArgs;
                    // AddedItems is indexed at 0 below, so a selection change that adds nothing
                    // returns here.
                    if (selectedEventArgs == null || selectedEventArgs.AddedItems == null || selectedEventArgs.RemovedItems == null || selectedEventArgs.AddedItems.Count == 0)
                    {
                        return;
                    }

                    // The added item is taken to be a TabItem whose Content is an HsDataGrid.
                    // GetScrollViewer is then called on that grid.
                    TabItem ti = (selectedEventArgs.AddedItems[0]) as TabItem;
                    HsDataGrid oldIndex = ti.Content as HsDataGrid;
                    oldIndex.GetScrollViewer();
                });
            }
        }

        /// <summary>
        /// 获取或设置当前选中的行情标签页，切换时重新订阅该页的行情
        /// </summary>
        public object SelectedItem
        {
            get { return m_SelectedItem; }
            set
            {
                // PropertyChanged is raised before the resubscription, so bound views update even
                // if the tab holds no HsDataGrid.
                m_SelectedItem = value;
                OnPropertyUpdate("SelectedItem");
                if (SelectedItem == null)
                {
                    return;
                }

                TabItem tabItem = (TabItem)SelectedItem;
                HsDataGrid dataGrid = tabItem.Content as HsDataGrid;
                if (dataGrid == null)
                {
                    return;
                }

                // Resubscription is keyed by the grid's Name, so a grid renamed in XAML falls
                // through with no request. For example, selecting the tab holding "FutuDLDataGrid"
                // cancels every loaded row and then subscribes the rows loaded for "DL".
                switch (dataGrid.Name)
                {
                    // The watchlist tab subscribes its whole list directly and does not cancel
                    // other tabs' rows first.
                    case "SelfHQDataGrid":
                        ClientService.GetInstance().ReqSubHq(SelfHQList.ToList());
                        break;
                    case "SecuSHDataGrid":
                        ResubscribeExchange("SH0");
                        break;
                    case "SecuSZDataGrid":
                        ResubscribeExchange("SZ0");
                        break;
                    case "FutuZjDataGrid":
                        ResubscribeExchange("ZJ");
                        break;
                    case "FutuSHDataGrid":
                        ResubscribeExchange("SH");
                        break;
                    case "FutuDLDataGrid":
                        ResubscribeExchange("DL");
                        break;
                    case "FutuZZDataGrid":
                        ResubscribeExchange("ZZ");
                        break;
                    case "FutuSNYDataGrid":
                        ResubscribeExchange("SNY");
                        break;
                    // This case is matched by a grid Name equal to "SelfArbCodeHQList", not by a
                    // "...DataGrid" name like the others.
                    case "SelfArbCodeHQList":
                        ResubscribeExchange("COMBHQ");
                        break;
                    case "ArbCodeDataGrid":
                        ResubscribeExchange("COMB");
                        break;
                    // The option tab subscribes both the call and put lists of the current month.
                    case "OptionDataGrid":
                        ClientService.GetInstance().ReqSubHq(UpOptionList.ToList());
                        ClientService.GetInstance().ReqSubHq(DownOptionList.ToList());
                        break;
                }
            }
        }

        /// <summary>
        /// 退订所有已加载行，再订阅指定交易所已加载的行情
        /// </summary>
        /// <param name="exchangeType">交易所类型</param>
        private void ResubscribeExchange(string exchangeType)
        {
            // If no row of this exchange has loaded yet, the method returns before cancelling
            // anything, so other tabs' subscriptions stay active.
            if (!selfSubList.ContainsKey(exchangeType))
            {
                return;
            }

            // Every loaded group is cancelled, including the target exchange, and then the target
            // is subscribed again. For example, with 30 "DL" rows and 40 "SH0" rows loaded, 70
            // cancels are sent and then 30 subscribes for "DL".
            foreach (List<RspQryHQSnapshot> subList in selfSubList.Values)
            {
                ClientService.GetInstance().ReqCancelSubHq(subList);
            }

            ClientService.GetInstance().ReqSubHq(selfSubList[exchangeType]);
        }

        /// <summary>
        /// 获取或设置行情服务器信息列表
        /// </summary>
        public ObservableCollection<RspQryHQServerInfo> ServerInfoList { get; set; }

        /// <summary>
        /// 获取行情行被加载时的命令
        /// </summary>
        public ICommand LoadingRowCommand
        {
            get
            {
                // Like the other command getters, this builds a new RelayCommand on each read.
                // Bindings usually read it once.
                return new RelayCommand<object>(LoadingRow);
            }
        }

        /// <summary>
        /// 获取行情行被卸载时的命令
        /// </summary>
        public ICommand UnLoadingRowCommand
        {
            get
            {
                return new RelayCommand<object>(UnLoadingRow);
            }
        }

        /// <summary>
        /// 获取查找IUV行情命令
        /// </summary>
        public ICommand ShowIUVHQClickCommand
        {
            get
            {
                // Opens a new HQFromQUABERIX window on every invocation. No earlier instance is
                // reused.
                return new RelayCommand(() =>
                {
                    HQFromQUABERIX hfi = new HQFromQUABERIX();
                    hfi.Show();
                });
            }
        }
        /// <summary>
        /// 获取删除组合行情命令
        /// </summary>
        public ICommand DeleteCombHQCommand
        {
            get
            {
                // The steps run in order: queue a persistent delete under the main operator's
                // account, drop the row from the visible combination list and from
                // PublicDataService, then take it off the watchlist. Any exception ends the
                // remaining steps with no message, and steps already done stay done.
                return new RelayCommand<RspQryHQSnapshot>((ch) =>
                {
                    try
                    {
                        if (ch == null)
                        {
                            return;
                        }

                        IUserMgrBase ua = ClientService.GetInstance().CurUserMgrBase;

                        SqlOperation combHq = new SqlOperation();
                        combHq.account = ua.MainOperatorNo;
                        combHq.flagtype = SqlType.删除;
                        combHq.obj = ch;
                        combHq.OperationType = ObjType.自由组合;

                        // The delete is only queued here. SqlQueueService carries out the database
                        // work.
                        SqlQueueService.GetInstance().AddSqlObj(combHq);
                        SelfArbCodeHQList.Remove(ch);
                        PublicDataService.GetInstance().DelUserCombContract(ch.Code);
                        // RemoveSelfHQClick may refuse when a hold exists for this code. The row
                        // then stays on the watchlist even though it has already left the
                        // combination list.
                        RemoveSelfHQClick(ch);
                    }
                    catch
                    {
                    }
                });
            }
        }
        /// <summary>
        /// 获取移除自选行情的命令
        /// </summary>
        public ICommand RemoveSelfHQClickCommand
        {
            get
            {
                return new RelayCommand<RspQryHQSnapshot>(RemoveSelfHQClick);
            }
        }

        /// <summary>
        /// 获取增加自选行情的命令
        /// </summary>
        public ICommand AddSelfHQClickCommand
        {
            get
            {
                return new RelayCommand<RspQryHQSnapshot>(AddSelfHQClick);
            }
        }

        /// <summary>
        /// 获取打开自选行情设置界面的命令
        /// </summary>
        public ICommand SelfHQSettingsCommand
        {
            get
            {
                return new RelayCommand<object>(SelfHQSettings);
            }
        }

        /// <summary>
        /// 获取行情首次加载时的命令
        /// </summary>
        public ICommand TQuoteLoadedCommand
        {
            get
            {
                return new RelayCommand(TQuoteLoaded);
            }
        }

        /// <summary>
        /// 获取代码变化时的命令
        /// </summary>
        public ICommand SelectedCodeChangedCommand
        {
            get
            {
                return new RelayCommand(SelectedCodeChanged);
            }
        }

        /// <summary>
        /// 获取月份改变时的命令
        /// </summary>
        public ICommand MonthChangedCommand
        {
            get
            {
                return new RelayCommand<object>(MonthChanged);
            }
        }

        /// <summary>
        /// 获取行情标签被移除时的命令
        /// </summary>
        public ICommand HQUnLoadedCommand
        {
            get
            {
                return new RelayCommand(HQUnLoaded);
            }
        }

        /// <summary>
        /// 获取行情标签被加载时的命令
        /// </summary>
        public ICommand HQLoadedCommand
        {
            get
            {
                return new RelayCommand(HQLoaded);
            }
        }

        /// <summary>
        /// 获取编辑自由组合时的命令
        /// </summary>
        public ICommand EditFreeCombCommand
        {
            get
            {
                return new RelayCommand<RspQryHQSnapshot>(EditFreeComb);
            }
        }

        /// <summary>
        /// 获取双击行情行时的命令
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(MouseDoubleClick);
            }
        }

        /// <summary>
        /// 获取上证深证股票表格加载时的命令
        /// </summary>
        public ICommand SHDGLoadCommand
        {
            get
            {
                return new RelayCommand<object>(SHDG_Load);
            }
        }

        /// <summary>
        /// 获取本插件被打开时的命令
        /// </summary>
        public ICommand PluginOpendCommand
        {
            get
            {
                return new RelayCommand(PluginOpened);
            }
        }

        /// <summary>
        /// 鼠标按下时的命令
        /// </summary>
        public ICommand MouseDownCommand
        {
            get { return new RelayCommand<object>(Mouse_Down); }
        }

        /// <summary>
        /// 鼠标左键弹起时的命令
        /// </summary>
        public ICommand MouseLeftUpCommand
        {
            // The left-button-up gesture runs the same handler as mouse down, so a click may
            // publish the same instrument twice. The last-clicked code check suppresses the
            // repeat.
            get { return new RelayCommand<object>(Mouse_Down); }
        }

        /// <summary>
        /// 当前表格选中的行情向下移动的命令
        /// </summary>
        public ICommand ISelfQuotaMoveDown
        {
            get { return new RelayCommand<object>(SelfQuotaMoveDown); }
        }


        /// <summary>
        /// 当前表格选中的行情向上移动的命令
        /// </summary>
        public ICommand ISelfQuotaMoveUp
        {
            get { return new RelayCommand<object>(SelfQuotaMoveUp); }
        }
        /// <summary>
        /// 绑定各市场的行情列表
        /// </summary>
        private void PluginOpened()
        {
            #region 绑定当前可查价格界面
            // BeginInvoke queues the binding on the UI dispatcher and returns at once, so the
            // collections are not yet replaced when PluginOpened returns. Each market key found in
            // PublicDataService.Market binds its shared collection. A missing key binds a new
            // empty collection, so no tab is ever bound to null.
            Application.Current.Dispatcher.BeginInvoke(
                    DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        //上证股票
                        if (PublicDataService.GetInstance().Market.ContainsKey("SH0"))
                        {
                            // The same collection instance as in Market is assigned, not a copy.
                            SecuSHHQList = PublicDataService.GetInstance().Market["SH0"];
                        }
                        else
                        {
                            SecuSHHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //深证股票
                        if (PublicDataService.GetInstance().Market.ContainsKey("SZ0"))
                        {
                            SecuSZHQList = PublicDataService.GetInstance().Market["SZ0"];
                        }
                        else
                        {
                            SecuSZHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //郑州期货
                        if (PublicDataService.GetInstance().Market.ContainsKey("ZZ"))
                        {
                            FutuZZHQList = PublicDataService.GetInstance().Market["ZZ"];
                        }
                        else
                        {
                            FutuZZHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //大连期货
                        if (PublicDataService.GetInstance().Market.ContainsKey("DL"))
                        {
                            FutuDLHQList = PublicDataService.GetInstance().Market["DL"];
                        }
                        else
                        {
                            FutuDLHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //上海期货
                        if (PublicDataService.GetInstance().Market.ContainsKey("SH"))
                        {
                            FutuSHHQList = PublicDataService.GetInstance().Market["SH"];
                        }
                        else
                        {
                            FutuSHHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //中金期货
                        if (PublicDataService.GetInstance().Market.ContainsKey("ZJ"))
                        {
                            FutuZjHQList = PublicDataService.GetInstance().Market["ZJ"];
                        }
                        else
                        {
                            FutuZjHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //上海能源
                        if (PublicDataService.GetInstance().Market.ContainsKey("SNY"))
                        {
                            FutuSNYHQList = PublicDataService.GetInstance().Market["SNY"];
                        }
                        else
                        {
                            FutuSNYHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //期权
                        if (PublicDataService.GetInstance().Market.ContainsKey("SO"))
                        {
                            OptionHQList = PublicDataService.GetInstance().Market["SO"];
                        }
                        else
                        {
                            OptionHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //套利组合
                        if (PublicDataService.GetInstance().Market.ContainsKey("COMB"))
                        {
                            // "COMB" feeds the hidden list and "COMBHQ" below feeds the visible
                            // combination list.
                            ArbCodeHQList = PublicDataService.GetInstance().Market["COMB"];
                        }
                        else
                        {
                            ArbCodeHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }

                        //自定义自由组合
                        if (PublicDataService.GetInstance().Market.ContainsKey("COMBHQ"))
                        {
                            SelfArbCodeHQList = PublicDataService.GetInstance().Market["COMBHQ"];
                        }
                        else
                        {
                            SelfArbCodeHQList = new ObservableCollection<RspQryHQSnapshot>();
                        }
                    }));
            #endregion 绑定当前可查价格界面
        }

        /// <summary>
        /// 上证深证股票表格加载时的回调
        /// </summary>
        /// <param name="parameter"></param>
        private void SHDG_Load(object parameter)
        {
        }

        /// <summary>
        /// 点击代码合约时触发，用于交易
        /// </summary>
        /// <param name="parameter"></param>
        private void Mouse_Down(object parameter)
        {
            // The parameter must be an ExCommandParameter whose Sender is an HsDataGrid. The
            // selected item is then either a single snapshot or, from the option grid, a call/put
            // tuple.
            HsDataGrid dataGrid = (parameter as ExCommandParameter).Sender as HsDataGrid;
            if (dataGrid.SelectedItem is RspQryHQSnapshot)
            {
                // Code is assigned, and raises PropertyChanged, before it is validated. A row
                // without a code or exchange still changes Code even though nothing is published.
                Code = dataGrid.SelectedItem as RspQryHQSnapshot;
                if (Code == null || String.IsNullOrEmpty(Code.ExchangeType) || String.IsNullOrEmpty(Code.Code))
                {
                    return;
                }

                // Repeated clicks on the same code publish nothing. MouseLeftUpCommand runs this
                // same handler, so this check is what stops a second publish.
                if (Code.Code == m_LastClickCode)
                {
                    return;
                }

                EntrustHq ce = new EntrustHq();
                ce.Type = EntrustHqType.ClickQuote;
                ce.ExchangeType = Code.ExchangeType;
                ce.LastPx = Code.LastPx;
                ce.Code = Code.Code;
                ce.SalePx = Code.SalePx;
                ce.BuyPx = Code.BuyPx;
                ce.HQ = Code;

                // Futures get a minimum amount of 100 and every other type gets 1.
                if (PublicDataService.GetInstance().GetCodeType(ce.Code, ce.ExchangeType) == BusiType.BusiFutu)
                {
                    ce.MinAmount = 100;
                }
                else
                {
                    ce.MinAmount = 1;
                }

                // For securities a new KLineFromQUABERIX is created here and given the upper-cased
                // code and the exchange type converted by SelfTypeToH5.
                if(PublicDataService.GetInstance().GetCodeType(ce.Code, ce.ExchangeType) == BusiType.BusiSecu)
                {
                    //订阅K线
                    KLineFromQUABERIX klinefromiuv = new KLineFromQUABERIX();
                    klinefromiuv.SetCodeKey(new QuoteCode(ce.Code.ToUpper(), ce.ExchangeType.SelfTypeToH5()));
                }
                
                // The last-click code is recorded only after validation, so a rejected row does
                // not block the next valid click on the same code.
                m_LastClickCode = Code.Code;
                UcfContext.EventAggregator.Publish(ce);
                return;
            }

            // Option T-quote rows are (call, put) tuples. Anything else returns here without
            // effect.
            Tuple<RspQryHQSnapshot, RspQryHQSnapshot> subjects = dataGrid.SelectedItem as Tuple<RspQryHQSnapshot, RspQryHQSnapshot>;
            if (subjects == null)
            {
                return;
            }

            // Both legs are queried on every click, before the column check, so the queries go out
            // even when no column is current and nothing is published.
            ClientService.GetInstance().ReqQuotaQry(subjects.Item1.Code, subjects.Item1.ExchangeType);
            ClientService.GetInstance().ReqQuotaQry(subjects.Item2.Code, subjects.Item2.ExchangeType);

            EntrustHq ch = new EntrustHq();
            ch.Type = EntrustHqType.GridQuote;
            if(dataGrid.CurrentColumn == null)
            {
                return;
            }
            // The column decides the leg. For example, DisplayIndex 3 picks the call leg Item1
            // with direction '1', DisplayIndex 10 picks the put leg Item2 with direction '2', and
            // DisplayIndex 8 falls to the last branch and picks Item1 with '1'.
            int col = dataGrid.CurrentColumn.DisplayIndex;
            if (col < 8)
            {
                ch.TradeDirection = '1';
                ch.HQ = subjects.Item1;
                ch.ExchangeType = subjects.Item1.ExchangeType;
                ch.LastPx = subjects.Item1.LastPx;
                ch.Code = subjects.Item1.Code;
                ch.SalePx = subjects.Item1.SalePx;
                ch.BuyPx = subjects.Item1.BuyPx;
            }
            else if (col > 8)
            {
                ch.TradeDirection = '2';
                ch.HQ = subjects.Item2;
                ch.ExchangeType = subjects.Item1.ExchangeType;
                ch.LastPx = subjects.Item2.LastPx;
                ch.Code = subjects.Item2.Code;
                ch.SalePx = subjects.Item2.SalePx;
                ch.BuyPx = subjects.Item2.BuyPx;
            }
            else
            {
                ch.TradeDirection = '1';
                ch.HQ = subjects.Item1;
                ch.ExchangeType = subjects.Item1.ExchangeType;
                ch.LastPx = subjects.Item1.LastPx;
                ch.Code = subjects.Item1.Code;
                ch.SalePx = subjects.Item1.SalePx;
                ch.BuyPx = subjects.Item1.BuyPx;
            }
            UcfContext.EventAggregator.Publish(ch);
        }

        /// <summary>
        /// 双击行情栏时需要调出下单和算法界面
        /// </summary>
        /// <param name="parameter"></param>
        private void MouseDoubleClick(object parameter)
        {
            // Three paths: a tuple row from the option grid, a single snapshot on a buy or sell
            // column, and a single securities snapshot on any other column, which opens the trade
            // plugin.
            var para = parameter as ExCommandParameter;
            var code = para.Parameter as RspQryHQSnapshot;
            if (code == null)
            {
                var codes = para.Parameter as Tuple<RspQryHQSnapshot, RspQryHQSnapshot>;

                if (codes == null)
                {
                    return;
                }

                RspQryHQSnapshot code1 = null;
                EntrustHq e = new EntrustHq();
                var dataGrid = para.Sender as HsDataGrid;
                // Without a current column the index defaults to 8, which takes the Item1 branch
                // with direction '1'.
                int colindex = dataGrid.CurrentColumn == null ? 8 : dataGrid.CurrentColumn.DisplayIndex;
                if (colindex < 8)
                {
                    code1 = codes.Item1;
                    e.TradeDirection = '1';
                }
                else if (colindex > 8)
                {
                    code1 = codes.Item2;
                    e.TradeDirection = '2';
                }
                else
                {
                    code1 = codes.Item1;
                    e.TradeDirection = '1';
                }
                e.Type = EntrustHqType.GridQuote;
                e.HQ = code1;
                e.ExchangeType = code1.ExchangeType;
                e.LastPx = code1.LastPx;
                e.Code = code1.Code;
                e.SalePx = code1.SalePx;
                e.BuyPx = code1.BuyPx;
                // When the layout asks for the order window, a hidden existing window is shown. If
                // no window exists yet, OpenPlugined(600) is published so it gets opened.
                if (Prironor.Common.Config.ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
                {
                    if (Prironor.Common.Public.PBoxContext.OrderWnd != null)
                    {
                        if (Prironor.Common.Public.PBoxContext.OrderWnd.Visibility == Visibility.Hidden)
                        {
                            Prironor.Common.Public.PBoxContext.OrderWnd.Show();
                        }
                    }
                    else
                    {

                        OpenPlugined opp = new OpenPlugined(600);
                        UcfContext.EventAggregator.Publish(opp);
                    }
                }

                UcfContext.EventAggregator.Publish(e);
                return;
            }

            // A single snapshot must have both a code and an exchange type before any trade
            // message is built.
            if (code == null || string.IsNullOrEmpty(code.ExchangeType) || string.IsNullOrEmpty(code.Code))
            {
                return;
            }

            // Without a current column the header cannot be read, so the double-click is ignored.
            var tableCell = (para.Sender as HsDataGrid).CurrentCell;
            if (tableCell.Column == null)
            {
                return;
            }
            // The header text is compared with localized resource strings, so the mapping follows
            // the loaded language resources.
            var name = (string)tableCell.Column?.Header;
            tableCell.Column.Header.ToString();
            EntrustHq ce = new EntrustHq();
            ce.Type = EntrustHqType.GridQuote;
            ce.ExchangeType = code.ExchangeType;
            ce.LastPx = code.LastPx;
            ce.Code = code.Code;
            ce.SalePx = code.SalePx;
            ce.BuyPx = code.BuyPx;
            ce.HQ = code;

            // The two purchase headers give direction '1', and the sale and sell position headers
            // give direction '2'.
            if (name == ResourceUtility.LoadString("StrFundPurchase") || name == ResourceUtility.LoadString("StrFundPurchase2"))
            {
                ce.TradeDirection = '1';
            }
            else if (name == ResourceUtility.LoadString("StrSalePosition") ||
                     name == ResourceUtility.LoadString("StrSellPosition"))
            {
                ce.TradeDirection = '2';
            }

            // Only a buy or sell column publishes the entrust. Other columns fall through to
            // opening the trade plugin.
            if (ce.TradeDirection == '1' || ce.TradeDirection == '2')
            {
                if (Prironor.Common.Config.ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
                {
                    if (Prironor.Common.Public.PBoxContext.OrderWnd != null)
                    {
                        if (Prironor.Common.Public.PBoxContext.OrderWnd.Visibility == Visibility.Hidden)
                        {
                            Prironor.Common.Public.PBoxContext.OrderWnd.Show();
                        }
                    }
                    else
                    {

                        OpenPlugined opp = new OpenPlugined(600);
                        UcfContext.EventAggregator.Publish(opp);
                    }
                }
                UcfContext.EventAggregator.Publish(ce);
                return;
            }

            // Built with a null argument array and IsFloat false. It is only used for securities,
            // so double-clicking another type on a non-trade column does nothing.
            object[] obj = null;
            PluginOpenParam op = new PluginOpenParam(PluginManager.TradePluginPath, PluginManager.TradePluginName, PluginManager.TradePluginID, obj);
            op.IsFloat = Convert.ToBoolean(false);

            if (PublicDataService.GetInstance().GetCodeType(code.Code, code.ExchangeType) == BusiType.BusiSecu)
            {
                // The opened plugin is kept in the static field. The code key is passed only when
                // the plugin really is a KLineFromQUABERIX.
                hQFromQUABERIXPlugin = UcfContext.PluginOper.OpenPlugin(op); //打开iuv插件
                var klinefromiuv = hQFromQUABERIXPlugin as KLineFromQUABERIX;
                if (klinefromiuv != null)
                {
                    klinefromiuv.SetCodeKey(new QuoteCode(code.Code.ToUpper(), code.ExchangeType.SelfTypeToH5()));
                }
            }
        }

        /// <summary>
        /// 编辑自由组合
        /// </summary>
        /// <param name="hq"></param>
        private void EditFreeComb(RspQryHQSnapshot hq)
        {
        }

        /// <summary>
        /// 根据输入判断当前输入的代码和名称选择了哪个代码
        /// </summary>
        /// <param name="Code">需要判定的代码</param>
        public static void SelectSameCode(string Code)
        {
            // Codes are matched by case-insensitive prefix across every market code from
            // PublicDataService. A null input leaves SelectAllCode unchanged, and an empty input
            // matches every code because a zero-length prefix always equals.
            if (Code == null)
            {
                return;
            }
            ObservableCollection<RspQryHQSnapshot> PubCodes = PublicDataService.GetInstance().GetAllMarketCode();
            int iPosi = 0;
            for (int i = 0; i < PubCodes.Count; i++)
            {
                RspQryHQSnapshot code = PubCodes[i];
                // The length check keeps Substring from throwing on codes shorter than the input.
                // For example, input "600" skips code "60" and matches "600000".
                if (code.Code.Length >= Code.Length &&
                    code.Code.Substring(0, Code.Length).ToUpper() == Code.ToUpper())
                {
                    // The existing SelectAllCode entries are overwritten in place and extended
                    // when there are more matches. Surplus entries from an earlier longer result
                    // are removed after the scan.
                    iPosi++;
                    if (SelectAllCode.Count < iPosi)
                    {
                        CSelectCode tpCode = new CSelectCode();
                        tpCode.Code = code.Code;
                        tpCode.CodeName = code.CodeName;
                        tpCode.ExchangeType = code.ExchangeType;
                        SelectAllCode.Add(tpCode);
                    }
                    else
                    {
                        SelectAllCode[iPosi - 1].Code = code.Code;
                        SelectAllCode[iPosi - 1].CodeName = code.CodeName;
                        SelectAllCode[iPosi - 1].ExchangeType = code.ExchangeType;
                    }
                }
            }
            // Drops the surplus. For example, if SelectAllCode held 5 entries and only 2 codes
            // match now, the first 2 were overwritten and the last 3 are removed here.
            while (SelectAllCode.Count > iPosi)
            {
                SelectAllCode.RemoveAt(SelectAllCode.Count - 1);
            }
        }

        /// <summary>
        /// 自选行情加入入口
        /// </summary>
        /// <param name="o"></param>
        private void AddSelfHQClick(RspQryHQSnapshot o)
        {
            try
            {
                // Rows without a code or exchange are ignored. Any exception from the service call
                // is swallowed.
                if (o == null || string.IsNullOrEmpty(o.Code) || string.IsNullOrEmpty(o.ExchangeType))
                {
                    return;
                }

                // Clearing IsOrderAdd marks the row as chosen by the user, so
                // MsgHandle(RspCheckCode) no longer removes it as a temporary order row.
                o.IsOrderAdd = false;
                // The row is not added to SelfHQList here. SelfHQMgrAddNotify is the handler in
                // this class that adds rows when SelfHQAdded fires.
                ClientService.GetInstance().AddSelfHQ(o.Code, o.ExchangeType, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 删除自选行情入口
        /// </summary>
        /// <param name="o"></param>
        private void RemoveSelfHQClick(RspQryHQSnapshot o)
        {
            try
            {
                if (o == null)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(o.Code) || string.IsNullOrWhiteSpace(o.ExchangeType))
                {
                    return;
                }

                // While any hold matches this code and exchange, the removal is refused with a
                // business warning and the row stays on the watchlist.
                if (ClientService.GetInstance().GetAllHolds(string.Empty).Find(t => t.EntrustCode == o.Code && t.ExchangeType == o.ExchangeType) != null)
                {
                    NLogger.LogBusiWarn(ResourceUtility.LoadString("StrSelfDelError"), "");
                    return;
                }

                if (o.IsOrderAdd)
                {
                    o.IsOrderAdd = false;
                }

                // The row leaves the local list first and then the service, and each removal
                // matches by code and exchange.
                SelfHQList.Remove(o);
                ClientService.GetInstance().RemoveSelfHQ(o.Code, o.ExchangeType, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 自选行情设置入口
        /// </summary>
        /// <param name="obj"></param>
        private void SelfHQSettings(object obj)
        {
            // 获取所有证券市场交易所
            if (allExchanges == null)
            {
                // Built once from the market keys. "COMBHQ" is left out because the user's own
                // combinations are not offered as an exchange here.
                allExchanges = new List<HqExchangeOpr>();
                foreach (String MarketCode in PublicDataService.GetInstance().Market.Keys.ToList())
                {
                    if (MarketCode == "COMBHQ")
                    {
                        continue;
                    }

                    String exchangTypeAbbrName = ExchangeConvert.GetExchangeTypeAbbrName(MarketCode);
                    allExchanges.Add(new HqExchangeOpr { Exchange = MarketCode, ExchangeName = exchangTypeAbbrName });
                }
            }

            // 创建新设置界面
            selfHQSetting = new SelfHQSettingsView(SelfHQList, allExchanges);
            // obj is expected to be the market TabControl. The selected tab's header text
            // preselects that exchange in the dialog.
            TabControl marketTab = obj as TabControl;
            if (marketTab != null)
            {
                TabItem exchageTabItem = marketTab.SelectedItem as TabItem;
                if (exchageTabItem != null)
                {
                    lastExchange = exchageTabItem.Header.ToString();
                }
            }

            // 设置当前选择交易所索引
            selfHQSetting.SetSelectedExChangeIndex(lastExchange);
            bool? isok = selfHQSetting.ShowDialog();
            // Only an OK result replaces the watchlist. Both the list and the config are cleared
            // and refilled in the dialog's order, so they end up identical.
            if (isok != null && (bool)isok)
            {
                // 更新自选行情和配置文件
                this.SelfHQList.Clear();
                SelfHqConfig selfHqConfig = ConfigManager.GetInstance().SelfHqConfig;
                selfHqConfig.SelfHqList.Clear();
                foreach (var item in selfHQSetting.GetSelfMarket())
                {
                    this.SelfHQList.Add(item);
                    selfHqConfig.SelfHqList.Add(new SelfHqInfo { Code = item.Code, ExchangeType = item.ExchangeType });
                }
            }

            // The config is saved whether the dialog was accepted or cancelled. On cancel it is
            // saved unchanged.
            selfHQSetting.Dispose();
            ConfigManager.GetInstance().Save<SelfHqConfig>();
        }

        /// <summary>
        /// 自选行情同步
        /// </summary>
        /// <param name="Holds"></param>
        private void SelfHQSync(ObservableCollection<RspQryHQSnapshot> Holds)
        {
            // Two passes over Holds, matching by Code only. Codes missing from the watchlist, or
            // present only as order-added rows, go through AddSelfHQClick, while present user rows
            // are skipped.
            foreach (var item in Holds)
            {
                bool isFind = false;
                foreach (var selfhq in this.SelfHQList)
                {
                    if (selfhq.Code == item.Code)
                    {
                        isFind = true;
                        break; //找到了,直接往下走
                    }
                }

                if (isFind == true && item.IsOrderAdd == false)
                {
                    continue;
                }

                AddSelfHQClick(item);
            }

            // Removals are collected first because RemoveSelfHQClick removes from SelfHQList, and
            // changing the collection while it is being enumerated would throw.
            List<RspQryHQSnapshot> toDel = new List<RspQryHQSnapshot>();
            foreach (var selfhq in this.SelfHQList)
            {
                bool isFind = false;
                foreach (var item in Holds)
                {
                    if (selfhq.Code == item.Code)
                    {
                        isFind = true;
                        break;
                    }
                }

                if (isFind == false)
                {
                    toDel.Add(selfhq);
                }
            }

            foreach (var item in toDel)
            {
                // RemoveSelfHQClick refuses codes that still have a hold, so such rows survive the
                // sync.
                RemoveSelfHQClick(item);
            }
        }

        /// <summary>
        /// 自选行情页标签被移除时的回调
        /// </summary>
        private void HQUnLoaded()
        {
            // Pending subscriptions get SubType 2 and a cancel request while the lock keeps the
            // worker from draining the list at the same moment.
            lock (m_SubCodeList)
            {
                foreach (var quota in m_SubCodeList)
                {
                    quota.SubType = 2;
                }

                // Cancels whatever is still pending in the shared list, under the same lock the
                // worker thread takes.
                ClientService.GetInstance().ReqCancelSubHq(m_SubCodeList);
            }
            // The watchlist order at unload time becomes the saved config order.
            SelfHqConfig selfHqConfig = ConfigManager.GetInstance().SelfHqConfig;
            selfHqConfig.SelfHqList.Clear();
            foreach (var selfHQ in SelfHQList)
            {
                selfHqConfig.SelfHqList.Add(new SelfHqInfo { Code = selfHQ.Code, ExchangeType = selfHQ.ExchangeType });
            }

            ConfigManager.GetInstance().Save<SelfHqConfig>();
        }

        /// <summary>
        /// 自选行情页初次加载时调用的方法
        /// </summary>
        private void HQLoaded()
        {
            if (SelfHQList == null)
            {
                return;
            }

            // At most the first 23 rows are subscribed here. For example, with 40 watchlist rows
            // only rows 0 to 22 are requested, and with 10 rows all 10 are.
            int selfCount = SelfHQList.Count < 23 ? SelfHQList.Count : 23;
            for (int i = 0; i < selfCount; i++)
            {
                ClientService.GetInstance().ReqSubHq(SelfHQList[i].ExchangeType, SelfHQList[i].Code);
                // Rows with no price yet are also queried once, as RecvData does.
                if (SelfHQList[i].LastPx == 0)
                {
                    ClientService.GetInstance().ReqQuotaQry(SelfHQList[i].Code, SelfHQList[i].ExchangeType);
                }
            }
        }

        /// <summary>
        /// 表格加载行时的命令
        /// </summary>
        /// <param name="parameter">传入的参数</param>
        private void LoadingRow(object parameter)
        {
            // The parameter must be an ExCommandParameter carrying DataGridRowEventArgs. Rows
            // whose DataContext is not a snapshot update DgRow and nothing else.
            ExCommandParameter p = parameter as ExCommandParameter;
            DataGridRowEventArgs e = p.EventArgs as DataGridRowEventArgs;
            DgRow = e.Row;
            RspQryHQSnapshot quota = e.Row.DataContext as RspQryHQSnapshot;
            if (quota == null)
            {
                return;
            }

            // The lock prevents a race with RecvData. Removing from the cancel list means a row
            // that unloads and reloads within one tick ends up subscribed, not cancelled.
            lock (m_SubCodeList)
            {
                m_SubCodeList.Add(quota);
                m_CancaelSubCodeList.Remove(quota);
            }
            // List.Add does not deduplicate, so a snapshot loaded twice appears twice in both the
            // pending list and its exchange group.
            if (selfSubList.ContainsKey(quota.ExchangeType))
            {
                selfSubList[quota.ExchangeType].Add(quota);
            }
            else
            {
                List<RspQryHQSnapshot> tpRspQuotaList = new List<RspQryHQSnapshot>();
                tpRspQuotaList.Add(quota);
                selfSubList.Add(quota.ExchangeType, tpRspQuotaList);
            }
        }

        /// <summary>
        /// 表格行卸载行时的命令
        /// </summary>
        /// <param name="parameter">传入的参数</param>
        private void UnLoadingRow(object parameter)
        {
            ExCommandParameter p = parameter as ExCommandParameter;
            DataGridRowEventArgs e = p.EventArgs as DataGridRowEventArgs;
            RspQryHQSnapshot quota = e.Row.DataContext as RspQryHQSnapshot;

            if (quota == null)
            {
                return;
            }

            // SubType is set to 2 before the row is queued for cancellation.
            quota.SubType = 2;

            lock (m_SubCodeList)
            {
                m_CancaelSubCodeList.Add(quota);
                m_SubCodeList.Remove(quota);
            }
            // Entries in the row's exchange group are matched by Code only.
            if (selfSubList.ContainsKey(quota.ExchangeType))
            {
                for (int i = 0; i < selfSubList[quota.ExchangeType].Count; i++)
                {
                    if (selfSubList[quota.ExchangeType][i].Code == quota.Code)
                    {
                        selfSubList[quota.ExchangeType].RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// 期权透视界面初次加载时的方法
        /// </summary>
        private void TQuoteLoaded()
        {
            // Rebuilds the option view from scratch: the underlyings, the first underlying, its
            // months, then the call and put rows of the first month. With no underlyings nothing
            // below runs.
            TargetCodes = new ObservableCollection<string>(PublicDataService.GetInstance().GetUnderlyingCodes().Select(u => u.SubjectCode));
            if (TargetCodes.Count > 0) //此时可以订阅信息并查询
            {
                SelectedCode = TargetCodes.FirstOrDefault();
                AllMonth = PublicDataService.GetInstance().GetOptionMonth(SelectedCode);
                if (AllMonth.Count != 0)
                {
                    DefaultMonth = AllMonth.FirstOrDefault();
                    UpOptionList = PublicDataService.GetInstance().GetOneMUpOption("SO", DefaultMonth.month, SelectedCode);
                    DownOptionList = PublicDataService.GetInstance().GetOneMDownOption("SO", DefaultMonth.month, SelectedCode);

                    // Pairs stop at the shorter list. For example, 12 calls and 10 puts give 10
                    // tuples, and the last 2 calls are not shown.
                    int iPosition = UpOptionList.Count > DownOptionList.Count ? DownOptionList.Count : UpOptionList.Count;
                    OptionLists.Clear();
                    for (int i = 0; i < iPosition && i < DownOptionList.Count; i++)
                    {
                        OptionLists.Add(new Tuple<RspQryHQSnapshot, RspQryHQSnapshot>(UpOptionList[i], DownOptionList[i]));
                    }
                }

                // The underlying's exchange is taken as the first character of the first call
                // row's ExchangeType. For example, "AB" gives "A". The underlying is subscribed
                // and queried once.
                if (DefaultMonth != null && !string.IsNullOrWhiteSpace(DefaultMonth.SubjectCode) && UpOptionList.Count != 0)
                {
                    ClientService.GetInstance().ReqSubHq(UpOptionList[0].ExchangeType.First().ToString(), DefaultMonth.SubjectCode);
                    ClientService.GetInstance().ReqQuotaQry(DefaultMonth.SubjectCode, UpOptionList[0].ExchangeType.First().ToString());
                }
            }
        }

        /// <summary>
        /// 代码选择改变时的回调
        /// </summary>
        private void SelectedCodeChanged()
        {
            // If the new underlying has no months, DefaultMonth and the call and put lists keep
            // their previous values, and the block below uses them.
            AllMonth = PublicDataService.GetInstance().GetOptionMonth(SelectedCode);
            if (AllMonth.Count != 0)
            {
                DefaultMonth = AllMonth.FirstOrDefault();
                UpOptionList = PublicDataService.GetInstance().GetOneMUpOption("SO", DefaultMonth.month, SelectedCode);
                DownOptionList = PublicDataService.GetInstance().GetOneMDownOption("SO", DefaultMonth.month, SelectedCode);

                int iPosition = UpOptionList.Count > DownOptionList.Count ? DownOptionList.Count : UpOptionList.Count;
                OptionLists.Clear();
                for (int i = 0; i < iPosition && i < DownOptionList.Count; i++)
                {
                    OptionLists.Add(new Tuple<RspQryHQSnapshot, RspQryHQSnapshot>(UpOptionList[i], DownOptionList[i]));
                }
            }

            if (DefaultMonth != null)
            {
                if (!string.IsNullOrWhiteSpace(DefaultMonth.SubjectCode))
                {
                    //必须做个标的的信息
                    var subjectData = new RspQryHQSnapshot();
                    subjectData.Code = DefaultMonth.SubjectCode;
                    subjectData.CodeName = DefaultMonth.TargetCode;
                    subjectData.ExchangeType = UpOptionList[0].ExchangeType.First().ToString();
                    subjectData.BidGrd.Add(new FiveRangeHQ());
                    subjectData.BidGrd.Add(new FiveRangeHQ());
                    subjectData.BidGrd.Add(new FiveRangeHQ());
                    subjectData.BidGrd.Add(new FiveRangeHQ());
                    subjectData.BidGrd.Add(new FiveRangeHQ());
                    subjectData.OfferGrp.Add(new FiveRangeHQ());
                    subjectData.OfferGrp.Add(new FiveRangeHQ());
                    subjectData.OfferGrp.Add(new FiveRangeHQ());
                    subjectData.OfferGrp.Add(new FiveRangeHQ());
                    subjectData.OfferGrp.Add(new FiveRangeHQ());

                    // Added only when no row with the same exchange and code exists.
                    // SubjectInfoLists is not cleared here, so rows for earlier underlyings
                    // remain.
                    if (SubjectInfoLists.FirstOrDefault(p => p.ExchangeType == subjectData.ExchangeType && p.Code == subjectData.Code) == null)
                    {
                        SubjectInfoLists.Add(subjectData);
                    }
                    ClientService.GetInstance().ReqSubHq(subjectData.ExchangeType, DefaultMonth.SubjectCode);
                    ClientService.GetInstance().ReqQuotaQry(DefaultMonth.SubjectCode, subjectData.ExchangeType);
                }
            }
        }

        /// <summary>
        /// 月份改变时
        /// </summary>
        /// <param name="parameter">改变的月份</param>
        private void MonthChanged(object parameter)
        {
            OptionMonth m = parameter as OptionMonth;
            if (m != null)
            {
                string month = m.month;
                // Old-month rows are queued for cancel and new-month rows for subscribe under one
                // lock, so RecvData sends both in the same tick.
                lock (m_SubCodeList)
                {
                    foreach (var upOption in this.UpOptionList)
                    {
                        m_CancaelSubCodeList.Add(upOption);
                    }
                    foreach (var downOption in this.DownOptionList)
                    {
                        m_CancaelSubCodeList.Add(downOption);
                    }
                    UpOptionList = PublicDataService.GetInstance().GetOneMUpOption("SO", month, SelectedCode);
                    DownOptionList = PublicDataService.GetInstance().GetOneMDownOption("SO", month, SelectedCode);
                    foreach (var upOption in this.UpOptionList)
                    {
                        m_SubCodeList.Add(upOption);
                    }
                    foreach (var downOption in this.DownOptionList)
                    {
                        m_SubCodeList.Add(downOption);
                    }
                }
                int iPosition = UpOptionList.Count > DownOptionList.Count ? DownOptionList.Count : UpOptionList.Count;
                OptionLists.Clear();
                // The underlying list is cleared and rebuilt with one bare row without depth
                // levels. UpdateHQ adds the five levels on its first update.
                this.SubjectInfoLists.Clear();
                for (int i = 0; i < iPosition && i < DownOptionList.Count; i++)
                {
                    RspQryHQSnapshot hq = new RspQryHQSnapshot();
                    hq.Code = m.SubjectCode;
                    hq.CodeName = m.TargetCode;
                    hq.ExchangeType = UpOptionList[0].ExchangeType.First().ToString();
                    // Builds a new candidate every iteration but adds only on the first. For
                    // example, with 8 pairs the underlying is added once and the dedupe check
                    // skips the other 7.
                    if (this.SubjectInfoLists.FirstOrDefault(p => p.ExchangeType == hq.ExchangeType && p.Code == hq.Code) == null)
                    {
                        this.SubjectInfoLists.Add(hq);
                    }

                    OptionLists.Add(new Tuple<RspQryHQSnapshot, RspQryHQSnapshot>(UpOptionList[i], DownOptionList[i]));
                }
            }
        }

        /// <summary>
        /// 代码信息初始化完成时重新绑定行情列表
        /// </summary>
        /// <param name="e"></param>
        private void ClientService_CodeInfoInitNotify(CodeInfoInit e)
        {
            // The rebind happens only when CodeInfoInitCheck accepts the notification.
            if (CodeInfoInitEx.CodeInfoInitCheck(e))
            {
                PluginOpened();
            }
        }

        /// <summary>
        /// 自选行情中选中的行情向下移动一行
        /// </summary>
        /// <param name="parameter">自选行情表格</param>
        private void SelfQuotaMoveDown(object parameter)
        {
            // The grid's SelectedIndex is used as an index into SelfHQList, so the grid must show
            // the watchlist in list order without sorting.
            HsDataGrid dataGrid = parameter as HsDataGrid;
            if (dataGrid == null)
            {
                return;
            }

            RspQryHQSnapshot selected = dataGrid.SelectedItem as RspQryHQSnapshot;
            if (selected == null)
            {
                return;
            }

            int index = dataGrid.SelectedIndex;
            // The last row cannot move down. The selection and focus below still run.
            if (index < SelfHQList.Count - 1)
            {
                SelfHQList.Move(index, index + 1);
            }

            // Reselecting and forcing a layout pass makes the row container exist, so the first
            // cell can take keyboard focus and repeated moves work from the keyboard.
            dataGrid.SelectedItem = selected;
            dataGrid.UpdateLayout();
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromItem(selected) as DataGridRow;
            if (row != null)
            {
                DataGridCell cell = VisualSearch.GetVisualChild<DataGridCellsPresenter>(row).ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell;
                if (cell != null)
                {
                    cell.Focus();
                }
            }
        }

        /// <summary>
        /// 自选行情中选中的行情向上移动一行
        /// </summary>
        /// <param name="parameter">自选行情表格</param>
        private void SelfQuotaMoveUp(object parameter)
        {
            // Mirrors SelfQuotaMoveDown. The guard on index keeps the first row in place.
            HsDataGrid dataGrid = parameter as HsDataGrid;
            if (dataGrid == null)
            {
                return;
            }

            RspQryHQSnapshot selected = dataGrid.SelectedItem as RspQryHQSnapshot;
            if (selected == null)
            {
                return;
            }

            int index = dataGrid.SelectedIndex;
            if (index > 0)
            {
                SelfHQList.Move(index, index - 1);
            }

            dataGrid.SelectedItem = selected;
            dataGrid.UpdateLayout();
            DataGridRow row = dataGrid.ItemContainerGenerator.ContainerFromItem(selected) as DataGridRow;
            if (row != null)
            {
                DataGridCell cell = VisualSearch.GetVisualChild<DataGridCellsPresenter>(row).ItemContainerGenerator.ContainerFromIndex(0) as DataGridCell;
                if (cell != null)
                {
                    cell.Focus();
                }
            }
        }
        #endregion 定义ICommand绑定事件

        #region QUABERIX

        /// <summary>
        /// 委托代码校验后，将委托代码加入自选行情
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspCheckCode value, string srcHandleID = null)
        {
            // Each checked code replaces the previous temporary order row. Every IsOrderAdd row is
            // dropped first, and then the new code is added with the flag set unless the user
            // already has it.
            if (value == null)
            {
                return;
            }

            // 先移除由委托临时加入的自选行情
            List<RspQryHQSnapshot> orderAdded = SelfHQList.Where(o => o.IsOrderAdd).ToList();
            if (orderAdded.Count > 0)
            {
                foreach (var shot in orderAdded)
                {
                    var removing = shot;
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // The flag is checked again on the dispatcher because SelfHQMgrAddNotify
                        // may have promoted the row to a user row in the meantime.
                        if (removing.IsOrderAdd)
                        {
                            SelfHQList.Remove(removing);
                        }
                    }));
                }
            }

            // Matched by Code only. Because the temporary rows were just removed synchronously,
            // checking 600000 twice in a row removes the old temporary 600000 row and adds it back
            // with the flag.
            List<RspQryHQSnapshot> existing = SelfHQList.Where(o => o.Code == value.EntrustCode).ToList();
            if (existing.Count > 0)
            {
                return;
            }

            // Nothing is added when PublicDataService has no last snapshot for the code.
            RspQryHQSnapshot quota = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (quota != null)
            {
                // The flag marks the row as temporary so the next code check removes it. An
                // explicit add clears it.
                quota.IsOrderAdd = true;
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    lock (SelfHQList)
                    {
                        SelfHQList.Add(quota);
                    }
                }));
            }
        }

        /// <summary>
        /// 自选行情被加入时的通知
        /// </summary>
        /// <param name="hq"></param>
        public void SelfHQMgrAddNotify(RspQryHQSnapshot hq)
        {
            // Runs on the dispatcher because SelfHQList is bound to the UI. A row already present
            // by code and exchange is not duplicated. A temporary order row is promoted by
            // clearing its flag instead.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                RspQryHQSnapshot found = SelfHQList.FirstOrDefault(p => p.Code == hq.Code && p.ExchangeType == hq.ExchangeType);
                if (found == null)
                {
                    lock (SelfHQList)
                    {
                        SelfHQList.Add(hq);
                    }
                }
                else if (found.IsOrderAdd)
                {
                    found.IsOrderAdd = false;
                }
            }));
        }

        /// <summary>
        /// 记录本插件的标识
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(PluginBase value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }

            if (HqPlugin == null)
            {
                HqPlugin = value;
            }
        }

        /// <summary>
        /// 行情连接恢复后重新查询并订阅已订阅的行情
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(H5Linked value, string srcHandleID = null)
        {
            // Only the "Connected" state triggers the replay. Every entry in SubedHQ whose Flag is
            // nonzero gets a fresh query and subscription, with the dictionary key used as the
            // code.
            if (value?.state == "Connected")
            {
                var subedHQ = PublicDataService.GetInstance().SubedHQ;
                foreach (string key in subedHQ.Keys)
                {
                    if (subedHQ[key].Flag != 0)
                    {
                        ClientService.GetInstance().ReqQuotaQry(key, subedHQ[key].ExchangeType);
                        ClientService.GetInstance().ReqSubHq(subedHQ[key].ExchangeType, key);
                    }
                }
            }
        }

        /// <summary>
        /// 委托请求时，将委托代码加入自选行情
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }

            // Reuses the code-check path, so an entrust request and a code check have the same
            // effect on the watchlist.
            RspCheckCode checkCode = new RspCheckCode { EntrustCode = value.EntrustCode, ExchangeType = value.ExchangeType };
            MsgHandle(checkCode, null);
        }

        /// <summary>
        /// IUV发送的自定义的行情
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(CustomArbUpdate value, string srcHandleID = null)
        {
            // Only deletions act. The first watchlist row with the same code goes through
            // RemoveSelfHQClick, so the hold check still applies.
            if (value != null && value.OpType == CombOpType.Del)
            {
                IEnumerable<RspQryHQSnapshot> matches = SelfHQList.Where(hq => hq.Code == value.CusArbData.Code);
                if (matches != null && matches.Any())
                {
                    RemoveSelfHQClick(matches.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// 收到行情快照时更新期权标的的行情
        /// </summary>
        /// <param name="value"></param>
        public void HQSnapshotRecv(RspQryHQSnapshot value)
        {
            // Only snapshots for the current month's underlying are handled, and only while an
            // underlying is selected.
            if (SelectedCode != null && DefaultMonth != null && value != null && value.Code == DefaultMonth.SubjectCode)
            {
                RspQryHQSnapshot fdcode = SubjectInfoLists.FirstOrDefault(p => p.Code == value.Code);
                // The lookup happens before the dispatcher call. If no row was found, the pushed
                // snapshot instance itself becomes the underlying row.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (fdcode == null)
                    {
                        SubjectInfoLists.Add(value);
                        return;
                    }

                    UpdateHQ(value, fdcode);
                }));
            }
        }

        /// <summary>
        /// 用新行情更新已有行情
        /// </summary>
        /// <param name="src">新行情</param>
        /// <param name="dest">需要更新的行情</param>
        public void UpdateHQ(RspQryHQSnapshot src, RspQryHQSnapshot dest)
        {
            // 买五档
            if (dest.BidGrd.Count == 0)
            {
                // An empty depth list is first padded to five levels. Levels are then copied by
                // index for as many as src has, so dest must have at least src's count.
                for (int i = 0; i < 5; i++)
                {
                    dest.BidGrd.Add(new FiveRangeHQ());
                }
            }
            for (int i = 0; i < src.BidGrd.Count; i++)
            {
                dest.BidGrd[i].EntrustCount = src.BidGrd[i].EntrustCount;
                dest.BidGrd[i].EntrustPx = src.BidGrd[i].EntrustPx;
                dest.BidGrd[i].TotalEntrustAmount = src.BidGrd[i].TotalEntrustAmount;
            }

            // 卖五档
            if (dest.OfferGrp.Count == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    dest.OfferGrp.Add(new FiveRangeHQ());
                }
            }
            for (int i = 0; i < src.OfferGrp.Count; i++)
            {
                dest.OfferGrp[i].EntrustCount = src.OfferGrp[i].EntrustCount;
                dest.OfferGrp[i].EntrustPx = src.OfferGrp[i].EntrustPx;
                dest.OfferGrp[i].TotalEntrustAmount = src.OfferGrp[i].TotalEntrustAmount;
            }

            // 期权信息
            dest.CurrMonth = src.CurrMonth;
            dest.BuyOrSale = src.BuyOrSale;
            dest.ProductType = src.ProductType;
            dest.ExePrice = src.ExePrice;
            dest.ExeDate = src.ExeDate;
            dest.ExeBeginDate = src.ExeBeginDate;
            dest.ExeEndDate = src.ExeEndDate;
            dest.SoptExePric = src.SoptExePric;
            dest.Eps = src.Eps;
            dest.ActivityDegree = src.ActivityDegree;
            dest.IntrinsicValue = src.IntrinsicValue;
            dest.TimeValue = src.TimeValue;
            dest.OriginalExchangeType = src.OriginalExchangeType;
            dest.TickSize = src.TickSize;
            dest.DeltaBusinessAmount = src.DeltaBusinessAmount;
            dest.DeltaHoldAmount = src.DeltaHoldAmount;
            dest.DeltaBusinessScale = src.DeltaBusinessScale;
            dest.DataTimestamp = src.DataTimestamp;
            dest.Amplitude = src.Amplitude;
            dest.BusinessAmountIn = src.BusinessAmountIn;
            dest.BusinessAmountOut = src.BusinessAmountOut;
            dest.CirculationAmount = src.CirculationAmount;
            dest.TotalShares = src.TotalShares;
            dest.EntrustDiff = src.EntrustDiff;
            dest.Bps = src.Bps;

            // 基本行情
            dest.Code = src.Code;
            dest.CodeName = src.CodeName;
            dest.UnderlyingCode = src.UnderlyingCode;
            dest.PxChangeRate = src.PxChangeRate;
            dest.LastPx = src.LastPx;
            dest.BuyPx = src.BuyPx;
            dest.SalePx = src.SalePx;
            dest.LastAmount = src.LastAmount;
            dest.Speed = src.Speed;
            dest.BuyAmount = src.BuyAmount;
            dest.SaleAmount = src.SaleAmount;
            dest.PxChange = src.PxChange;
            dest.BusinessAmount = src.BusinessAmount;
            dest.BusinessBalance = src.BusinessBalance;
            dest.HoldAmount = src.HoldAmount;
            dest.WHouseBad = src.WHouseBad;
            dest.PrevSettlement = src.PrevSettlement;
            dest.Premium = src.Premium;
            dest.PrecFunds = src.PrecFunds;
            dest.TurnoverRatio = src.TurnoverRatio;
            dest.OpenPx = src.OpenPx;
            dest.HighPx = src.HighPx;
            dest.LowPx = src.LowPx;
            dest.PreClosePx = src.PreClosePx;
            dest.PeRate = src.PeRate;
            dest.VolRatio = src.VolRatio;
            dest.LastAndOpenPx = src.LastAndOpenPx;
            dest.ExchangeType = src.ExchangeType;
            dest.MicAbbr = src.MicAbbr;
            dest.FinanceName = src.FinanceName;
            dest.HqLevel = src.HqLevel;
            dest.HqTypeCode = src.HqTypeCode;
            dest.TradeStatus = src.TradeStatus;
            dest.ClosePx = src.ClosePx;
            dest.AvgPx = src.AvgPx;
            dest.WavgPx = src.WavgPx;
            dest.BusinessCount = src.BusinessCount;
            dest.UpPx = src.UpPx;
            dest.DownPx = src.DownPx;
            dest.EntrustRate = src.EntrustRate;
            dest.TradeSection = src.TradeSection;
            dest.MarketValue = src.MarketValue;
            dest.CirculationValue = src.CirculationValue;
            dest.PrevAmount = src.PrevAmount;
            dest.AmountDelta = src.AmountDelta;
            dest.Settlement = src.Settlement;
            dest.PriceStep = src.PriceStep;
            dest.WeaveType = src.WeaveType;
            dest.DynPbRate = src.DynPbRate;
            dest.SharesPerHand = src.SharesPerHand;
            dest.ContractUnit = src.ContractUnit;
            dest.ExerciseType = src.ExerciseType;
            dest.TotalOfferqty = src.TotalOfferqty;
            dest.TotalBidqty = src.TotalBidqty;
            dest.TotalOfferTurnover = src.TotalOfferTurnover;
            dest.TotalBidTurnover = src.TotalBidTurnover;
            // The subscription type comes from the snapshot as well, replacing any SubType set by
            // UnLoadingRow or HQUnLoaded.
            dest.SubType = src.SubType;
            dest.PreDelta = src.PreDelta;
            dest.CurrDelta = src.CurrDelta;
            dest.UpdateTime = src.UpdateTime;
            dest.OpenRestriction = src.OpenRestriction;
            dest.OpenInterest = src.OpenInterest;
            dest.PreOpenInterest = src.PreOpenInterest;
            dest.ChangeDirection = src.ChangeDirection;
            dest.MaxMarketAmount = src.MaxMarketAmount;
            dest.MaxLimitedAmount = src.MaxLimitedAmount;

            // 组合信息
            dest.EntrustKp = src.EntrustKp;
            dest.CombTye = src.CombTye;
            dest.SpOrArb = src.SpOrArb;
            dest.Hedge = src.Hedge;
            dest.LeftLst = src.LeftLst;
            dest.RigthLst = src.RigthLst;
            dest.CombCodeId = src.CombCodeId;
            dest.AllowLoss = src.AllowLoss;
            dest.ReportFlag = src.ReportFlag;
            dest.BusiType = src.BusiType;
        }

        #endregion QUABERIX

        #endregion 方法
    }
}
