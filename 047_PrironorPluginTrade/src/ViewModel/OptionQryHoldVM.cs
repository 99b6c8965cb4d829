/*
 * Holds the option positions shown in a WPF grid, together with their totals. It keeps them in a
 * concurrent dictionary keyed by holding key, which is the source for every total, and mirrors
 * them into an observable collection for binding. PublishCmd loads the full position set for the
 * chosen user or trader through QryHoldInfo. After that, hold pushes add, update or drop single
 * entries, and quote pushes reprice the matching entries and refresh the totals. Commands turn the
 * selected or clicked position into close, percent-close or reverse orders. Options inside their
 * exercise window are watched so that the underlying's quote subscription is cancelled once the
 * listing rule below fires.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OptionQryHoldVM : ViewModelBase, IQuoteSubscriber
    {
        #region 成员变量
        // 下单的RequestID
        private int m_nReqSource = -10002;
        // 持仓数据字典
        private ConcurrentDictionary<string, OptionPositionInfo> m_OptionHolds = new ConcurrentDictionary<string, OptionPositionInfo>();
        /// <summary>
        /// Exposed through GetDataLock. Within this class only QryHoldInfo and CloseCommand take
        /// it; the push handlers rely on the concurrent dictionary and the dispatcher instead.
        /// </summary>
        private object m_lockObj = new object();
        
        // 持仓集合
        private ObservableCollection<OptionPositionInfo> m_Holds;

        // 行情订阅者
        private QuoteSubscriber m_QuoteSubscriber;

        //持有数量
        private int m_TotalHoldAmount = 0;
        //可用数量
        private int m_TotalEnableAmount = 0;
        //市值
        private double m_TotalMarketValue = 0;
        //浮动盈亏
        private double m_TotalHoldIncomeFloat = 0;
        //持仓保证金
        private double m_TotalHoldMargin = 0;
        //delta
        private double m_TotalDelta = 0;
        //gamma
        private double m_TotalGamma = 0;
        //theta
        private double m_TotalTheta = 0;
        //rho
        private double m_TotalRho = 0;
        //vega
        private double m_TotalVega = 0;
        //交易员ID
        private string m_TraderID = string.Empty;

        //当前用户
        private UserBase m_userBase = null;

        /// <summary>
        /// 处于行权周内、需订阅标的行情的期权
        /// </summary>
        private ConcurrentBag<RspQryHQSnapshot> recvRspEntrustCodes = new ConcurrentBag<RspQryHQSnapshot>();

        #endregion 成员变量

        #region 公共属性

        /// <summary>
        /// UI mirror of m_OptionHolds. Outside QryHoldInfo it is changed only inside Dispatcher
        /// callbacks, so its order and timing can lag behind the dictionary.
        /// </summary>
        public ObservableCollection<OptionPositionInfo> Holds
        {
            get { return m_Holds; }
            set { m_Holds = value; }
        }

        /// <summary>
        /// Backed by the base class value store, so setting it raises change notification.
        /// GetCloseReqs and the percent and reverse commands act on this position.
        /// </summary>
        public OptionPositionInfo SelectedHoldInfo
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
        /// Every quote subscription request made here passes this object, so cancelling through it
        /// affects only this view model's subscriptions.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber
        {
            get { return m_QuoteSubscriber; }
            set { m_QuoteSubscriber = value; }
        }

        /// <summary>
        /// Each total below raises PropertyChanged only when its value actually changes. Within
        /// this class they are written only by SumHoldInfo.
        /// </summary>
        public int TotalHoldAmount
        {
            get { return m_TotalHoldAmount; }
            set
            {
                if (m_TotalHoldAmount != value)
                {
                    m_TotalHoldAmount = value;
                    OnPropertyChanged("TotalHoldAmount");
                }
            }
        }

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
        public double TotalHoldMargin
        {
            get { return m_TotalHoldMargin; }
            set
            {
                if (m_TotalHoldMargin != value)
                {
                    m_TotalHoldMargin = value;
                    OnPropertyChanged("TotalHoldMargin");
                }
            }
        }

        public double TotalDelta
        {
            get { return m_TotalDelta; }
            set
            {
                if (m_TotalDelta != value)
                {
                    m_TotalDelta = value;
                    OnPropertyChanged("TotalDelta");
                }
            }
        }
        public double TotalGamma
        {
            get { return m_TotalGamma; }
            set
            {
                if (m_TotalGamma != value)
                {
                    m_TotalGamma = value;
                    OnPropertyChanged("TotalGamma");
                }
            }
        }
        public double TotalTheta
        {
            get { return m_TotalTheta; }
            set
            {
                if (m_TotalTheta != value)
                {
                    m_TotalTheta = value;
                    OnPropertyChanged("TotalTheta");
                }
            }
        }
        public double TotalRho
        {
            get { return m_TotalRho; }
            set
            {
                if (m_TotalRho != value)
                {
                    m_TotalRho = value;
                    OnPropertyChanged("TotalRho");
                }
            }
        }
        public double TotalVega
        {
            get { return m_TotalVega; }
            set
            {
                if (m_TotalVega != value)
                {
                    m_TotalVega = value;
                    OnPropertyChanged("TotalVega");
                }
            }
        }

        #endregion 公共属性

        #region 构造函数

        /// <summary>
        /// The dictionary is created again here even though the field initializer already built
        /// one. The service events are attached in the constructor, so handlers can fire before any
        /// user is chosen; they return early while m_userBase is null.
        /// </summary>
        public OptionQryHoldVM()
        {
            Holds = new ObservableCollection<OptionPositionInfo>();
            m_OptionHolds = new ConcurrentDictionary<string, OptionPositionInfo>();
            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = "OptionQryHoldVM",
            };
            // Quote pushes for every code requested through ReqSubHq on this subscriber arrive in
            // HQSnapshotRecv.
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;

            // The three service handlers change UI-bound state only through
            // Application.Current.Dispatcher, because they are written to run off the UI thread.
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
        }

        /// <summary>
        /// Detaches the same four service and subscriber handlers the constructor attached, and
        /// also unsubscribes from the event aggregator.
        /// </summary>
        ~OptionQryHoldVM()
        {
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #endregion 构造函数

        #region 成员方法

        /// <summary>
        /// Hands out the same lock object QryHoldInfo and CloseCommand use, so outside code can
        /// hold it while it reads the positions.
        /// </summary>
        public object GetDataLock()
        {
            return m_lockObj;
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        private void QryHoldInfo()
        {
            // With no user or an empty account, only the bound collection is cleared. The
            // dictionary and its quote subscriptions are left as they are.
            if (m_userBase == null || string.IsNullOrEmpty(m_userBase.AccountID))
            {
                Holds.Clear();
                return;
            }

            List<RspQryHold> infos = null;
            // AppConst.All fetches the trader's holds across all accounts; any other account
            // fetches only that user's holds.
            if (m_userBase?.AccountID == AppConst.All)
            {
                infos = ClientService.GetInstance().GetAllHolds(m_TraderID);
            }
            else 
            {
                infos = ClientService.GetInstance().GetHoldByUserBase(m_userBase, m_TraderID);
            }

            // This method edits Holds directly and ends with SumHoldInfo(true), so it assumes it
            // is called on the UI thread.
            lock (m_lockObj)
            {
                // Drops every cached position whose FundAccount differs from the current
                // AccountID, and cancels its quote subscription. The comparison uses AccountID
                // exactly as it is, including when it is AppConst.All.
                List<OptionPositionInfo> removeHolds = m_OptionHolds.Values.ToList().Where(x => x.FundAccount != m_userBase.AccountID).ToList();
                removeHolds.ForEach(item =>
                {
                    Holds.Remove(item);
                    OptionPositionInfo value;
                    m_OptionHolds.TryRemove(item.PositionKey, out value);
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, item.EntrustCode, item.ExchangeType);
                });
                foreach (RspQryHold pos in infos)
                {
                    // A hold with zero quantity is never added. An existing entry that now has
                    // zero is also left unchanged here, because the loop skips it before the
                    // lookup.
                    if (pos.HoldAmount == 0) continue; // 过滤掉总持仓为0的记录

                    // A missing name is filled from the last cached quote when one exists;
                    // otherwise it stays blank until CodeInfoInfoInitRecv tries again.
                    if (string.IsNullOrWhiteSpace(pos.CodeName))
                    {

                        RspQryHQSnapshot rspSnapshot = PublicDataService.GetInstance().GetLastHQ(pos.EntrustCode, pos.ExchangeType);
                        if (rspSnapshot != null)
                        {
                            pos.CodeName = rspSnapshot.CodeName;
                        }
                    }
                    OptionPositionInfo info;
                    // An existing entry is updated in place and put back into Holds if it was
                    // missing, so a repeated query does not create duplicate rows.
                    if (m_OptionHolds.TryGetValue(RspQryHoldEx.GetHoldKey(pos), out info))
                    {
                        info.UpdateByHold(pos);
                        if (!Holds.Contains(info))
                        {
                            Holds.Add(info);
                        }
                    }
                    else
                    {
                        info = new OptionPositionInfo(pos);
                        // The new entry is enriched with its underlying code and remaining days
                        // before it is cached and shown.
                        FillOptionHoldInfo(info);
                        m_OptionHolds.TryAdd(info.PositionKey, info);
                        Holds.Add(info);
                        // Only newly seen positions subscribe to quotes, so each cached position
                        // should hold one subscription; removal paths cancel it.
                        ClientService.GetInstance().ReqSubHq(QuoteSubscriber, info.EntrustCode, info.ExchangeType);
                    }
                }

                // Recomputes the totals synchronously from the dictionary after the whole batch
                // has been applied.
                SumHoldInfo(true);
                
            }
        }

        /// <summary>
        /// 查平
        /// </summary>
        /// <param name="c"></param>
        private void PositionClose(List<ReqEntrustField> c, UserBase u,bool isbackhand = false)
        {
            // A null user is only logged here and does not stop the method.
            if (u == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("StrPleaseUserLogin"), "");
            }

            // When the fast-close prompt is on, all requests are listed in one confirmation
            // dialog, so the user accepts or rejects the whole batch at once.
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt)
            {
                // 快速平仓提醒
                StringBuilder sb = new StringBuilder();
                String strPrompt = "";
                // 是否再次提示
                foreach (ReqEntrustField data in c)
                {
                    // The request ID is re-stamped here, so a response to any request in the batch
                    // passes the RspEntrustRecv filter.
                    data.RequestID = m_nReqSource;
                    PublicDataService.GetInstance().GetLastHQ(data.EntrustCode, data.ExchangeType);
                    string sKp = EntrustConverter.GetKp(data.EntrustKp) as string;
                    string sBs = EntrustConverter.GetBs(data.EntrustBs) as string;
                    string sHedge = EntrustConverter.GetHedge(data.Hedge) as string;
                    sb.Append(string.Format(ResourceUtility.LoadString("StrOptionCloseConfirmII"), data.EntrustCode, sBs, sKp, data.EntrustAmount, data.EntrustPrice, sHedge));
                    sb.Append("\r\n");
                }

                if (isbackhand)
                {
                    strPrompt += ResourceUtility.LoadString("StrOptionCloseBackHandConfirm");
                    strPrompt += "\r\n";
                }
                // strPrompt carries the extra reverse-position warning only when isbackhand is
                // true; otherwise it is empty.
                var dlg = new MTOrderConfirmDialog((Application.Current.FindResource("StrComfirmEntrus")).ToString(), sb.ToString(), strPrompt);
                sb.Clear();
                sb = null;

                // Cancelling the dialog returns before the send loop, so none of the requests is
                // sent.
                if (!dlg.ShowModal()) { return; }

                // Clearing the prompt-again option writes to the shared config, which turns off
                // this confirmation for later closes as well.
                if (!dlg.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                }
            }

            // Every request is forced to a limit price before it is logged and sent. The user
            // passed in is used for every request in the list.
            foreach (ReqEntrustField data in c)
            {
                data.Pt = PriceType.LimitPrice;
                NLogger.LogBusiBasic(string.Format("交易账户:{0},{1}{2},{3}{4},{5}{6},{7}{8},委托类型:{9}，开平:{10}，套保:{11}",
                                               ResourceUtility.LoadString("StrAccount"),
                                               ResourceUtility.LoadString("StrEntrustCode"),
                                               data.EntrustCode,
                                               ResourceUtility.LoadString("StrEntrustPrice"),
                                               data.EntrustPrice,
                                               ResourceUtility.LoadString("StrEntrustAmount"),
                                               data.EntrustAmount,
                                               ResourceUtility.LoadString("StrEntrustBs"),
                                               EntrustConverter.GetBs(data.EntrustBs),
                                               ResourceUtility.LoadString("StrEntrustKp"),
                                               EntrustConverter.GetKp(data.EntrustKp),
                                               ResourceUtility.LoadString("StrHedgingFlag"),
                                               EntrustConverter.GetHedge(data.Hedge)), "");

                // 委托下单
                ClientService.GetInstance().Entrust(data, u);
            }
        }

        /// <summary>
        /// 获取平仓请求，考虑自动锁仓转换问题
        /// </summary>
        /// <param name="amount">平仓数量</param>
        /// <param name="user">出参，报单用户</param>
        /// <returns></returns>
        public List<ReqEntrustField> GetCloseReqs(int amount, out UserBase user, bool bNeedBackHand = false)
        {
            // Returns an empty list, and leaves user null, when no position is selected.
            List<ReqEntrustField> hlHandList = new List<ReqEntrustField>();

            user = null;
            if (SelectedHoldInfo == null) return hlHandList;
            RspQryHQSnapshot rspSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
            // A position with direction '1' is priced at the snapshot's BuyPx, and any other
            // direction at SalePx. With no cached snapshot the price becomes 0.
            double price = SelectedHoldInfo.EntrustBs == '1' ? rspSnapshot?.BuyPx ?? 0 : rspSnapshot?.SalePx ?? 0;
            // The order side is the opposite of the position's direction; the auto-position
            // calculation is also given this reversed side.
            char bs = SelectedHoldInfo.EntrustBs == '1' ? '2' : '1';
            //构造平仓参数
            var info = new CalcAutoPositionInfo()
            {
                Direction = bs,// 注意：计算时传买卖的反向
                InstrumentID = SelectedHoldInfo.EntrustCode,
                ExchangeID = SelectedHoldInfo.ExchangeType,
                OffsetFlag = 'A',
                OrderVolume = amount,
                HedgeType = SelectedHoldInfo.HedgeType,
                AutoType = '2',
            };

            //计算可平仓方式
            List<CalcAutoPositionInfo> retlist = new List<CalcAutoPositionInfo>();

            // When GetOprUsers returns a user, the user actually sent is the one whose AccountID
            // matches the position's FundAccount, if there is one. Otherwise the position's own
            // UserInfo is used.
            user = ClientService.GetInstance().GetOprUsers();
            if (user == null)
            {
                user = SelectedHoldInfo.UserInfo;
            }
            else 
            {
                //查找持仓资金账号对应的用户
                var opera = ClientService.GetInstance().GetAllUsers().FirstOrDefault(x => x.AccountID == SelectedHoldInfo.FundAccount);
                user = opera ?? SelectedHoldInfo.UserInfo;
            }
            // A nonzero return from the auto-position calculation falls back to a single request
            // for the whole amount with offset flag '2'.
            if (ClientService.GetInstance().GetAutoClosePosition(info,retlist, user) != 0)
            {
                var kp = '2';

                ReqEntrustField reqEntrust = new ReqEntrustField()
                {
                    RequestID = m_nReqSource,
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,  // 交易所代码
                    EntrustAmount = amount,
                    EntrustBs = bs,
                    EntrustKp = kp,
                    EntrustPrice = price,
                    Hedge = SelectedHoldInfo.HedgeType,
                    EntrustProp = m_nReqSource.ToString(),
                };
                hlHandList.Add(reqEntrust);
            }
            else 
            {
                // A zero return splits the close as retlist directs, one request per line with
                // positive volume. For example, amount 10 with lines of 6 and 4 gives two
                // requests.
                foreach (CalcAutoPositionInfo v in retlist)
                {
                    if (v.OrderVolume > 0)
                    {
                        char oc = '2';
                        // Offset flag '1' from the calculation is turned into '2', and any other
                        // flag is passed through unchanged.
                        oc = v.OffsetFlag == '1' ? '2' : v.OffsetFlag;
                        ReqEntrustField reqEntrust = new ReqEntrustField()
                        {
                            RequestID = m_nReqSource,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,  // 交易所代码
                            EntrustAmount = v.OrderVolume,
                            EntrustBs = bs,
                            EntrustKp = oc,
                            EntrustPrice = price,
                            Hedge = SelectedHoldInfo.HedgeType,
                            EntrustProp = m_nReqSource.ToString(),
                        };
                        hlHandList.Add(reqEntrust);
                    }
                }
            }
            // For a reverse, one more request on the same reversed side and for the same amount is
            // appended with offset flag '1', after all the close requests.
            if (bNeedBackHand)
            {
                ReqEntrustField reqEntrust = new ReqEntrustField()
                {
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,  // 交易所代码
                    EntrustAmount = amount,
                    EntrustBs = bs,
                    EntrustKp = '1',
                    EntrustPrice = price,
                    Hedge = SelectedHoldInfo.HedgeType,
                    EntrustProp = m_nReqSource.ToString(),
                };
                hlHandList.Add(reqEntrust);
            }
            return hlHandList;
        }
        #endregion 成员方法

        #region 命令定义

        /// <summary>
        /// Each read of a command property below builds a new RelayCommand.
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(OnLoad);
            }
        }

        public ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(OnUnLoad);
            }
        }

        //刷新持仓
        public ICommand RefreshHoldCommand
        {
            get
            {
                // Sends a hold query with fixed mode and row count. The command does not touch
                // Holds itself.
                return new RelayCommand<object>((obj) =>
                {
                    ReqQryField req = new ReqQryField();
                    req.QueryMode = '1';
                    req.RequestNum = 500;
                    ClientService.GetInstance().QryHold(req);
                });
            }
        }

        /// <summary>
        /// Closes a position by clicking its row. The command does not send the order; it publishes
        /// the prepared request on the event aggregator for the order panel.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand<object>((btnCloseName) =>
                {
                    ExCommandParameter excommandParameter = btnCloseName as ExCommandParameter;
                    if (excommandParameter == null) return;

                    // The row is taken from the routed event args of the click, not from
                    // SelectedHoldInfo, so the clicked row is closed even when it is not the
                    // selected one.
                    RoutedEventArgs e = (RoutedEventArgs)excommandParameter.EventArgs;
                    DataGridRow l = null;
                    if (e != null)
                    {
                        l = Prironor.CustomControls.DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
                    }
                    if (l == null) return;
                    // Clicking does nothing unless IsClickHoldClose is enabled in the business
                    // config.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose) { return; }
                    lock (m_lockObj)
                    {
                        var hold = l.DataContext as OptionPositionInfo;
                        if (hold == null)
                        {
                            NLogger.LogBusiInfo("请先选择要平仓的记录", "");
                            return;
                        }


                        // Reverses the position's direction. Any direction other than '1' or '2'
                        // falls back to side '1'.
                        char bs = '1';
                        if (hold.EntrustBs == '1')
                        {
                            bs = '2';
                        }
                        else if (hold.EntrustBs == '2')
                        {
                            bs = '1';
                        }

                        ReqEntrustField reqEntrust = new ReqEntrustField()
                        {
                            RequestID = m_nReqSource,
                            FundAccount = hold.FundAccount,
                            EntrustCode = hold.EntrustCode,
                            EntrustBs = bs,
                            EntrustPrice = hold.LastPrice,
                            ExchangeType = hold.ExchangeType,  // 交易所代码
                            Hedge = hold.HedgeType,
                            EntrustProp = m_nReqSource.ToString(),
                        };

                        // If a cached quote says the contract has no open/close flag, the offset
                        // is sent as '\0'. Otherwise '2' is used; both cases close the full
                        // EnableAmount at the last price.
                        RspQryHQSnapshot rspSnapshot = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                        if (rspSnapshot != null && !BusinessUtility.HQIsKpEnable(rspSnapshot))
                        {
                            // 如果无开平标志，则全平
                            reqEntrust.EntrustKp = '\0';
                            reqEntrust.EntrustAmount = hold.EnableAmount;
                        }
                        else
                        {
                            reqEntrust.EntrustAmount = hold.EnableAmount;
                            reqEntrust.EntrustKp = '2';
                        }

                        // The open-panel event is published before the request, so the order panel
                        // can open first and then receive the request.
                        if (ConfigManager.GetInstance().CustomLayout.IsNeedShowOrder)
                        {
                            OpenPlugined order = new OpenPlugined(600);
                            UcfContext.EventAggregator.Publish(order);  // 让期权下单打开
                        }
                        UcfContext.EventAggregator.Publish(reqEntrust);
                    }
                });
            }
        }

        //百分比平仓
        public ICommand PercentCloseCommand
        {
            get
            {
                return new RelayCommand<object>(
                   (one) =>
                   {
                       // Closes EnableAmount divided by the command parameter. For example, 7
                       // available with parameter 2 gives 3.
                       if (SelectedHoldInfo == null)
                       {
                           NLogger.LogBusiWarn(ResourceUtility.LoadString("StrSelectEnablePosition"), "");
                           return;
                       }
                       int per = 1;
                       // A parameter that does not parse as an integer leaves per set to 0,
                       // because TryParse resets its out value.
                       int.TryParse(one.ToString(), out per);
                       // Integer division rounds down. A nonzero result of 0 is raised to 1, so 1
                       // available with parameter 4 still closes 1.
                       int amount = SelectedHoldInfo.EnableAmount / per;
                       if (amount == 0 && SelectedHoldInfo.EnableAmount == 0)
                       {
                           NLogger.LogBusiWarn(ResourceUtility.LoadString("StrOrderNumGreaterZero"), "");
                           return;
                       }
                       else if (amount == 0)
                       {
                           amount = 1;
                       }

                       UserBase user = null;
                       RspQryHQSnapshot rspSnapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                       // For product type '6', the amount is raised to at least 100 and then
                       // capped at EnableAmount. For example, 30 with 80 available becomes 80.
                       if (rspSnapshot != null && rspSnapshot.ProductType == '6')
                       {
                           if (amount < 100)
                               amount = 100;
                           if (amount > SelectedHoldInfo.EnableAmount)
                           {
                               amount = SelectedHoldInfo.EnableAmount;
                           }
                       }

                       // 询问再次提示
                       var reqOrders = GetCloseReqs(amount, out user);
                       // Sent without the reverse leg, and through the fast-close confirmation if
                       // that prompt is enabled.
                       PositionClose(reqOrders, user, false);
                   });
            }
        }


        //一键反手
        public ICommand QuickBackHandCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        if (SelectedHoldInfo == null)
                        {
                            NLogger.LogBusiWarn(ResourceUtility.LoadString("StrSelectEnablePosition"), "");
                            return;
                        }
                        // A reverse always uses the full available quantity; zero available is
                        // logged and nothing is sent.
                        int amount = SelectedHoldInfo.EnableAmount;
                        if (amount == 0)
                        {
                            NLogger.LogBusiWarn(ResourceUtility.LoadString("StrOrderNumGreaterZero"), "");
                            return;
                        }
                        UserBase user = null;
                        // 询问再次提示
                        var reqOrders = GetCloseReqs(amount, out user, true);
                        // Passes true to both calls, so the extra same-side request is added and
                        // the dialog shows the reverse warning.
                        PositionClose(reqOrders, user, true);
                    });
            }
        }
        #endregion 命令定义

        #region 事件

        #region 界面加载、卸载事件处理

        private void OnLoad()
        {
        }

        private void OnUnLoad()
        {
            // Detaches this view model from the event aggregator when the view unloads.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #endregion 界面加载、卸载事件处理


        #region 核心业务处理

        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Only responses carrying m_nReqSource are logged, which limits this handler to orders
            // built in this class.
            if (rsp == null || rsp.RequestID != m_nReqSource)
            {
                return;
            }

            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("合约" + rsp.EntrustCode + "报单成功；委托编号:" + rsp.EntrustNo, "");
            }
            else
            {
                NLogger.LogBusiError("合约" + rsp.EntrustCode + "报单失败:" + rsp.ErrorInfo, "");
            }
        }

        /// <summary>
        /// Requeries only when the user or trader actually changes. A null user or empty account
        /// clears the view and the user without touching the cache.
        /// </summary>
        internal void PublishCmd(UserBase userBase)
        {
            // The first check compares references, so passing the same UserBase object again
            // returns before the trader ID is compared.
            if (m_userBase == userBase) return;
            if (userBase == null || string.IsNullOrWhiteSpace(userBase?.AccountID))
            {
                m_userBase = null;
                Holds.Clear();
                return;
            }
            if (string.IsNullOrWhiteSpace(userBase.TraderID) && userBase == m_userBase)
                return;
            if (!string.IsNullOrWhiteSpace(userBase.TraderID) && userBase == m_userBase && userBase.TraderID == m_TraderID)
                return;
            // The trader ID is stored before the query because QryHoldInfo passes it on and
            // RspQryHoldRecv filters pushes by it.
            m_TraderID = userBase.TraderID;
            m_userBase = userBase;
            QryHoldInfo();
        }

        /// <summary>
        /// 查询持仓
        /// </summary>
        /// <param name="value"></param>
        public void RspQryHoldRecv(Prironor.DataModel.Rsponse.RspQryHold value)
        {
            if (value == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(value.EntrustCode))
            {
                return;
            }
            // Without a trader ID, pushes must match the current user's key unless the account is
            // AppConst.All, which accepts any account.
            string userKey = m_userBase == null ? string.Empty : m_userBase.GetUserKey();
            string recUserKey = value.GetUserKey();
            if (m_userBase == null || (string.IsNullOrWhiteSpace(m_TraderID) && m_userBase.AccountID != AppConst.All && userKey != recUserKey))
            {
                return;
            }
            // With a trader ID, pushes must carry that trader. They must also match the
            // FundAccount unless the account is AppConst.All.
            if (!string.IsNullOrWhiteSpace(m_TraderID))
            {
                if (value.TraderId != m_TraderID)
                {
                    return;
                }
                if (m_userBase?.AccountID != AppConst.All)
                {
                    if (m_userBase?.AccountID != value.FundAccount)
                    {
                        return;
                    }
                }
            }
            OptionPositionInfo opthold = null;
            // A known position is dropped at zero quantity and otherwise updated in place. A new
            // position is added only when its quantity is nonzero.
            if (m_OptionHolds.TryGetValue(RspQryHoldEx.GetHoldKey(value), out opthold))
            {
                // The dictionary removal happens at once, so the SumHoldInfo call below already
                // leaves the position out. The row leaves Holds later, on the dispatcher.
                if (value.HoldAmount == 0)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        Holds.Remove(opthold);
                    }));
                    // The quote subscription is cancelled so that later pushes for this code stop,
                    // unless another cached holding still needs the code.
                    m_OptionHolds.TryRemove(RspQryHoldEx.GetHoldKey(value), out opthold);
                    SumHoldInfo();
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);
                }
                else 
                {
                    // Unlike removal, the update itself runs on the UI thread, and the totals are
                    // recomputed there afterwards.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new Action(() =>
                        {
                            opthold.UpdateByHold(value);
                            SumHoldInfo(true);
                        }));
                }
                return;
            }

            // A zero-quantity push for an unknown position is ignored.
            if (value.HoldAmount == 0) return;
            opthold = new OptionPositionInfo(value);
            FillOptionHoldInfo(opthold);
            // The entry is cached and counted in the totals before the dispatcher adds its row, so
            // the totals can briefly include a row that is not yet shown.
            m_OptionHolds.TryAdd(opthold.PositionKey, opthold);
            SumHoldInfo();
            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(() =>
            {
                Holds.Add(opthold);
            }));
        }

        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Quotes with a last price below 0.000001, including zero, are ignored, so a missing
            // price never zeroes market value or profit.
            if (value == null || value.LastPx < 0.000001d)
            {
                return;
            }
            //检测行权周内的期权合约是否触发下市原则，触发则取消订阅标的行情
            //1.认购期权，标的最新价高于行权价
            //2.认沽期权，标的最新价低于行权价
            foreach (var item in recvRspEntrustCodes.Where(p => p.UnderlyingCode == value.Code))
            {
                // Looks only at watched options whose underlying is the quoted code. A call is
                // delisted when the underlying trades above its exercise price, and a put when it
                // trades below.
                bool delist = false;
                //认购期权
                if (item.OptionsType == 'C')
                {
                    if (value.LastPx > item.ExePrice)
                    {
                        NLogger.LogBusiWarn($"委托代码{item.Code},委托代码到行权日已触发下市原则,不再订阅自动清仓日{item.ExeEndDate}", "");
                        delist = true;
                    }
                }
                //认沽期权
                else if (item.OptionsType == 'P')
                {
                    if (value.LastPx < item.ExePrice)
                    {
                        NLogger.LogBusiWarn($"委托代码{item.Code},委托代码到行权日已触发下市原则,不再订阅自动清仓日{item.ExeEndDate}", "");
                        delist = true;
                    }
                }
                if (delist)
                {
                    // The bag is rebuilt without this entry, so each contract triggers the warning
                    // and cancellation only once.
                    recvRspEntrustCodes = new ConcurrentBag<RspQryHQSnapshot>(recvRspEntrustCodes.Where(p => !ReferenceEquals(p, item)));
                    if (!string.IsNullOrWhiteSpace(item.UnderlyingCode))
                    {
                        // The cancel passes the first character of the exchange type as the
                        // exchange argument, and only for Exchange.上海 and Exchange.深圳.
                        if (item.ExchangeType == Exchange.上海 || item.ExchangeType == Exchange.深圳)
                        {
                            ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, item.UnderlyingCode, item.ExchangeType.First().ToString());
                        }
                    }
                }
            }
            // Works on a snapshot of the dictionary values, so positions added or removed during
            // the loop do not disturb it.
            List<OptionPositionInfo> hold = m_OptionHolds.Values.ToList();

            // Every matching position is updated. Keys also cover account and direction, so the
            // same contract can appear in several holdings.
            foreach (var item_1 in hold.Where(x => x.ExchangeType == value.ExchangeType && x.EntrustCode == value.Code))
            {
                if (item_1 != null)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() =>
                    {
                        item_1.LastPrice = value.LastPx;
                        // Market value is price × quantity × contract unit, rounded to Digits
                        // places or 4 when Digits is 0. For example, 0.25 × 4 × 10000 = 10000,
                        // with cost 0.2 giving 8000. A long ('1') shows value 10000 and profit
                        // 2000; a short shows −10000 and −2000.
                        double MarketValue = Math.Round(value.LastPx * item_1.HoldAmount * value.ContractUnit, value.Digits == 0 ? 4 : value.Digits);

                        //持有市值
                        if (item_1.EntrustBs == '1')
                        {
                            item_1.MarketValue = MarketValue;
                        }
                        else
                        {
                            item_1.MarketValue = (-MarketValue);
                        }

                        //浮动盈亏
                        item_1.HoldIncomeFloat = Math.Round((item_1.EntrustBs == '1' ? 1 : -1) * (MarketValue - item_1.CostPrice * item_1.HoldAmount * value.ContractUnit), value.Digits == 0 ? 4 : value.Digits);

                        // Greeks are scaled by quantity only, not by contract unit, and flipped in
                        // sign for direction '2', so the totals net long against short.
                        item_1.Delta = value.Delta * item_1.HoldAmount;
                        item_1.Gamma = value.Gamma * item_1.HoldAmount;
                        item_1.Theta = value.Theta * item_1.HoldAmount;
                        item_1.Rho = value.Rho * item_1.HoldAmount;
                        item_1.Vega = value.Vega * item_1.HoldAmount;
                        if (item_1.EntrustBs == '2')
                        {
                            item_1.Delta = (-item_1.Delta);
                            item_1.Gamma = (-item_1.Gamma);
                            item_1.Theta = (-item_1.Theta);
                            item_1.Rho = (-item_1.Rho);
                            item_1.Vega = (-item_1.Vega);
                        }
                        // The totals are recomputed inside each position's update, so one quote
                        // that matches several holdings recomputes them once per holding.
                        SumHoldInfo(true);
                    }));
                }
            }
        }

        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            // Runs entirely on the UI thread, because it reads Holds directly and iterates over a
            // copy of it.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(() =>
            {
                List<OptionPositionInfo> holds = Holds.ToList();
                foreach (OptionPositionInfo p in holds)
                {
                    RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(p.EntrustCode, p.ExchangeType);
                    if (string.IsNullOrWhiteSpace(p.CodeName))
                    {
                        p.CodeName = hq?.CodeName;
                    }
                    // The exercise-window checks run only for contracts whose code type is
                    // BusiType.BusiSopt.
                    if (PublicDataService.GetInstance().GetCodeType(p.EntrustCode, p.ExchangeType) == BusiType.BusiSopt)
                    {
                        string temp = "检测的期权委托代码----" + p.EntrustCode;
                        if (hq != null)
                        {
                            // Dates are yyyyMMdd integers, so comparing them numerically keeps
                            // calendar order. days is the trade date plus seven calendar days in
                            // the same form.
                            DateTime date = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                            int days = Int32.Parse(date.AddDays(7).ToString("yyyyMMdd"));
                            // The three branches log different warnings: the exercise start is
                            // within the next seven days; today lies inside [ExeBeginDate,
                            // ExeEndDate]; or the exercise date is within the next seven days.
                            // Only the middle case watches the underlying.
                            if (PBoxContext.TradeDate < hq.ExeBeginDate && days > hq.ExeBeginDate)
                            {
                                temp += $"1个自然周内到达行权开始日{hq.ExeBeginDate}";
                                NLogger.LogSysWarn(temp, "");

                            }
                            else if (PBoxContext.TradeDate >= hq.ExeBeginDate && PBoxContext.TradeDate <= hq.ExeEndDate)
                            {
                                temp += $"位于行权周内,每日订阅标的代码以查看行情状态,自动清仓日为{hq.ExeEndDate}";
                                // Only long positions ('1') whose quote names an underlying are
                                // added to the watch bag that HQSnapshotRecv checks.
                                if (!string.IsNullOrWhiteSpace(hq.UnderlyingCode) && p.EntrustBs == '1')
                                {
                                    recvRspEntrustCodes.Add(hq);
                                }
                                NLogger.LogSysWarn(temp, "");

                            }
                            else if (PBoxContext.TradeDate < hq.ExeDate && hq.ExeDate <= days)
                            {
                                temp += $"1个自然周内到达行权日{hq.ExeDate}";
                                NLogger.LogSysWarn(temp, "");


                            }

                        }
                    }


                }
                // Subscribes to the underlying of each watched entry from Exchange.上海 or
                // Exchange.深圳, so that the underlying's quotes reach HQSnapshotRecv.
                foreach (RspQryHQSnapshot item in recvRspEntrustCodes.ToList())
                {
                    if (!string.IsNullOrWhiteSpace(item.UnderlyingCode))
                    {
                        if (item.ExchangeType == Exchange.上海 || item.ExchangeType == Exchange.深圳)
                        {
                            ClientService.GetInstance().ReqSubHq(QuoteSubscriber, item.UnderlyingCode, "");
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 统计持仓盈亏
        /// </summary>
        public void SumHoldInfo(bool bUiThread = false)
        {

            // Sums a snapshot of the dictionary, not Holds. The quantity and money totals are
            // computed on the calling thread.
            List<OptionPositionInfo> holds = m_OptionHolds.Values.ToList();
            int totalHoldAmount = holds.Sum(x => x.HoldAmount);
            int totalEnableAmount = holds.Sum(x => x.EnableAmount);
            double totalMarketValue = holds.Sum(x => x.MarketValue);
            double totalHoldIncomeFloat = holds.Sum(x => x.HoldIncomeFloat);
            double totalHoldMargin = holds.Sum(x => x.HoldMargin);

            // Pass true only when already on the UI thread, because the property setters raise
            // binding notifications.
            if (bUiThread)
            {
                TotalHoldAmount = totalHoldAmount;
                TotalEnableAmount = totalEnableAmount;
                TotalMarketValue = totalMarketValue;
                TotalHoldIncomeFloat = totalHoldIncomeFloat;
                TotalHoldMargin = totalHoldMargin;
                TotalDelta = holds.Sum(x => x.Delta);
                TotalGamma = holds.Sum(x => x.Gamma);
                TotalTheta = holds.Sum(x => x.Theta);
                TotalRho = holds.Sum(x => x.Rho);
                TotalVega = holds.Sum(x => x.Vega);
                return;
            }

            // On the dispatcher path, the Greeks are summed inside the callback, so they reflect
            // the item values at the time it runs, not at the time of the call.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(() =>
            {
                TotalHoldAmount = totalHoldAmount;
                TotalEnableAmount = totalEnableAmount;
                TotalMarketValue = totalMarketValue;
                TotalHoldIncomeFloat = totalHoldIncomeFloat;
                TotalHoldMargin = totalHoldMargin;
                TotalDelta = holds.Sum(x => x.Delta);
                TotalGamma = holds.Sum(x => x.Gamma);
                TotalTheta = holds.Sum(x => x.Theta);
                TotalRho = holds.Sum(x => x.Rho);
                TotalVega = holds.Sum(x => x.Vega);
            }));
        }


        /// <summary>
        /// Without a cached quote the position keeps no underlying code and no remaining days.
        /// </summary>
        private void FillOptionHoldInfo(OptionPositionInfo info)
        {
            if (info == null) return;

            RspQryHQSnapshot hqsn = PublicDataService.GetInstance().GetLastHQ(info.EntrustCode, info.ExchangeType);
            if (hqsn == null)
            {
                return;
            }
            // A matching option month, compared by the server form of the exchange, the exercise
            // end date and the underlying, supplies both fields.
            OptionMonth om = PublicDataService.GetInstance().Month.FirstOrDefault(x => x.ExchangeType == hqsn.ExchangeType.ExchangeIdToServer() && x.ExeEndDate == hqsn.ExeEndDate && x.SubjectCode == hqsn.UnderlyingCode);
            if (om != null)
            {
                info.UnderlyingCode = om.SubjectCode;
                info.RemainingDays = om.RemainingDays;
                return;
            }
            else 
            {
                try
                {
                    // Otherwise, remaining days is the exercise end date minus the trade date. For
                    // example, an end date ten days after the trade date gives 10.
                    DateTime date = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                    int days = (DateTime.ParseExact(hqsn.ExeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - date).Days;
                    info.UnderlyingCode = hqsn.UnderlyingCode;
                    info.RemainingDays = days;
                }
                catch (Exception ex)
                {
                    // A parse failure is logged, and both fields stay unset for this position.
                    NLogger.LogSysError(ex, "时间解析出错，持有时间和剩余日期无法计算，请联系管理");
                }
                
            }

        }

        #endregion 核心业务处理

        #endregion 事件
    }
}
