/*
 * Keeps a live list of security positions for the current account or trader, with running totals,
 * and turns a row click or a percentage choice into close orders. Positions live in a concurrent
 * dictionary that is the source for totals and quote matching, while the bound Holds collection
 * mirrors it and is changed either under m_DataLock in RefreshHolds or through dispatcher calls
 * from the event handlers. A user change reloads positions from ClientService and subscribes to
 * quotes per code. Later hold responses add, update or drop single rows, and quote pushes reprice
 * a matching row and recompute the totals. A row click publishes a prepared order on the event
 * aggregator, while a percentage close goes through an optional confirmation dialog and is sent
 * with a fixed request id that the entrust response handler filters on.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 持仓查询视图模型
    /// </summary>
    public class SecuQryHoldVM : ViewModelBase, IQuoteSubscriber
    {
        #region 成员变量

        /// <summary>
        /// 访问锁
        /// </summary>
        private object m_DataLock;

        /// <summary>
        /// 请求Id
        /// </summary>
        private int m_RequestID;
        #endregion

        #region 全局变量

        /// <summary>
        /// 优持仓信息字典
        /// </summary>
        private ConcurrentDictionary<string, SecuPositionInfo> m_PosSecuInfoDict;

        /// <summary>
        /// 持仓信息列表
        /// </summary>
        private ObservableCollection<SecuPositionInfo> m_Holds;

        /// <summary>
        /// 当前行情订阅器
        /// </summary>
        private QuoteSubscriber m_QuoteSubscriber;

        /// <summary>
        /// 总持仓数量
        /// </summary>
        private int m_TotalHoldAmount;

        /// <summary>
        /// 总开放数量
        /// </summary>
        private int m_TotalEnableAmount;

        /// <summary>
        /// 总市值
        /// </summary>
        private double m_TotalMarketValue;

        /// <summary>
        /// 总浮动盈亏
        /// </summary>
        private double m_TotalHoldIncomeFloat;

        /// <summary>
        /// 当前交易员ID
        /// </summary>
        private string m_TraderID;

        /// <summary>
        /// 当前用户
        /// </summary>
        private UserBase UserEx;

        /// <summary>
        /// 行情快照集合
        /// </summary>
        private ConcurrentBag<RspQryHQSnapshot> m_HQSnapshots;
        #endregion

        #region 属性
        /// <summary>
        /// 持仓信息列表
        /// </summary>
        public ObservableCollection<SecuPositionInfo> Holds
        {
            // The setter raises no change notification; the constructor assigns the collection
            // once and every later change goes through Add, Remove or Clear on that same instance.
            get { return m_Holds; }
            set { m_Holds = value; }
        }

        /// <summary>
        /// 当前选中的持仓记录
        /// </summary>
        public SecuPositionInfo SelectedHoldInfo
        {
            get
            {
                return GetValue(() => SelectedHoldInfo);
            }
            set
            {
                SetValue(() => SelectedHoldInfo, value);
            }
        }

        /// <summary>
        /// 当前行情订阅器
        /// </summary>
        public QuoteSubscriber QuoteSubscriber
        {
            // The subscriber object is passed to ReqSubHq and ReqCancelSubHq for each position
            // code, and its QuotePushReceived event is what drives HQSnapshotRecv.
            get { return m_QuoteSubscriber; }
            set { m_QuoteSubscriber = value; }
        }

        /// <summary>
        /// 总持仓数量
        /// </summary>
        public int TotalHoldAmount
        {
            get { return m_TotalHoldAmount; }
            set
            {
                // Notification is raised only when the value really changes, so a SumHoldInfo run
                // with unchanged totals causes no UI refresh; the other three total properties
                // follow the same rule.
                if (m_TotalHoldAmount != value)
                {
                    m_TotalHoldAmount = value;
                    OnPropertyChanged("TotalHoldAmount");
                }
            }
        }

        /// <summary>
        /// 总开放数量
        /// </summary>
        public int TotalEnableAmount
        {
            get { return m_TotalEnableAmount; }
            set
            {
                if (m_TotalEnableAmount != value)
                {
                    m_TotalEnableAmount = value;
                    OnPropertyChanged("TotalEnableAmount");
                }
            }
        }

        /// <summary>
        /// 总市值
        /// </summary>
        public double TotalMarketValue
        {
            get { return m_TotalMarketValue; }
            set
            {
                if (m_TotalMarketValue != value)
                {
                    m_TotalMarketValue = value;
                    OnPropertyChanged("TotalMarketValue");
                }
            }
        }

        /// <summary>
        /// 总浮动盈亏
        /// </summary>
        public double TotalHoldIncomeFloat
        {
            get { return m_TotalHoldIncomeFloat; }
            set
            {
                if (m_TotalHoldIncomeFloat != value)
                {
                    m_TotalHoldIncomeFloat = value;
                    OnPropertyChanged("TotalHoldIncomeFloat");
                }
            }

        }

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadCommand
        {
            // Each read of a command property builds a new RelayCommand instance around the same
            // handler.
            get { return new RelayCommand(OnLoad); }
        }

        /// <summary>
        /// 卸载命令
        /// </summary>
        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(OnUnLoad); }
        }

        /// <summary>
        /// 关闭合约命令
        /// </summary>
        public ICommand CloseCommand
        {
            get { return new RelayCommand<object>(OnCloseCommand); }
        }

        /// <summary>
        /// 关闭合约命令
        /// </summary>
        public ICommand PercentCloseCommand
        {
            get { return new RelayCommand<object>(OnPercentCloseCommand); }
        }

        //对目标数,乘以percent,并进行四舍五入运算,如果得到的数据尾数不是100倍数,则按照100的整数倍取值
        private int GetTradingUnit(double percent, int targetNum)
        {
            // The product is truncated to int, then the remainder modulo 100 decides the rounding:
            // above 50 rounds up to the next hundred, 50 or less rounds down. For example 350 at
            // 0.3 gives 105, remainder 5, so 100; 870 at 0.1 gives 87, remainder 87, so 100; 150
            // at 0.1 gives 15, so 0.
            int tempNum = (int)(targetNum * percent);
            int yushu = tempNum % 100;

            return tempNum + (yushu > 50 ? (100 - yushu) : -yushu);
        }
        /// <summary>
        /// 刷新持仓命令
        /// </summary>
        public ICommand RefreshHoldCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // This only sends the query and returns nothing; the view changes solely
                    // through the event handlers wired in the constructor.
                    ReqQryField request = new ReqQryField();
                    request.QueryMode = '1'; // 1 - 表示查询所有持仓
                    request.RequestNum = 500; // 默认请求500条
                    ClientService.GetInstance().QryHold(request);
                });
            }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public SecuQryHoldVM()
        {
            // Every order this view sends carries this fixed request id, and RspEntrustRecv drops
            // any response whose RequestID differs from it.
            m_RequestID = -11002;
            m_DataLock = new object();
            m_HQSnapshots = new ConcurrentBag<RspQryHQSnapshot>();
            Holds = new ObservableCollection<SecuPositionInfo>();
            m_PosSecuInfoDict = new ConcurrentDictionary<string, SecuPositionInfo>();
            // The subscriber is tagged by name and its quote pushes are routed to HQSnapshotRecv
            // before any position subscribes to a code.
            m_QuoteSubscriber = new QuoteSubscriber() { Subscriber = "PosSecuList" };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            // These three ClientService events supply entrust results, the end of code info
            // initialization and single hold rows; their handlers can run off the UI thread, which
            // is why they marshal changes to Holds through the dispatcher.
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
        }

        ~SecuQryHoldVM()
        {
            // Detaches the same four handlers and the event aggregator subscription that the
            // object holds.
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 获取持仓信息访问锁
        /// </summary>
        /// <returns></returns>
        public object GetDataLock()
        {
            // Exposes the same lock that RefreshHolds and OnCloseCommand take, so outside code can
            // hold it while reading Holds.
            return m_DataLock;
        }

        /// <summary>
        /// 处理加载
        /// </summary>
        private void OnLoad()
        {
        }

        /// <summary>
        /// 处理卸载
        /// </summary>
        private void OnUnLoad()
        {
            // Only the event aggregator subscription is dropped here; the ClientService and quote
            // handlers stay attached.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 刷新持仓
        /// </summary>
        private void RefreshHolds()
        {
            // With no user or an empty account id the list is emptied, but the dictionary and the
            // quote subscriptions are left as they are.
            if (UserEx == null || string.IsNullOrEmpty(UserEx.AccountID))
            {
                Holds.Clear();
                return;
            }

            List<RspQryHold> holdItems;
            // The merged account fetches every hold for the trader; any other account fetches
            // holds for that user and trader.
            if (UserEx?.AccountID == "合并账户")
            {
                holdItems = ClientService.GetInstance().GetAllHolds(m_TraderID);
            }
            else
            {
                holdItems = ClientService.GetInstance().GetHoldByUserBase(UserEx, m_TraderID);
            }

            // Holds is changed directly under m_DataLock rather than through the dispatcher, and
            // the totals are pushed with bUiThread true.
            lock (m_DataLock)
            {
                //删除不属于当前用户的数据
                var existHolds = Holds.Where((x) => x.FundAccount != UserEx.AccountID).ToList();
                // Rows whose FundAccount is not the current account id are removed from both the
                // list and the dictionary, and their quote subscription is cancelled so no further
                // pushes arrive for them.
                foreach (var hold in existHolds)
                {
                    Holds.Remove(hold);
                    SecuPositionInfo sechold;
                    m_PosSecuInfoDict.TryRemove(hold.PositionKey, out sechold);
                    //跟踪报价
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, hold.EntrustCode, hold.ExchangeType);

                }

                foreach (var holdItem in holdItems)
                {
                    // Holds with a zero amount are neither added nor updated in this pass.
                    if (holdItem.HoldAmount != 0) //持仓量为0的数据没必要显示
                    {
                        SecuPositionInfo posSecuHold;
                        // A missing name is filled from the last cached snapshot when there is
                        // one; otherwise it stays empty until CodeInfoInfoInitRecv runs.
                        if (string.IsNullOrWhiteSpace(holdItem.CodeName))
                        {
                            RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(holdItem.EntrustCode, holdItem.ExchangeType);
                            if (snapshot != null)
                            {
                                holdItem.CodeName = snapshot.CodeName;
                            }
                        }
                        //查找存在的持仓记录
                        if (m_PosSecuInfoDict.TryGetValue(RspQryHoldEx.GetSecuHoldKey(holdItem), out posSecuHold))
                        {
                            // Lookups use RspQryHoldEx.GetSecuHoldKey while inserts use
                            // PositionKey, so both must yield the same string for an existing row
                            // to be found. A matching entry is updated in place and put back into
                            // Holds if it had been removed from the list.
                            posSecuHold.UpdateByHold(holdItem);
                            if (!Holds.Contains(posSecuHold))
                            {
                                Holds.Add(posSecuHold);
                            }
                        }
                        else
                        {
                            // A new position is added to the dictionary and the list, and only new
                            // positions subscribe to quotes, so each code is subscribed once per
                            // position key.
                            posSecuHold = new SecuPositionInfo(holdItem);
                            m_PosSecuInfoDict.TryAdd(posSecuHold.PositionKey, posSecuHold);
                            Holds.Add(posSecuHold);
                            //跟踪报价
                            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, posSecuHold.EntrustCode, posSecuHold.ExchangeType);
                        }
                    }
                }
                // Totals are recomputed from the dictionary while the lock is still held.
                SumHoldInfo(true);
            }
        }

        /// <summary>
        /// 提交报单
        /// </summary>
        /// <param name="userBase"></param>
        /// <param name="data"></param>
        /// <param name="data1"></param>
        private void Entrust(List<ReqEntrustField> data, UserBase userBase, bool data1 = false)
        {
            // A null user is logged, and processing then continues with the same argument.
            if (userBase == null)
            {
                NLogger.LogBusiError(@ResourceUtility.LoadString("LS_SUBSCRIBER_NULL"), "");
            }

            // With the fast close prompt on, every request is shown in one confirmation dialog
            // before anything is sent.
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt == true)
            {
                StringBuilder posPrompt = new StringBuilder();

                foreach (ReqEntrustField item in data)
                {
                    // Requests are stamped with the view's request id here; callers such as
                    // OnPercentCloseCommand also set it when they build them.
                    item.RequestID = m_RequestID;
                    PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);

                    string kpInfo = EntrustConverter.GetKp(item.EntrustKp) as string;
                    string bsInfo = EntrustConverter.GetBs(item.EntrustBs) as string;
                    string hedgeInfo = EntrustConverter.GetHedge(item.Hedge) as string;

                    posPrompt.Append(string.Format(@ResourceUtility.LoadString("LS_SECU_POS_CLOSE"), item.EntrustCode, bsInfo,
                        kpInfo, item.EntrustAmount, item.EntrustPrice, hedgeInfo));
                    posPrompt.Append("\r\n");

                }

                string updateItemsStr = "";
                // When data1 is true, one extra resource line is passed to the dialog as its
                // update text.
                if (data1)
                {
                    updateItemsStr += @ResourceUtility.LoadString("LS_POS_CLOSE_INFO");
                    updateItemsStr += "\r\n";
                }

                MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog(Application.Current.FindResource("LS_ENTRUST_INFO").ToString(), posPrompt.ToString(), updateItemsStr);
                posPrompt.Clear();
                posPrompt = null;
                // Cancelling the dialog drops the whole batch; no request in the list is sent.
                if (confirmDialog.ShowModal() == false)
                {
                    return;
                }

                // Clearing the "prompt again" option switches the prompt off in the shared
                // business config, so later calls skip the dialog.
                if (confirmDialog.promptAgain == false)
                {
                    ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                }
            }

            foreach (ReqEntrustField item in data)
            {
                // Every request is forced to a limit price before it is logged and sent.
                item.Pt = PriceType.LimitPrice; //平仓时将报价方式设置为限价
                NLogger.LogBusiBasic(string.Format("{0}=>{1}:{2}[{3}:{4},{5}:{6},{7}:{8},{9}:{10},{11}:{12}]",
                    @ResourceUtility.LoadString("LS_STR_OVERCLOSE"), @ResourceUtility.LoadString("LS_STR_CONTRACT"), item.EntrustCode
                    , @ResourceUtility.LoadString("LS_TIP_PRICE"), item.EntrustPrice, @ResourceUtility.LoadString("LS_STR_AMOUNT"), item.EntrustAmount
                    , @ResourceUtility.LoadString("LS_TXT_BS"), EntrustConverter.GetBs(item.EntrustBs)
                    , @ResourceUtility.LoadString("LS_TXT_KP"), EntrustConverter.GetKp(item.EntrustKp)
                    , @ResourceUtility.LoadString("LS_STR_HEDGEFLAGTYPE"), EntrustConverter.GetHedge(item.Hedge)
                    ), "");
                // Requests are sent one by one in list order, each marked with
                // OrderRefSource.MTOrderRef.
                ClientService.GetInstance().Entrust(item, userBase, OrderRefSource.MTOrderRef);
            }

        }

        /// <summary>
        /// 委托接受事件
        /// </summary>
        /// <param name="rsp"></param>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Responses for orders not sent by this view carry a different request id and are
            // ignored.
            if (rsp == null || rsp.RequestID != m_RequestID)
            {
                return;
            }

            // ErrorNo 0 logs the entrust number; any other value logs the error text.
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("LS_STR_CONTRACT" + rsp.EntrustCode
                    + "LS_STR_ENTRUST_SEND1" + rsp.EntrustNo, "");
            }
            else
            {
                NLogger.LogBusiError("LS_STR_CONTRACT" + rsp.EntrustCode
                    + "LS_STR_ENTRUST_SEND2" + rsp.ErrorInfo, "");
            }
        }

        /// <summary>
        /// 用户账号改变
        /// </summary>
        /// <param name="user"></param>
        internal void OnUserChanged(UserBase user)
        {
            // The same user reference returns at once, so a user whose fields changed in place is
            // not reloaded by this call.
            if (UserEx == user)
            {
                return;
            }

            // An empty account clears the list and drops the previous user, so the same user
            // coming back reloads; the trader stays as it was.
            if (user == null || string.IsNullOrWhiteSpace(user?.AccountID))
            {
                UserEx = null;
                Holds.Clear();
                return;
            }

            if (string.IsNullOrWhiteSpace(user.TraderID) && user == UserEx)
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(user.TraderID) && user == UserEx && user.TraderID == m_TraderID)
            {
                return;
            }

            // The trader id is stored before UserEx because RefreshHolds reads both of them.
            m_TraderID = user.TraderID;
            UserEx = user;
            RefreshHolds();
        }

        /// <summary>
        /// 查询持仓相应
        /// </summary>
        /// <param name="value"></param>
        public void RspQryHoldRecv(RspQryHold value)
        {
            // Applies one hold row pushed by ClientService. Rows with no code, or with no current
            // user, are dropped.
            if (value == null)
            {
                return;
            } 

            if (string.IsNullOrWhiteSpace(value.EntrustCode))
            {
                return;
            }
            // Without a trader, and outside the merged account, the row's user key must equal the
            // current user's key.
            if (UserEx == null || (string.IsNullOrWhiteSpace(m_TraderID) 
                && UserEx.AccountID!="合并账户" 
                && UserBaseEx.GetUserKey(UserEx)!= RspQryHoldEx.GetUserKey(value)))
            {
                //当前持仓终端是用户查询，需要校验
                return;
            }

            // With a trader set, the row must belong to that trader and, outside the merged
            // account, to the current fund account.
            if (!string.IsNullOrWhiteSpace(m_TraderID))
            {
                //当前持仓终端是交易员查询
                if (value.TraderId != m_TraderID)
                {
                    return;
                }
                else if (UserEx?.AccountID != "合并账户" && UserEx?.AccountID != value.FundAccount)
                {
                    return;
                }
            }

            //持仓品种是否存在
            SecuPositionInfo opthold;
            // An existing key means update or delete; an unknown key means a new position. Unlike
            // RefreshHolds, a new row is added here even when its HoldAmount is zero.
            if (m_PosSecuInfoDict.TryGetValue(RspQryHoldEx.GetSecuHoldKey(value), out opthold)) //当前持仓品种存在
            {
                //删除空持仓
                if (value.HoldAmount == 0)
                {
                    // Removal from Holds is queued to the UI thread, but the dictionary entry goes
                    // at once, so SumHoldInfo already excludes it before the row leaves the list.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        Holds.Remove(opthold);
                    }));

                    m_PosSecuInfoDict.TryRemove(RspQryHoldEx.GetSecuHoldKey(value), out opthold);
                    // SumHoldInfo is called without bUiThread, so it posts the totals through the
                    // dispatcher.
                    SumHoldInfo();
                    //跟踪报价
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);
                    return;
                }

                // The update and the totals both run inside one queued action, in order, on the UI
                // thread.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    opthold.UpdateByHold(value);
                    SumHoldInfo(true);
                }));


            }
            else
            {
                // The dictionary entry and the quote subscription are made at once, while the list
                // insert is queued, so a quote can update the position before its row appears.
                opthold = new SecuPositionInfo(value);
                m_PosSecuInfoDict.TryAdd(opthold.PositionKey, opthold);
                SumHoldInfo();
                //跟踪报价
                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    Holds.Add(opthold);
                }));
            }
        }

        /// <summary>
        /// 行情应答
        /// </summary>
        /// <param name="value"></param>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Snapshots without a usable price, zero or below 0.000001, are ignored so they cannot
            // zero out market values.
            if (value == null || value.LastPx < 0.000001)
            {
                return;
            }


            // Matching runs on a copy of the dictionary values, and only the first position with
            // this exchange and code is updated per push.
            List<SecuPositionInfo> posomSecInfo = m_PosSecuInfoDict.Values.ToList();
            var fd = posomSecInfo.FirstOrDefault(x => x.ExchangeType == (value.ExchangeType) && x.EntrustCode == value.Code);
            if (fd != null)
            {
                Invoke(() =>
                {
                    // For example LastPx 10.5, HoldAmount 200, ContractUnit 1 and Digits 2 give a
                    // market value of 2100.00; with AveragePrice 10.2 the floating result is 2100
                    // minus 2040, so 60.00. When Digits is 0, four decimals are used.
                    fd.LastPrice = value.LastPx;

                    //计算市值=当前现价*持仓量*合约规模
                    double marketValue = Math.Round(value.LastPx * fd.HoldAmount * value.ContractUnit, (value.Digits == 0 ? 4 : value.Digits)); //四舍五入，保留NumberAfterPointDec位小数
                    fd.MarketValue = marketValue;
                    // The floating result reads back the MarketValue that was just assigned, so
                    // both figures use the same rounded value.
                    fd.HoldIncomeFloat = Math.Round((fd.MarketValue - fd.AveragePrice * fd.HoldAmount * value.ContractUnit), (value.Digits == 0 ? 4 : value.Digits));//四舍五入，保留NumberAfterPointDec位小数

                    //计算持仓统计信息
                    SumHoldInfo(true);
                });
            }
        }

        /// <summary>
        /// 基础数据初始化相应
        /// </summary>
        /// <param name="value"></param>
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            // After code info initializes, every position still without a name takes it from the
            // last snapshot; a missing snapshot leaves the name null.
            Invoke(() =>
            {
                var posomSecInfo = m_PosSecuInfoDict.Values.ToList();
                foreach (var secuPositionInfo in posomSecInfo)
                {
                    var snapshot = PublicDataService.GetInstance().GetLastHQ(secuPositionInfo.EntrustCode, secuPositionInfo.ExchangeType);
                    if (string.IsNullOrWhiteSpace(secuPositionInfo.CodeName))
                    {
                        secuPositionInfo.CodeName = snapshot?.CodeName;
                    }
                }
            });
        }

        /// <summary>
        /// 计算持仓统计信息
        /// </summary>
        public void SumHoldInfo(bool bUiThread = false)
        {
            // Totals are summed over a copy of the dictionary values, not over Holds, so rows
            // waiting for a queued list change are already counted or excluded.
            List<SecuPositionInfo> posomSecInfo = m_PosSecuInfoDict.Values.ToList();
            // Enumerable.Sum on int is checked, so totals beyond the int range throw
            // OverflowException.
            int totalHoldAmount = posomSecInfo.Sum(x => x.HoldAmount);
            int totalEnableAmount = posomSecInfo.Sum(x => x.EnableAmount);
            double totalMarketValue = posomSecInfo.Sum(x => x.MarketValue);
            double totalHoldIncomeFloat = posomSecInfo.Sum(x => x.HoldIncomeFloat);

            // Pass true only when already on the UI thread; otherwise the property writes are
            // queued through the dispatcher.
            if (bUiThread)
            {
                TotalHoldAmount = totalHoldAmount;
                TotalEnableAmount = totalEnableAmount;
                TotalMarketValue = totalMarketValue;
                TotalHoldIncomeFloat = totalHoldIncomeFloat;
            }
            else
            {
                Invoke(() =>
                {
                    TotalHoldAmount = totalHoldAmount;
                    TotalEnableAmount = totalEnableAmount;
                    TotalMarketValue = totalMarketValue;
                    TotalHoldIncomeFloat = totalHoldIncomeFloat;
                });
            }
        }

        /// <summary>
        /// UI线程异步处理
        /// </summary>
        private void Invoke(Action actionUI)
        {
            // BeginInvoke returns at once; queued actions of equal priority run in the order they
            // were posted.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, actionUI);
        }

        /// <summary>
        /// 关闭持仓
        /// </summary>
        /// <param name="obj"></param>
        private void OnCloseCommand(object obj)
        {

            // The parameter must wrap the routed event of a grid row click; anything else, or a
            // click outside a row, does nothing.
            ExCommandParameter parameter = obj as ExCommandParameter;
            if (parameter == null)
            {
                return;
            }

            // This cast throws if EventArgs holds a type other than RoutedEventArgs.
            RoutedEventArgs e = (RoutedEventArgs)parameter.EventArgs;

            DataGridRow dataGridRow = null;
            if (e != null)
            {
                dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            }

            if (dataGridRow == null)
            {
                return;
            }

            // Click-to-close is off unless IsClickHoldClose is set in the business config.
            if (ConfigManager.GetInstance().BizConfig.IsClickHoldClose == false)
            {
                return;
            }

            // The order is built under m_DataLock from the row's bound position, at its last price
            // and its full enable amount.
            lock (m_DataLock)
            {
                SecuPositionInfo secuHold = dataGridRow.DataContext as SecuPositionInfo;
                if (secuHold == null)
                {
                    NLogger.LogBusiInfo("LS_MSG_SECU_NULL", "");
                    return;
                }
                // EntrustBs '2' is the same value OnPercentCloseCommand uses for its close orders.
                char planAction = '2';
                ReqEntrustField entrust = new ReqEntrustField()
                {
                    RequestID = m_RequestID,
                    FundAccount = secuHold.FundAccount,
                    EntrustCode = secuHold.EntrustCode,
                    EntrustBs = planAction,
                    EntrustPrice = secuHold.LastPrice,
                    ExchangeType = secuHold.ExchangeType,
                    EntrustProp = ((char)SecuEntrustProp.ES_SecuNormal).ToString()
                };

                RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(secuHold.EntrustCode, secuHold.ExchangeType);

                // EntrustKp is cleared to '\0' only when a snapshot exists and
                // BusinessUtility.HQIsKpEnable rejects it; with no snapshot it is set to '2'.
                if (snapshot != null && !BusinessUtility.HQIsKpEnable(snapshot))
                {
                    entrust.EntrustKp = '\0';
                    entrust.EntrustAmount = secuHold.EnableAmount;
                }
                else
                {
                    entrust.EntrustAmount = secuHold.EnableAmount;
                    entrust.EntrustKp = '2';
                }

                //平仓之后，提示下单

                if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
                {
                    // OpenPlugined is published before the order, so subscribers see the open
                    // request first.
                    OpenPlugined openPlugined = new OpenPlugined(600);
                    UcfContext.EventAggregator.Publish(openPlugined);
                }

                // The order is not sent here; it is only published on the event aggregator for its
                // subscribers.
                UcfContext.EventAggregator.Publish(entrust);
            }

        }

        /// <summary>
        /// 百分比平仓
        /// </summary>
        /// <param name="obj"></param>
        private void OnPercentCloseCommand(object obj)
        {
            // Closes part of the selected position at the current bid price through Entrust.
            if (SelectedHoldInfo == null)
            {
                NLogger.LogBusiWarn(@ResourceUtility.LoadString("LS_SELECT_HOLD"), "");
                return;
            }

            string param = obj.ToString();

            // With EnableAmount 870, "10%" gives 100, "30%" gives 300 and "50%" gives 400, each
            // rounded to hundreds by GetTradingUnit.
            int closeCount = SelectedHoldInfo.EnableAmount;
            // "10%", "30%" and "50%" close that share of the enable amount. Any other parameter
            // keeps the full enable amount.
            if (param == "10%")
            {
                closeCount = GetTradingUnit(0.1, SelectedHoldInfo.EnableAmount);
            }
            else if (param == "30%")
            {
                closeCount = GetTradingUnit(0.3, SelectedHoldInfo.EnableAmount);
            }
            else if (param == "50%")
            {
                closeCount = GetTradingUnit(0.5, SelectedHoldInfo.EnableAmount);
            }

            // Nothing is left to close only when the enable amount itself is zero.
            if (closeCount == 0 && SelectedHoldInfo.EnableAmount == 0)
            {
                NLogger.LogBusiWarn(@ResourceUtility.LoadString("LS_ALLHAVECLOSE"), "");
                return;
            }

            // A share that rounds to zero, such as 150 at 10%, becomes 1.
            if (closeCount == 0)
            {
                closeCount = 1;
            }

            UserBase user = UserEx;
            RspQryHQSnapshot Hqinf = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
            // Without a cached snapshot there is no price, so nothing is sent and nothing is
            // logged.
            if (Hqinf == null)
            {
                return;
            }

            // For ProductType '6' the amount is raised to at least 100 and then capped at
            // EnableAmount; an EnableAmount of 60 at 10% goes 0, then 1, then 100, then 60.
            if (Hqinf.ProductType == '6')
            {
                if (closeCount < 100)
                {
                    closeCount = 100;
                }

                if (closeCount > SelectedHoldInfo.EnableAmount)
                {
                    closeCount = SelectedHoldInfo.EnableAmount;
                }
            }


            // One request is built, with EntrustBs '2' and the snapshot's BuyPx as its price.
            List<ReqEntrustField> reqentrusts = new List<ReqEntrustField>();
            reqentrusts.Add(new ReqEntrustField()
            {
                RequestID = m_RequestID,
                EntrustAmount = closeCount,
                ExchangeType = SelectedHoldInfo.ExchangeType,
                EntrustCode = SelectedHoldInfo.EntrustCode,
                EntrustPrice = Hqinf.BuyPx,
                EntrustBs = '2',
                EntrustProp = ((char)SecuEntrustProp.ES_SecuNormal).ToString()
            });

            // data1 false leaves the dialog's extra information line empty.
            Entrust(reqentrusts, user, false);
        }

    }
}
