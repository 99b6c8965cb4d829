/*
 * Keeps the client's single in-memory store of contracts and quotes. Static contract lists from
 * code-table files or trade-API queries enter through SetMarket, and pushed or queried quotes
 * enter through SetLastHQ, which merges them into the stored snapshots and hands them to
 * ClientService for dispatch. SetMarket puts the same snapshot object into lastQuotes and market,
 * and RefreshAllCodes later adds it to AllCodes and sqbat, so one merge updates every list without
 * re-adding anything. Two-leg combinations are repriced from their legs in UpdateCombQuotes, and
 * the exchange's own combination quotes in combQuoteCache compete with the prices implied by the
 * legs. The instance is created when the type is initialized; its constructor hooks the quote and
 * exchange-status feeds and loads algorithm plug-ins.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using HSUCF.WPF.Core;
using Prironor.Api.CmdApi.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services.Impl;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Core.Services.Interface;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.UserComb;
using Prironor.Log;

namespace Prironor.Business.Core.Services
{
    public partial class PublicDataService
    {
        /// <summary>
        /// Raised by UpdateUserCombContract with the new combination code, and only when an edit
        /// changes that code; subscribers receive the new code, not the old one.
        /// </summary>
        public event Action<string> UserCombNameUpdateEvent;

        /// <summary>
        /// Exchange-type lists that GetCodeType checks in this order (securities, then futures,
        /// then stock options) before it falls back to the BusiType stored on a snapshot; they are
        /// filled once in the constructor and never changed.
        /// </summary>
        private List<string> secuExchTypes;
        private List<string> futuExchTypes;
        private List<string> soptExchTypes;
        public bool _IsBackPrope = false;
        public bool IsBackPrope { get { return _IsBackPrope; } }
        public bool _IsMarketCodeBack = false;
        public bool IsMarketCodeBack { get { return _IsMarketCodeBack; } set { _IsMarketCodeBack = value; } }
        /// <summary>
        /// Static contract details keyed first by exchange type and then by contract code.
        /// SetSecuCodeInfo, SetFutuCodeInfo and SetSoptCodeInfo upsert into these maps, so a later
        /// record for the same exchange and code replaces the earlier one.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspSecuCodeInfo>> SecuCodeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspSecuCodeInfo>>();
        public ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspFutuQryCodeInfo>> FutuCodeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspFutuQryCodeInfo>>();
        public ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.SpeedRspQryInstrumentField>> SoptCodeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.SpeedRspQryInstrumentField>>();
        /// <summary>
        /// Trading status per exchange type and then per code type, filled by the two
        /// UpdateRspExchangeStatus overloads; a blank code type is stored under the empty-string
        /// key, and GetCodeTypeInfo falls back to the GlobalConstants.COMMONCODETYPE entry.
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspExchangeStatus>> CodeTypeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspExchangeStatus>>();
        /// <summary>
        /// Maps each contract code in upper case to the code as the query returned it, filled by
        /// QueryCodeInfo; the first spelling seen for an upper-case key is kept and later ones are
        /// ignored.
        /// </summary>
        public ConcurrentDictionary<string, string> QUABERIXCodeDic = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Snapshots that SetMarket received with a zero PriceStep. RefreshAllCodes derives their
        /// step from the legs on every refresh, and enumerating a BlockingCollection with foreach
        /// does not take items out, so each refresh handles every entry collected so far.
        /// </summary>
        private BlockingCollection<RspQryHQSnapshot> noMultiplierCodePool = new BlockingCollection<RspQryHQSnapshot>();
        /// <summary>
        /// Hooks raised after a user combination contract is added, deleted or edited; the update
        /// hook receives a copy of the contract made before the edit, then the edited snapshot.
        /// </summary>
        public Action<RspQryHQSnapshot> UserCombAddedEvent;
        public Action<RspQryHQSnapshot> UserCombDeletedEvent;
        public Action<RspQryHQSnapshot, RspQryHQSnapshot> UserCombUpdateEvent;
        /// <summary>
        /// Raised with the contract model by ReqSubUserCombContract and ReqUnSubUserCombContract;
        /// the subscribe hook fires even when the contract was already registered.
        /// </summary>
        public Action<UserCombContractModel> SubUserCombContractEvent;
        public Action<UserCombContractModel> UnSubUserCombContractEvent;

        public delegate void UserCombChanged(UserCombContractModel shot);

        #region Defines

        /// <summary>
        /// Runtime copy of the user combination contracts; the DAO holds the persisted copy, and
        /// AddUserCombContract, UpdateUserCombContract and DelUserCombContract change both.
        /// </summary>
        private Prironor.Business.Core.Services.Detail.UserCombContractCache
            userCombContractCache =
                new Prironor.Business.Core.Services.Detail.UserCombContractCache();

        /// <summary>
        /// Algorithm plug-ins keyed by their Name, filled by LoadAlgoOrder; algoList receives the
        /// same names in load order for binding.
        /// </summary>
        private Dictionary<string, IAlgoOrder> algoDict = new Dictionary<string, IAlgoOrder>();

        ConcurrentQueue<RspCandleByRange> cQueue =
            new ConcurrentQueue<RspCandleByRange>();

        /// <summary>
        /// 行情已订阅列表
        /// </summary>
        private readonly ConcurrentDictionary<string, SubedHQClass> subedHQ =
            new ConcurrentDictionary<string, SubedHQClass>();
        /// <summary>
        /// 最新K线列表
        /// </summary>
        private Dictionary<uint, Dictionary<string, ObservableCollection<RspCandleByRange>>> newCandles =
            new Dictionary<uint, Dictionary<string, ObservableCollection<RspCandleByRange>>>();

        /// <summary>
        /// Serializes SetMarket, so contract registration and the option month and underlying
        /// groupings it builds are changed by one thread at a time.
        /// </summary>
        private object marketLock = new object();
        /// <summary>
        /// 批量更新锁
        /// </summary>
        private object quoteUpdateLock = new object();
        private readonly ClientScaler scaler =
            new ClientScaler();

        /// <summary>
        /// 业务类型
        /// </summary>
        private string busi;

        /// <summary>
        /// 业态
        /// </summary>
        private char _systemType;

        /// <summary>
        /// 代码表加载状态
        /// </summary>
        internal CodeInfoInit CodeInfoState = new CodeInfoInit()
        {
            IsFutuCodeFinish = false,
            IsSecuCodeFinish = false,
            IsSoptCodeFinish = false,
        };

        /// <summary>
        /// Flat list of every registered snapshot across markets, rebuilt by RefreshAllCodes;
        /// unlike sqbat it also holds the listed-option market.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> AllCodes =
            new ObservableCollection<RspQryHQSnapshot>();

        /// <summary>
        /// Number of snapshots SetMarket has added to market, less those RemoveMarket took out;
        /// GetAllMarketCode compares it with AllCodes.Count to decide whether the flat lists need a
        /// rebuild.
        /// </summary>
        private int LastQuoteCount = 0;
        /// <summary>
        /// Flat list returned by GetAllMarketCode; RefreshAllCodes fills it in the same order as
        /// AllCodes but leaves out the listed-option market.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> sqbat = 
            new ObservableCollection<RspQryHQSnapshot>();

        /// <summary>
        /// 自选行情管理类
        /// </summary>
        public SelfHQMgr SelfHQMgr;

        /// <summary>
        /// 按交易品种分组的行情列表
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>> market;

        private ObservableCollection<string> algoList;

        /// <summary>
        /// Index snapshots per market identifier (Mic), in arrival order; SetIndex appends to it on
        /// every call, and every reader here locks on the dictionary itself.
        /// </summary>
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> Index;

        /// <summary>
        /// 本地最新行情,按交易品种和代码索引
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryHQSnapshot>> lastQuotes;

        /// <summary>
        /// Per-Mic map from code to index snapshot; SetIndex keeps only the first snapshot stored
        /// for a code, and GetAOneIndex reads it under a lock on this dictionary.
        /// </summary>
        public Dictionary<string, Dictionary<string, RspQryHQSnapshot>> LastIndex;
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> UpOption;
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> DownOption;
        public Dictionary<string, OptionCode> AllOption;
        /// <summary>
        /// Option expiry months built by SetMarket; each time one is added the field is replaced by
        /// a new collection sorted by ExeEndDate, so a reference taken earlier does not see later
        /// months.
        /// </summary>
        public ObservableCollection<OptionMonth> Month;
        /// <summary>
        /// Option underlyings built by SetMarket; unlike Month this collection object is kept and
        /// only appended to.
        /// </summary>
        public ObservableCollection<OptionUnderlying> Underlying;
        /// <summary>
        /// Quote snapshots for option underlyings, built by SetUnderlyingCodeHQ. SetLastHQ checks
        /// this map before any exchange map and GetLastHQ uses it as a last resort, so an
        /// underlying held here is updated in place wherever it is referenced.
        /// </summary>
        public Dictionary<string, RspQryHQSnapshot> UnderlyingCodeHQDict;
        /// <summary>
        /// Contract-style options (product type '7') grouped by underlying and then by expiry
        /// month; entries are created in SetMarket, and product type '2' options are not placed
        /// here.
        /// </summary>
        public ConcurrentDictionary<OptionUnderlying, ConcurrentDictionary<OptionMonth, ObservableCollection<RspQryHQSnapshot>>> AllOptionDic;

        /// <summary>
        /// Tick lists per code, replaced whole by SetHistickHQ; it is a plain Dictionary and no
        /// lock is taken around it.
        /// </summary>
        private Dictionary<string, List<RspQryHistickSearchDatetime>> histickQuotes;

        /// <summary>
        /// 交易所组合合约的上一笔买卖行情
        /// </summary>
        private Dictionary<string, RspQryHQSnapshot> combQuoteCache;

        /// <summary>
        /// SetExchangeDiffTimeDict appends one entry per exchange-time answer, and
        /// GetCurrentExchangeTime reads the first entry that matches.
        /// </summary>
        public ObservableCollection<ExchangeTimeInfo> ExchangeTimeInfoList;

        /// <summary>
        /// Persistence for user combination contracts and for both sort orders. The constructor
        /// sets a default DAO and InitPublicDataService can replace it; LoadUserCombContracts reads
        /// through whichever DAO is set when it runs.
        /// </summary>
        private IUserCombContractDao userCombContractDao;
        /// <summary>
        /// Sort orders for the product and contract quote tables, loaded by LoadUserCombContracts
        /// and replaced by SetProductSort and SetCodeSort.
        /// </summary>
        private Dictionary<string, int> productSort;
        private Dictionary<long, int> codeSort;
        private double lastNotifyQuotePxValue;

        /// <summary>
        /// 期货保证金,按资金账户索引
        /// </summary>
        private ConcurrentDictionary<string, List<RspFutuQryMarginInfo>> futuMargins;
    #endregion

        #region Properties

        /// <summary>
        /// 行情已订阅列表
        /// </summary>
        public ConcurrentDictionary<string, SubedHQClass> SubedHQ
        {
            get { return subedHQ; }
        }

        /// <summary>
        /// 客户端屏幕大小
        /// </summary>
        public ClientScaler Scaler
        {
            get { return scaler; }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string Busi
        {
            get { return busi; }
            set { busi = value; }
        }

        /// <summary>
        /// 业态
        /// </summary>
        public char systemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }
        /// <summary>
        /// 行情端成交K线订阅号
        /// </summary>
        public string SubID
        {
            get { return "KLineSub"; }
        }

        /// <summary>
        /// 行情列表
        /// </summary>
        public ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>> Market
        {
            get { return market; }
        }

        /// <summary>
        /// 算法列表
        /// </summary>
        public ObservableCollection<string> AlgoList
        {
            get { return algoList; }
            set { algoList = value; }
        }

        #endregion

        #region PublicDataService

        /// <summary>
        /// Built when the type is initialized; the private constructor hooks the HQServiceMgr quote
        /// events and the ClientService status event, so every quote routed through those feeds
        /// reaches this one object.
        /// </summary>
        private static readonly PublicDataService _instance = new PublicDataService();

        /// <summary>
        /// 获取本类的实例化对象
        /// </summary>
        /// <returns></returns>
        public static PublicDataService GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {
            #region 初始化公共数据

            // Empties the cached contracts, quotes and option groupings; the collection objects
            // themselves are kept, so bindings to them stay attached, and the algorithms, event
            // hooks, DAO and combQuoteCache are left as they are.
            AllCodes?.Clear();

            sqbat?.Clear();
            AllOption?.Clear();

            newCandles?.Clear();

            // Sets all code-table completion flags back to false, so the completion state starts
            // over for the next code-table load.
            ResetCodeInfoFlags();
            CodeTypeInfoDic?.Clear();
            DownOption?.Clear();
            FutuCodeInfoDic?.Clear();
            futuMargins?.Clear();
            SubedHQ?.Clear();
            histickQuotes.Clear();
            Index?.Clear();
            QUABERIXCodeDic?.Clear();
            lastQuotes?.Clear();
            LastIndex?.Clear();

            market.Clear();

            Month?.Clear();
            SecuCodeInfoDic?.Clear();
            SelfHQMgr.SelfHQPageList?.Clear();
            SoptCodeInfoDic?.Clear();
            Underlying?.Clear();
            UnderlyingCodeHQDict?.Clear();
            UpOption?.Clear();
            ExchangeTimeInfoList?.Clear();
            #endregion
        }

        /// <summary>
        /// Replaces the default DAO set in the constructor; the persisted combination contracts and
        /// sort orders are read through it the next time LoadUserCustomHQInfos runs.
        /// </summary>
        public void InitPublicDataService(IUserCombContractDao combDao)
        {
            this.userCombContractDao = combDao;
        }

        /// <summary>
        ///初始化公共数据
        /// </summary>
        private PublicDataService()
        {

            #region 初始化公共数据

            // Exchange types GetCodeType classifies without looking up a snapshot: the first list
            // as securities, the second as futures (it includes the user-combination market and
            // GlobalConstants.SHFUTEX), the third as stock options.
            secuExchTypes = new List<string>
            {
                "SZHK","SHHK",
            };

            futuExchTypes = new List<string>
            {
                "CFF","CZC","DCE","SHF","INE",GlobalConstants.USERCOMBTYPE,GlobalConstants.SHFUTEX
            };

            soptExchTypes = new List<string>
            {
                "SZO","SHO"
            };

            algoDict = new Dictionary<string, IAlgoOrder>();

            subedHQ = new ConcurrentDictionary<string, SubedHQClass>();
            marketLock = new object();
            quoteUpdateLock = new object();
            AllCodes = new ObservableCollection<RspQryHQSnapshot>();
            sqbat = new ObservableCollection<RspQryHQSnapshot>();

            // SelfHQMgr is itself a single shared instance; ClearData and LoadUserCustomHQInfos
            // reach it through this field without a null check.
            SelfHQMgr = SelfHQMgr.GetInstance();
            market = new ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>>();

            algoList = new ObservableCollection<string>();
            Index = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
            lastQuotes =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryHQSnapshot>>();
            LastIndex = new Dictionary<string, Dictionary<string, RspQryHQSnapshot>>();
            UpOption = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
            DownOption = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
            AllOption = new Dictionary<string, OptionCode>();
            Month = new ObservableCollection<OptionMonth>();
            Underlying = new ObservableCollection<OptionUnderlying>();
            UnderlyingCodeHQDict = new Dictionary<string, RspQryHQSnapshot>();
            AllOptionDic =
                new ConcurrentDictionary<OptionUnderlying,
                    ConcurrentDictionary<OptionMonth, ObservableCollection<RspQryHQSnapshot>>>();
            histickQuotes =
                new Dictionary<string, List<RspQryHistickSearchDatetime>>();
            combQuoteCache = new Dictionary<string, RspQryHQSnapshot>();
            ExchangeTimeInfoList = new ObservableCollection<ExchangeTimeInfo>();
            // Default DAO; InitPublicDataService can swap it later.
            this.userCombContractDao = new UserCombContractSqlLiteDao();
            productSort = new Dictionary<string, int>();
            codeSort = new Dictionary<long, int>();
            lastNotifyQuotePxValue = double.MinValue;
            futuMargins = new ConcurrentDictionary<string, List<RspFutuQryMarginInfo>>();
            // Registers this object with the UI framework's event aggregator; the finalizer
            // removes the registration.
            UcfContext.EventAggregator.Subscribe(this);
            this.scaler = new ClientScaler();

            newCandles = new Dictionary<uint, Dictionary<string, ObservableCollection<RspCandleByRange>>>();
            cQueue = new ConcurrentQueue<RspCandleByRange>();
            SecuCodeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspSecuCodeInfo>>();
            FutuCodeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspFutuQryCodeInfo>>();
            SoptCodeInfoDic =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, SpeedRspQryInstrumentField>>();
            CodeTypeInfoDic =
                new ConcurrentDictionary<string, ConcurrentDictionary<string, RspExchangeStatus>>();
            noMultiplierCodePool = new BlockingCollection<RspQryHQSnapshot>();
            QUABERIXCodeDic = new ConcurrentDictionary<string, string>();
            userCombContractCache = new Prironor.Business.Core.Services.Detail.UserCombContractCache();
            #endregion

            // Pushed depth quotes go through OnRtnDepthMarketData, which merges them into the
            // stored snapshots only while the operator is logged in.
            HQServiceMgr.GetInstance().OnRtnDepthMarketData += OnRtnDepthMarketData;

            // The fast feed skips the local snapshot store and goes straight to CoreCalcService,
            // again only while the operator is logged in.
            HQServiceMgr.GetInstance().OnFastDepthMarketData += rtn =>
            {
                if (UserLoginMgr.GetInstance().OprStatus == UserStatus.StatusLogined)
                {
                    CoreCalcService.GetInstance().SetOnRtnDepthMarketData(rtn, true);
                }
            };
            // Pushed exchange-status changes use the same upsert into CodeTypeInfoDic as the
            // answers to ReqExchStatus.
            ClientService.GetInstance().ExchangeStatusNotify += OnExchangeStatusNotify;

            //获取算法
            LoadAlgoOrder();
        }

        #endregion
        #region 公共设置
        /// <summary>
        /// 获取产品行情表排序方式
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetProductSort()
        {
            // Hands out a copy, so callers can edit the result without changing the stored order;
            // SetProductSort changes it.
            return new Dictionary<string, int>(productSort);
        }

        /// <summary>
        /// 获取合约行情表排序方式
        /// </summary>
        /// <returns></returns>
        public Dictionary<long, int> GetCodeSort()
        {
            return new Dictionary<long, int>(codeSort);
        }

        /// <summary>
        /// 设置产品行情表排序方式
        /// </summary>
        /// <returns></returns>
        public void SetProductSort(Dictionary<string, int> sort)
        {
            // Persists first, then keeps the caller's dictionary object itself rather than a copy,
            // so later edits the caller makes to that object are seen here too.
            userCombContractDao.SetUserCombProductSort(sort);
            productSort = sort;
        }

        /// <summary>
        /// 设置合约行情表排序方式
        /// </summary>
        /// <returns></returns>
        public void SetCodeSort(Dictionary<long, int> sort)
        {
            // Same pattern as SetProductSort: persisted through the DAO, then the caller's
            // dictionary object is kept.
            userCombContractDao.SetUserCombCodeSort(sort);
            codeSort = sort;
        }

        /// <summary>
        /// 加载自选代码信息
        /// </summary>
        public void LoadUserCustomHQInfos()
        {
            #region 行情列表-自定义行情
            LoadUserCombContracts();

            #endregion

            SelfHQMgr.LoadPageList();
        }

        /// <summary>
        /// Registers each persisted combination contract once: a contract whose code already has a
        /// snapshot under its exchange type is skipped, so calling this again does not duplicate
        /// entries. The sort orders are read from the DAO last and replace the ones held.
        /// </summary>
        private void LoadUserCombContracts()
        {
            List<UserCombContractModel> l = this.userCombContractDao.GetUserCombContractList();
            if (l != null)
            {
                foreach (UserCombContractModel m in l)
                {
                    if (GetLastHQ(m.CombCode, m.ExchangeType) == null)
                    {
                        userCombContractCache.AddUserCombContract(m, false);
                        // SetMarket adds to market and raises LastQuoteCount but does not touch
                        // AllCodes, so the next GetAllMarketCode sees the counts differ and
                        // rebuilds the flat lists.
                        SetMarket(m.ExchangeType, new UserCombContractMarketData(m));
                    }
                }
            }

            // The user-combination market is created even when no contract was loaded, because
            // UpdateCombQuotes and UpdateUserCombMarketData return at once when that key is
            // missing.
            if (!Market.ContainsKey(GlobalConstants.USERCOMBTYPE))
            {
                Market.TryAdd(GlobalConstants.USERCOMBTYPE,
                    new ObservableCollection<RspQryHQSnapshot>());
            }

            productSort = this.userCombContractDao.GetUserCombProductSort();
            codeSort = this.userCombContractDao.GetUserCombCodeSort();
        }

        ~PublicDataService()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }
        #endregion
        #region 行情订阅

        /// <summary>
        /// 获取订阅合约状态
        /// </summary>
        /// <param name="Code">合约名</param>
        /// <returns>订阅状态</returns>
        public int GetSubedHQ(string Code)
        {
            // Returns the subscription count kept by SetSubedHQ, or 0 for an empty or unknown
            // code.
            if (string.IsNullOrEmpty(Code))
                return 0;
            if (subedHQ.ContainsKey(Code))
                return subedHQ[Code].Flag;
            return 0;
        }

        /// <summary>
        /// 设置订阅合约状态
        /// </summary>
        /// <param name="Code">合约名</param>
        /// <param name="HqTypeCode">合约行情类型</param>
        /// <param name="Flag">订阅状态,0表示订阅,1表示退订</param>
        /// <returns>订阅状态集合</returns>
        public int SetSubedHQ(string Code, string HqTypeCode, int Flag)
        {
            // Keeps a subscription count per code: Flag 0 adds one and records the latest exchange
            // type, Flag 1 takes one from a known code. Two subscriptions and then one
            // unsubscription leave 1. A null argument, an unsubscription for an unknown code or
            // any other Flag value returns 0 and changes nothing.
            if (Code == null || HqTypeCode == null)
                return 0;

            switch (Flag)
            {
                case 0:
                    if (subedHQ.ContainsKey(Code))
                    {
                        subedHQ[Code].ExchangeType = HqTypeCode;
                        subedHQ[Code].Flag++;
                    }
                    else
                    {
                        SubedHQClass one = new SubedHQClass();
                        one.ExchangeType = HqTypeCode;
                        one.Flag = 1;
                        subedHQ.TryAdd(Code, one);
                    }

                    return subedHQ[Code].Flag;

                case 1: //退订成功
                    if (subedHQ.ContainsKey(Code))
                    {
                        subedHQ[Code].Flag--;
                        return subedHQ[Code].Flag;
                    }

                    break;
            }

            return 0;
        }
        #endregion
        #region 行情大类

        /// <summary>
        /// 获取品种
        /// </summary>
        /// <param name="ExchangeType">交易品种</param>
        /// <returns>品种集合</returns>
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> GetHqTypes(
            string ExchangeType)
        {
            // Groups one market's snapshots by HqTypeCode into new collections, keeping the
            // market's order within each group; returns null for a null or unknown exchange type
            // and for an empty market, never an empty dictionary.
            if (ExchangeType == null) return null;
            if (market.ContainsKey(ExchangeType))
            {
                var result = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
                foreach (RspQryHQSnapshot value in market[ExchangeType])
                {
                    if (result.ContainsKey(value.HqTypeCode))
                        result[value.HqTypeCode].Add(value);
                    else
                        result.Add(value.HqTypeCode, new ObservableCollection<RspQryHQSnapshot> { value });
                }

                if (result.Count <= 0) return null;
                return result;
            }
            return null;
        }

        /// <summary>
        /// 获取成交行情
        /// </summary>
        /// <param name="code">代码</param>
        /// <returns>成交集合</returns>
        public List<RspQryHistickSearchDatetime> GetHistickHQ(string code)
        {
            // Returns the stored list itself, not a copy, or null when nothing is stored for the
            // code.
            if (code == null) return null;
            if (histickQuotes.ContainsKey(code))
            {
                return histickQuotes[code];
            }
            return null;
        }

        /// <summary>
        /// 设置成交行情集合
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="e">成交集合</param>
        /// <returns></returns>
        public void SetHistickHQ(string code, List<RspQryHistickSearchDatetime> e)
        {
            // Replaces any list already stored for the code; a null code or list is ignored.
            if (code == null || e == null)
                return;
            if (GetHistickHQ(code) == null)
            {
                histickQuotes.Add(code, e);
            }
            else
            {
                histickQuotes.Remove(code);
                histickQuotes.Add(code, e);
            }
        }

        /// <summary>
        /// 获取最新行情 [合并合约在不能确定交易品种的情况下获取地址内存]
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="ExchangeType">交易品种</param>
        /// <returns></returns>
        public RspQryHQSnapshot GetLastHQ(string code, string ExchangeType = "")
        {
            // Lookup order: with no exchange type each market key is tried through a recursive
            // call; with one, that exchange's map is tried with the code as given, then in upper
            // case, then in lower case. After that the user-combination map is checked, and
            // UnderlyingCodeHQDict last. Returns null for an empty code or when nothing matches.
            if (string.IsNullOrEmpty(code)) return null;

            if (string.IsNullOrEmpty(ExchangeType))
            {
                // Keys come from market while each recursive call reads lastQuotes; SetMarket
                // fills both under the same key. Every recursive call also ends with the
                // UnderlyingCodeHQDict fallback, so an underlying's entry there is returned during
                // the first market tried that does not hold the code.
                foreach (string Market in GetInstance().Market.Keys)
                {
                    RspQryHQSnapshot result = GetLastHQ(code, Market);
                    if (result != null)
                        return result;
                }
            }
            else if (lastQuotes.ContainsKey(ExchangeType))
            {
                ConcurrentDictionary<string, RspQryHQSnapshot> kv = lastQuotes[ExchangeType];
                if (kv.ContainsKey(code))
                    return kv[code];
                // The case variants let a code reported in another case find the stored snapshot;
                // for example "ab01" finds an entry stored as "AB01".
                if (kv.ContainsKey(code.ToUpper()))
                    return kv[code.ToUpper()];
                if (kv.ContainsKey(code.ToLower()))
                    return kv[code.ToLower()];
            }

            //只在自定义交易品种查询
            if (lastQuotes.TryGetValue(GlobalConstants.USERCOMBTYPE, out ConcurrentDictionary<string, RspQryHQSnapshot> comb) &&
                comb != null && comb.TryGetValue(code, out RspQryHQSnapshot val) && val != null && val.ExchangeType == ExchangeType)
            {
                return val;
            }

            if (UnderlyingCodeHQDict.ContainsKey(code))
            {
                return UnderlyingCodeHQDict[code];
            }

            return null;
        }

        /// <summary>
        /// 设置本地最新行情
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isPush"></param>
        public void SetLastHQ(RspQryHQSnapshot e, bool isPush)
        {
            // Every merge runs under quoteUpdateLock, so two feeds cannot interleave field copies
            // into the same snapshot; the lock also covers the UpdateCombQuotes pass at the end.
            lock (quoteUpdateLock)
            {
                #region 更新最新行情
                if (e == null)
                {
                    // e is null here, so the log line carries only the size of lastQuotes.
                    NLogger.LogSysInfo("合约行情更新3, exchangeType: " + e?.ExchangeType + ",code: " +
                                       e?.Code + ",map count " + lastQuotes.Count,
                        "");
                    return;
                }

                bool isExchCombCode = false;
                // Quotes with a blank code are dropped before any map is touched.
                if (string.IsNullOrWhiteSpace(e.Code))
                {
                    return;
                }

                // An exchange-listed combination quote is relabelled to the user-combination
                // market so the lookup below finds it there, and its top of book is copied into
                // combQuoteCache, where CalcCombQuote compares it with the price implied by the
                // legs.
                if (IsExchCombCode(e.Code))
                {
                    isExchCombCode = true;
                    e.ExchangeType = GlobalConstants.USERCOMBTYPE;
                    if (!combQuoteCache.ContainsKey(e.Code))
                    {
                        combQuoteCache.Add(e.Code, new RspQryHQSnapshot());
                    }

                    RspQryHQSnapshot local = combQuoteCache[e.Code];
                    local.LastPx = e.LastPx;
                    local.BuyPx = e.BuyPx;
                    local.BuyAmount = e.BuyAmount;
                    local.SalePx = e.SalePx;
                    local.SaleAmount = e.SaleAmount;
                }

                // Routing order: underlyings first, merged without a greeks update; then the
                // quote's own exchange map; then, for an exchange type with no map, the option
                // exchanges one by one.
                if (UnderlyingCodeHQDict.ContainsKey(e.Code)) //处理标的物行情
                {
                    RspQryHQSnapshot hq = UnderlyingCodeHQDict[e.Code];
                    MergeQuote(hq, e, isPush, isExchCombCode);
                }
                else if (lastQuotes.ContainsKey(e.ExchangeType))
                {
                    ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[e.ExchangeType];
                    if (!mapmap.ContainsKey(e.Code))
                    {
                        // A code that SetMarket never registered under this exchange type is
                        // dropped silently; quotes only update known contracts.
                        return;
                    }

                    RspQryHQSnapshot rtnobj = mapmap[e.Code];

                    MergeQuote(rtnobj, e, isPush, isExchCombCode);

                    // Greeks are recalculated from the merged stored snapshot, not from the
                    // incoming one.
                    OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);
                }
                else
                {
                    // The first option exchange whose map holds the code wins: the quote is
                    // relabelled to that exchange, merged, and the method returns early, so
                    // UpdateCombQuotes does not run for these quotes. The order tried is SGE,
                    // CFFEX, CZCE, DCE, then the demo exchange.
                    if (lastQuotes.ContainsKey(GlobalConstants.SGEEXOPTEX))
                    {
                        ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[GlobalConstants.SGEEXOPTEX];
                        if (mapmap.ContainsKey(e.Code))
                        {
                            e.ExchangeType = GlobalConstants.SGEEXOPTEX;
                            RspQryHQSnapshot rtnobj = mapmap[e.Code];

                            MergeQuote(rtnobj, e, isPush, isExchCombCode);
                            OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);

                            return;
                        }
                    }

                    if (lastQuotes.ContainsKey(GlobalConstants.CFFEXOPTEX))
                    {
                        ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[GlobalConstants.CFFEXOPTEX];
                        if (mapmap.ContainsKey(e.Code))
                        {
                            e.ExchangeType = GlobalConstants.CFFEXOPTEX;
                            RspQryHQSnapshot rtnobj = mapmap[e.Code];

                            MergeQuote(rtnobj, e, isPush, isExchCombCode);
                            OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);
                            return;
                        }
                    }

                    if (lastQuotes.ContainsKey(GlobalConstants.CZCEOPTEX))
                    {
                        ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[GlobalConstants.CZCEOPTEX];
                        if (mapmap.ContainsKey(e.Code))
                        {
                            e.ExchangeType = GlobalConstants.CZCEOPTEX;
                            RspQryHQSnapshot rtnobj = mapmap[e.Code];

                            MergeQuote(rtnobj, e, isPush, isExchCombCode);
                            OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);
                            return;
                        }
                    }

                    if (lastQuotes.ContainsKey(GlobalConstants.DCEOPTEX))
                    {
                        ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[GlobalConstants.DCEOPTEX];
                        if (mapmap.ContainsKey(e.Code))
                        {
                            e.ExchangeType = GlobalConstants.DCEOPTEX;
                            RspQryHQSnapshot rtnobj = mapmap[e.Code];

                            MergeQuote(rtnobj, e, isPush, isExchCombCode);
                            OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);
                            return;
                        }
                    }

                    if (lastQuotes.ContainsKey(GlobalConstants.DEMOEXOPTEX))
                    {
                        ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[GlobalConstants.DEMOEXOPTEX];
                        if (mapmap.ContainsKey(e.Code))
                        {
                            e.ExchangeType = GlobalConstants.DEMOEXOPTEX;
                            RspQryHQSnapshot rtnobj = mapmap[e.Code];

                            MergeQuote(rtnobj, e, isPush, isExchCombCode);
                            OptionGreeksCalc.GetInstance().UpdateByHQ(rtnobj, isPush);
                            return;
                        }
                    }

                    // No map held the code: the quote is logged and dropped.
                    NLogger.LogSysInfo(
                        "合约行情更新, exchangeType: " + e.ExchangeType + ",code: " +
                        e.Code + ",map count " + lastQuotes.Count, "");
                    return;
                }

                // Reached only from the first two branches above; every leg-built combination that
                // contains this code is repriced.
                UpdateCombQuotes(e, isPush);
                #endregion
            }
        }
        /// <summary>
        /// 合并本地最新行情数据
        /// </summary>
        /// <param name="hq"></param>
        /// <param name="rtnobj"></param>
        /// <param name="isPush"></param>
        /// <param name="isExchCombCode"></param>
        private void MergeQuote(RspQryHQSnapshot hq, RspQryHQSnapshot rtnobj, bool isPush, bool isExchCombCode)
        {
            // Works in two directions: it first completes the incoming snapshot (rtnobj) with
            // change and rate, then copies it into the stored snapshot (hq). Securities measure
            // change against PreClosePx, rounded to 3 places; others use PrevSettlement, with
            // stock options rounded to 4. Example: LastPx 10.5 against PreClosePx 10 gives
            // PxChange 0.5 and PxChangeRate 5; a future at 3520 against 3500 gives 20 and 0.5714,
            // rounded below to 0.57.
            var busiType = GetInstance().GetCodeType(rtnobj.Code, rtnobj.ExchangeType);
            if (busiType == BusiType.BusiSecu)
            {
                rtnobj.PxChange = rtnobj.LastPx - rtnobj.PreClosePx;
                // A zero reference price sets the rate to 0 instead of letting the double division
                // give an infinite or NaN rate.
                rtnobj.PxChangeRate = rtnobj.PreClosePx == 0 ? 0 : rtnobj.PxChange / rtnobj.PreClosePx * 100;
                if (busiType == BusiType.BusiSecu)
                {
                    rtnobj.PxChange = Math.Round(rtnobj.PxChange, 3);
                }
            }
            else
            {
                rtnobj.PxChange = rtnobj.LastPx - rtnobj.PrevSettlement;
                rtnobj.PxChangeRate = rtnobj.PrevSettlement == 0 ? 0 : rtnobj.PxChange / rtnobj.PrevSettlement * 100;
                if (busiType == BusiType.BusiSopt)
                {
                    rtnobj.PxChange = Math.Round(rtnobj.PxChange, 4);
                }
            }

            rtnobj.PxChangeRate = Math.Round(rtnobj.PxChangeRate, 2);

            // The name is filled in only when the stored one is empty, so a name already held is
            // never replaced by a later quote.
            if (string.IsNullOrEmpty(hq.CodeName) && !string.IsNullOrEmpty(rtnobj.CodeName))
            {
                hq.CodeName = rtnobj.CodeName;
            }

            //非推送的行情,时间早于本地行情时不覆盖
            if (!isPush && !isExchCombCode)
            {
                // Staleness check for queried quotes: an older incoming UpdateTime leaves the
                // stored snapshot untouched, though it is still dispatched. Exception: stored time
                // above 205000000 and below 240000000 with an incoming time above 0 and below
                // 160000000 still merges. Example: stored 210000000 and incoming 93000000 merges;
                // stored 150000000 and incoming 140000000 is skipped.
                bool auc_time = hq.UpdateTime < 240000000 && hq.UpdateTime > 205000000;
                bool colse_time = rtnobj.UpdateTime > 0 && rtnobj.UpdateTime < 160000000;
                if (!(auc_time && colse_time) && rtnobj.UpdateTime < hq.UpdateTime)
                {
                    ClientService.GetInstance().DispatchQuote(hq, isPush);
                    return;
                }
            }

            // These delta fields take the incoming values as they are.
            hq.DeltaHoldAmount = rtnobj.DeltaHoldAmount;
            hq.DeltaBusinessScale = rtnobj.DeltaBusinessScale;
            hq.DeltaBusinessAmount = rtnobj.DeltaBusinessAmount;

            hq.Amplitude = rtnobj.Amplitude;
            // For exchange combination codes the stored last price and change are kept unless the
            // exchange is overseas; for those the leg-based pricing in UpdateCombQuotes sets them
            // instead.
            if (!isExchCombCode || ExchangeConvert.IsOverseasExchange(hq.ExchangeType))
            {
                hq.LastPx = rtnobj.LastPx;
                hq.PxChange = rtnobj.PxChange;
                hq.PxChangeRate = rtnobj.PxChangeRate;
            }
            hq.BuyPx = rtnobj.BuyPx;
            hq.SalePx = rtnobj.SalePx;
            // LastAmount is the volume since the previous merge, taken from the cumulative
            // BusinessAmount: stored 1200 and incoming 1250 give 50. On the first merge, while the
            // stored amount is still 0, it is left unchanged. The value is also written back to
            // the incoming snapshot.
            if (hq.BusinessAmount != 0)
            {
                hq.LastAmount = rtnobj.BusinessAmount - hq.BusinessAmount;
                rtnobj.LastAmount = hq.LastAmount;
            }
            hq.BusinessAmount = rtnobj.BusinessAmount; //成交量
            hq.BusinessBalance = rtnobj.BusinessBalance;
            hq.TurnoverRatio = rtnobj.TurnoverRatio;
            hq.PeRate = rtnobj.PeRate;
            hq.HighPx = rtnobj.HighPx;
            hq.LowPx = rtnobj.LowPx;
            hq.DataTimestamp = rtnobj.DataTimestamp;
            hq.VolRatio = rtnobj.VolRatio;
            hq.LastAndOpenPx = rtnobj.LastPx + "; " + rtnobj.OpenPx;
            hq.SaleAmount = rtnobj.SaleAmount;
            hq.BuyAmount = rtnobj.BuyAmount;
            hq.DataTimestamp = rtnobj.DataTimestamp;
            // WHouseBad is the incoming open interest minus its previous open interest, for
            // example 5300 against 5000 gives 300; it is set only when the incoming previous value
            // and the stored HoldAmount are both non-zero.
            if (rtnobj.PreOpenInterest != 0 && hq.HoldAmount != 0)
                hq.WHouseBad = (double)(rtnobj.HoldAmount - rtnobj.PreOpenInterest);
            hq.HoldAmount = rtnobj.HoldAmount;
            hq.PreClosePx = rtnobj.PreClosePx;
            hq.BusinessAmountOut = rtnobj.BusinessAmountOut;
            hq.BusinessAmountIn = rtnobj.BusinessAmountIn;
            hq.CirculationAmount = rtnobj.CirculationAmount;
            hq.EntrustDiff = rtnobj.EntrustDiff;
            hq.Bps = rtnobj.Bps;
            hq.ContractUnit = hq.ContractUnit;
            hq.CirculationValue = rtnobj.CirculationValue;
            hq.TotalShares = rtnobj.TotalShares;
            hq.Speed = rtnobj.Speed;
            hq.Settlement = rtnobj.Settlement;
            hq.PrevSettlement = rtnobj.PrevSettlement;
            // A zero open price or zero limit price in the incoming quote does not wipe out a
            // value already stored.
            if (rtnobj.OpenPx != 0)
            {
                hq.OpenPx = rtnobj.OpenPx;
            }
            hq.TimeValue = rtnobj.TimeValue;
            hq.IntrinsicValue = rtnobj.IntrinsicValue;
            hq.ActivityDegree = rtnobj.ActivityDegree;
            hq.TradeStatus = rtnobj.TradeStatus;
            if (rtnobj.UpPx != 0)
                hq.UpPx = rtnobj.UpPx;
            if (rtnobj.DownPx != 0)
                hq.DownPx = rtnobj.DownPx;

            // Average price by product type: '1' uses turnover / volume / ContractUnit and falls
            // back to PrevSettlement; '2' and '7' use the same formula with PreClosePx as
            // fallback; '6' uses turnover / volume without the unit, guarded by SharesPerHand.
            // Example: turnover 7,000,000 over 200 lots with unit 10 gives 3500. Other types keep
            // their AvgPx.
            switch (hq.ProductType)
            {
                //均价：总金额/总量
                case '1':
                    if (rtnobj.BusinessAmount != 0 && hq.ContractUnit != 0)
                    {
                        hq.AvgPx = rtnobj.BusinessBalance / rtnobj.BusinessAmount / hq.ContractUnit;
                    }
                    else
                    {
                        hq.AvgPx = rtnobj.PrevSettlement;
                    }
                    break;
                case '2':
                case '7':
                    if (rtnobj.BusinessAmount != 0 && hq.ContractUnit != 0)
                    {
                        hq.AvgPx = rtnobj.BusinessBalance / rtnobj.BusinessAmount / hq.ContractUnit;
                    }
                    else
                    {
                        hq.AvgPx = rtnobj.PreClosePx;
                    }

                    break;
                case '6':
                    if (rtnobj.BusinessAmount != 0 && hq.SharesPerHand != 0)
                    {
                        hq.AvgPx = rtnobj.BusinessBalance / rtnobj.BusinessAmount;
                    }
                    else
                    {
                        hq.AvgPx = rtnobj.PreClosePx;
                    }

                    break;
            }

            hq.Eps = rtnobj.Eps;
            // UpdateTime is copied here, and the staleness check above compares the next queried
            // quote against it.
            hq.UpdateTime = rtnobj.UpdateTime;
            #region 委托队列
            // Depth ladders: an empty stored ladder takes the incoming level objects themselves,
            // so both snapshots then share them. Otherwise the values are copied level by level up
            // to the shorter ladder, null levels are skipped, and extra incoming levels are not
            // added.
            if ((hq.BidGrd.Count == 0 || hq.BidGrd == null))
            {
                foreach (FiveRangeHQ value in rtnobj.BidGrd)
                {
                    hq.BidGrd.Add(value);
                }
            }
            else
            {
                for (int i = 0; i < hq.BidGrd.Count && i < rtnobj.BidGrd.Count; i++)
                {
                    if (hq.BidGrd[i] == null || rtnobj.BidGrd[i] == null)
                    {
                        continue;
                    }

                    hq.BidGrd[i].EntrustCount = rtnobj.BidGrd[i].EntrustCount;
                    hq.BidGrd[i].EntrustPx = rtnobj.BidGrd[i].EntrustPx;
                    hq.BidGrd[i].TotalEntrustAmount = rtnobj.BidGrd[i].TotalEntrustAmount;
                }
            }

            if (hq.OfferGrp.Count == 0 || hq.OfferGrp == null)
            {
                foreach (FiveRangeHQ value in rtnobj.OfferGrp)
                {
                    hq.OfferGrp.Add(value);
                }
            }
            else
            {
                for (int i = 0; i < hq.OfferGrp.Count && i < rtnobj.OfferGrp.Count; i++)
                {
                    if (hq.OfferGrp[i] == null || rtnobj.OfferGrp[i] == null)
                    {
                        continue;
                    }

                    hq.OfferGrp[i].EntrustCount = rtnobj.OfferGrp[i].EntrustCount;
                    hq.OfferGrp[i].EntrustPx = rtnobj.OfferGrp[i].EntrustPx;
                    hq.OfferGrp[i].TotalEntrustAmount = rtnobj.OfferGrp[i].TotalEntrustAmount;
                }
            }
            #endregion
            //需要告知界面行情刷新，便于行情界面刷新
            hq.UpdateHq = true;
            // Exchange combination codes are not dispatched here; UpdateCombQuotes dispatches them
            // after the leg-based repricing.
            if (!isExchCombCode)
            {
                ClientService.GetInstance().DispatchQuote(hq, isPush);
            }
        }
        /// <summary>
        /// 获取算法
        /// </summary>
        /// <param name="algoName"></param>
        /// <returns></returns>
        public IAlgoOrder GetAlgo(string algoName)
        {
            // Returns the shared plug-in instance, the same object for every caller.
            if (algoDict.ContainsKey(algoName))
                return algoDict[algoName];
            return null;
        }

        /// <summary>
        /// 通过分组获取算法名列表
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public IEnumerable<string> GetAlgoNamesByGroup(string group)
        {
            // "All" returns every loaded name. Any other value is matched by substring: an
            // algorithm is included when its Group occurs within the given text, so "A,B" selects
            // both group "A" and group "B". The query is evaluated lazily against algoDict when
            // the caller enumerates it.
            if (group == "All")
            {
                return algoDict.Values.Select(algo => algo.Name);
            }
            else
            {
                return algoDict.Values.Where(algo => group.Contains(algo.Group)).Select(algo => algo.Name);
            }
        }

        /// <summary>
        /// 更新包含该合约的组合合约行情
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isPush"></param>
        private void UpdateCombQuotes(RspQryHQSnapshot e, bool isPush)
        {
            // Reprices the leg-built combinations in the user-combination market from the stored
            // quotes of their legs; returns at once when that market does not exist.
            if (e == null) return;
            if (!market.ContainsKey(GlobalConstants.USERCOMBTYPE)) return;
            ObservableCollection<RspQryHQSnapshot> bat = market[GlobalConstants.USERCOMBTYPE];
            for (int i = 0; i < bat.Count; i++)
            {
                RspQryHQSnapshot item = bat[i];
                // Only codes containing '&' are treated as combinations built from legs.
                if (item.Code.Contains('&'))
                {
                    RspQryHQSnapshot first = null, second = null;
                    //包含合约
                    if (item.Code.Contains(e.Code))
                    {
                        // The selection above is a substring test on the combination code; the
                        // legs found here are then looked up one by one in the combination's
                        // original exchange type.
                        List<string[]> codes = SplitCombLegs(item.Code, item.OriginalExchangeType);
                        if (codes == null || codes.Count == 0) continue;
                        foreach (string[] split in codes)
                        {
                            RspQryHQSnapshot rtnobj = GetLastHQ(split[0], split[1]);
                            // A missing or zero-priced leg stops the scan; unless both legs were
                            // read, second or first stays null and no price is computed.
                            if (rtnobj == null)
                                break;
                            if (rtnobj.LastPx == 0)
                                break;
                            // Positions come from SplitCombLegs: "1" is the leg the spread adds
                            // and "2" the leg it subtracts; a third leg is read but not used.
                            if (split[2] == "1")
                            {
                                first = new RspQryHQSnapshot();
                                // Each leg gets a fresh snapshot, so AccumulateLeg just copies
                                // that leg's prices and builds level 0 of its ladders.
                                AccumulateLeg(ref first, rtnobj);
                            }
                            else if (split[2] == "2")
                            {
                                second = new RspQryHQSnapshot();
                                AccumulateLeg(ref second, rtnobj);
                            }
                        }
                    }

                    bool bCalc = false;
                    if (first != null && second != null)
                    {
                        bCalc = CalcCombQuote(first, second, item);
                    }

                    // The non-short-circuit | evaluates both sides. When the incoming quote is
                    // itself an exchange combination code, every leg-built combination reached
                    // here is flagged and dispatched, repriced or not.
                    if (IsExchCombCode(e.Code) | bCalc)
                    {
                        item.UpdateHq = true;
                        ClientService.GetInstance().DispatchQuote(item, isPush);
                    }
                }
            }
        }

        private bool CalcCombQuote(RspQryHQSnapshot first, RspQryHQSnapshot second, RspQryHQSnapshot item)
        {
            // Prices a two-leg spread as first minus second: last price, previous settlement and
            // change come from the differences, volume from the smaller leg. Returns true only
            // when both last prices are non-zero; bid and ask need their own sides non-zero.
            // Example: legs at 3520 and 3480 with settlements 3500 and 3470 give LastPx 40,
            // PxChange 10 and PxChangeRate 33.33.
            double prevsettl = first.PrevSettlement - second.PrevSettlement;
            item.PrevSettlement = prevsettl;
            item.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);

            bool u = false;
            if (first.LastPx != 0 && second.LastPx != 0)
            {
                {
                    u = true;
                    item.LastPx = Math.Round(first.LastPx - second.LastPx, item.Digits);
                    item.PxChange = Math.Round(item.LastPx - prevsettl, item.Digits);
                    // A previous-settlement spread within 1e-8 of zero counts as zero and gives a
                    // rate of 0.
                    if (prevsettl > -0.00000001 && prevsettl < 0.00000001)
                    {
                        item.PxChangeRate = 0;
                    }
                    else
                    {
                        item.PxChangeRate = Math.Round(((item.PxChange) * 100) / (first.PrevSettlement - second.PrevSettlement), 2);
                    }
                    RspQryHQSnapshot oldHq = null;
                    // oldHq is the exchange's own quote for this combination, kept by SetLastHQ;
                    // it stays null for a combination that only exists as legs.
                    combQuoteCache.TryGetValue(item.Code, out oldHq);
                    {
                        // Implied bid is the first leg's bid minus the second leg's ask. The
                        // higher of implied and exchange bids is kept, and at equal prices the
                        // sizes add up. Example: implied 20 with min(3, 4) = 3 lots against an
                        // exchange bid of 20 for 5 gives 20 for 8; against an exchange bid of 21
                        // for 5 it keeps 21 for 5.
                        if (first.BuyPx != 0 && second.SalePx != 0)
                        {
                            double buypx = Math.Round(first.BuyPx - second.SalePx, item.Digits);
                            {
                                if (oldHq == null || oldHq.BuyAmount == 0)
                                {
                                    item.BuyPx = buypx;
                                    item.BuyAmount = Math.Min(first.BuyAmount, second.SaleAmount);
                                }
                                else
                                {
                                    //取较优的买价
                                    if (oldHq.BuyPx > buypx)
                                    {
                                        item.BuyPx = oldHq.BuyPx;
                                        item.BuyAmount = oldHq.BuyAmount;
                                    }
                                    else if (oldHq.BuyPx == buypx)
                                    {
                                        item.BuyPx = buypx;
                                        item.BuyAmount = oldHq.BuyAmount + Math.Min(first.BuyAmount, second.SaleAmount);
                                    }
                                    else
                                    {
                                        item.BuyPx = buypx;
                                        item.BuyAmount = Math.Min(first.BuyAmount, second.SaleAmount);
                                    }
                                }
                            }
                        }

                        // Implied ask mirrors the bid: first leg's ask minus second leg's bid; the
                        // lower of implied and exchange asks wins, with sizes added at equal
                        // prices.
                        if (first.SalePx != 0 && second.BuyPx != 0)
                        {
                            double salepx = Math.Round(first.SalePx - second.BuyPx, item.Digits);
                            {
                                if (oldHq == null || oldHq.SaleAmount == 0)
                                {
                                    item.SalePx = salepx;
                                    item.SaleAmount = Math.Min(first.SaleAmount, second.BuyAmount);
                                }
                                else
                                {
                                    //取较优的卖价
                                    if (oldHq.SalePx > salepx)
                                    {
                                        item.SalePx = salepx;
                                        item.SaleAmount = Math.Min(first.SaleAmount, second.BuyAmount);
                                    }
                                    else if (oldHq.SalePx == salepx)
                                    {
                                        item.SalePx = salepx;
                                        item.SaleAmount = oldHq.SaleAmount + Math.Min(first.SaleAmount, second.BuyAmount);
                                    }
                                    else
                                    {
                                        item.SalePx = oldHq.SalePx;
                                        item.SaleAmount = oldHq.SaleAmount;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return u;
        }

        /// <summary>
        /// 更新用户组合动态数据
        /// </summary>
        /// <param name="snapshot">用户组合动态行情</param>
        public void UpdateUserCombMarketData(RspQryHQSnapshot snapshot)
        {

            // Copies a pushed user-combination snapshot into the stored one field by field, so
            // every list holding that object sees the new values; nothing happens when the
            // user-combination market is missing or the code is not found.
            if (market.ContainsKey(GlobalConstants.USERCOMBTYPE))
            {
                RspQryHQSnapshot oldHq = GetLastHQ(snapshot.Code, snapshot.ExchangeType);
                if (oldHq != null)
                {
                    oldHq.DataTimestamp = snapshot.DataTimestamp;
                    oldHq.LastPx = snapshot.LastPx;
                    oldHq.OpenPx = snapshot.OpenPx;
                    oldHq.HighPx = snapshot.HighPx;
                    oldHq.LowPx = snapshot.LowPx;
                    oldHq.AvgPx = snapshot.AvgPx;
                    oldHq.BusinessAmount = snapshot.BusinessAmount;
                    oldHq.UpPx = snapshot.UpPx;
                    oldHq.DownPx = snapshot.DownPx;
                    oldHq.PreClosePx = snapshot.PreClosePx;
                    oldHq.PrevSettlement = snapshot.PrevSettlement;
                    oldHq.PreOpenInterest = snapshot.PreOpenInterest;
                    oldHq.ClosePx = snapshot.ClosePx;
                    oldHq.Settlement = snapshot.Settlement;
                    oldHq.HoldAmount = snapshot.HoldAmount;
                    oldHq.UpdateTime = snapshot.UpdateTime;
                    oldHq.BuyPx = snapshot.BuyPx;
                    oldHq.BuyAmount = snapshot.BuyAmount;
                    oldHq.SalePx = snapshot.SalePx;
                    oldHq.SaleAmount = snapshot.SaleAmount;
                    // CopyRanges takes the stored ladder by reference and only adds to it when it
                    // is empty, in which case the pushed level objects become shared.
                    CopyRanges(ref oldHq.BidGrd, snapshot.BidGrd);
                    CopyRanges(ref oldHq.OfferGrp, snapshot.OfferGrp);
                    // The change is set only when both prices are non-zero; otherwise the previous
                    // PxChange remains.
                    if (oldHq.LastPx != 0 && oldHq.PrevSettlement != 0)
                        oldHq.PxChange = oldHq.LastPx - oldHq.PrevSettlement;
                    //涨跌幅放到组合计算那边设置
                    ClientService.GetInstance().DispatchQuote(oldHq, true);
                }
            }
        }
        /// <summary>
        /// 获取本地匹配的代码数组
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangeType"></param>
        /// <returns></returns>
        private List<string[]> SplitCombLegs(string code, string exchangeType)
        {
            // Turns a combination code into [leg code, exchange type, position] triples, every leg
            // sharing the given exchange type. The position is the 1-based index in the split
            // result, so a blank piece is skipped but still uses up its number. Returns null, not
            // an empty list, for blank input or when no leg remains.
            List<string[]> codes = null;
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchangeType))
                return codes;

            string[] cs_codes = Util.SplitCombCode(code);
            List<string[]> re_codes = new List<string[]>();
            for (int i = 0; i < cs_codes.Length; i++)
            {
                string c1 = cs_codes[i];
                if (string.IsNullOrWhiteSpace(c1) == false)
                {
                    string[] ss = new string[3];
                    re_codes.Add(ss);
                    ss[0] = c1;
                    ss[1] = exchangeType;
                    ss[2] = (i + 1).ToString();
                }
            }

            if (re_codes != null && re_codes.Count > 0)
            {
                codes = re_codes;
            }

            return codes;
        }
        /// <summary>
        /// 累加单腿行情
        /// </summary>
        /// <param name="target"></param>
        /// <param name="leg"></param>
        private void AccumulateLeg(ref RspQryHQSnapshot target, RspQryHQSnapshot leg)
        {
            // Adds the leg's prices to the target and keeps the smaller of the non-zero sizes, a
            // zero target size meaning not set yet. Example: a target with bid 0 and size 0 plus a
            // leg with bid 100 and size 7 gives 100 and 7; a further leg of size 4 would leave 4.
            // Level 0 of each ladder then mirrors the summed top of book.
            if (target == null || leg == null) return;
            target.LastPx = target.LastPx + leg.LastPx;
            target.LastAmount = target.LastAmount == 0 ? leg.LastAmount : Math.Min(target.LastAmount, leg.LastAmount);
            target.SalePx = target.SalePx + leg.SalePx;
            target.SaleAmount = target.SaleAmount == 0 ? leg.SaleAmount : Math.Min(target.SaleAmount, leg.SaleAmount);
            target.BuyPx = target.BuyPx + leg.BuyPx;
            target.BuyAmount = target.BuyAmount == 0 ? leg.BuyAmount : Math.Min(target.BuyAmount, leg.BuyAmount);
            target.BusinessAmount = target.BusinessAmount == 0 ? leg.BusinessAmount : Math.Min(target.BusinessAmount, leg.BusinessAmount);
            target.PxChange = target.PxChange + leg.PxChange;
            target.OpenPx = target.OpenPx + leg.OpenPx;
            target.ClosePx = target.ClosePx + leg.ClosePx;
            target.PreClosePx = target.PreClosePx + leg.PreClosePx;
            target.PrevSettlement = target.PrevSettlement + leg.PrevSettlement;
            target.LowPx = target.LowPx + leg.LowPx;
            target.HighPx = target.HighPx + leg.HighPx;
            target.UpPx = target.UpPx + leg.UpPx;
            target.DownPx = target.DownPx + leg.DownPx;
            target.DataTimestamp = leg.DataTimestamp;
            if (target.BidGrd.Count > 0)
            {
                target.BidGrd[0].EntrustPx = target.BuyPx;
                target.BidGrd[0].EntrustCount = (uint)target.BuyAmount;
                target.BidGrd[0].TotalEntrustAmount = (ulong)(uint)target.BuyAmount;
            }
            else
            {
                FiveRangeHQ v = new FiveRangeHQ();
                v.EntrustPx = target.BuyPx;
                v.EntrustCount = (uint)target.BuyAmount;
                v.TotalEntrustAmount = (ulong)(uint)target.BuyAmount;
                target.BidGrd.Add(v);
            }

            if (target.OfferGrp.Count > 0)
            {
                target.OfferGrp[0].EntrustPx = target.SalePx;
                target.OfferGrp[0].EntrustCount = (uint)target.SaleAmount;
                target.OfferGrp[0].TotalEntrustAmount = (ulong)(uint)target.SaleAmount;
            }
            else
            {
                FiveRangeHQ v = new FiveRangeHQ();
                v.EntrustPx = target.SalePx;
                v.EntrustCount = (uint)target.SaleAmount;
                v.TotalEntrustAmount = (ulong)(uint)target.SaleAmount;
                target.OfferGrp.Add(v);
            }
        }
        #endregion
        #region 全品种

        /// <summary>
        /// 获取市场集合
        /// </summary>
        /// <param name="ExchangeType"></param>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetMarket(string ExchangeType)
        {
            // Returns the live collection held in market, which RefreshAllCodes may later swap for
            // a new sorted one.
            if (ExchangeType == null) return null;
            if (market.ContainsKey(ExchangeType))
                return market[ExchangeType];
            return null;
        }

        /// <summary>
        /// 刷新全集代码列表
        /// </summary>
        public void RefreshAllCodes()
        {
            NLogger.LogSysDebug("刷新全集代码列表", "RefreshAllCodes");
            // Rebuilds both flat lists in three groups: regular markets ordered by
            // ExchangeConvert's sort index, then user combinations, then listed options, which go
            // into AllCodes only.
            AllCodes.Clear();
            sqbat.Clear();
            foreach (string ex in market.Keys.OrderBy(p => ExchangeConvert.GetExchangeTypeSortIndex(p)))
            {
                if (ex != GlobalConstants.USERCOMBTYPE &&
                    ex != GlobalConstants.HQTYPECODE_LISTEDOPTION)
                {
                    //按合约品种的ID升序
                    market[ex] = new ObservableCollection<RspQryHQSnapshot>(
                        market[ex].OrderBy(p => p.ProductType)
                            .ThenBy(p => p.HqTypeCode)
                            .ThenBy(p => p.UnderlyingCode)
                            .ThenBy(p => p.OptionsType)
                            .ThenBy(p => p.ExePrice)
                            .ThenBy(p => p.Code)
                    );
                    // market[ex] now holds a new collection sorted by product type, type code,
                    // underlying, option type, strike and code, so a collection obtained earlier
                    // through GetMarket or Market no longer receives later additions.
                    for (int i = 0; i < market[ex].Count; i++)
                    {
                        AllCodes.Add(market[ex][i]);
                        sqbat.Add(market[ex][i]);
                    }
                }
            }

            if (market.ContainsKey(GlobalConstants.USERCOMBTYPE))
            {
                // User combinations are ordered by the sort index of their original exchange and
                // then by code, and replace their collection in market the same way.
                market[GlobalConstants.USERCOMBTYPE] =
                    new ObservableCollection<RspQryHQSnapshot>(
                        market[GlobalConstants.USERCOMBTYPE]
                            .OrderBy(p => ExchangeConvert.GetExchangeTypeSortIndex(p.OriginalExchangeType))
                            .ThenBy(p => p.Code));
                foreach (RspQryHQSnapshot item in market[GlobalConstants.USERCOMBTYPE])
                {
                    AllCodes.Add(item);
                    sqbat.Add(item);
                }
            }

            if (market.ContainsKey(GlobalConstants.HQTYPECODE_LISTEDOPTION))
            {
                foreach (RspQryHQSnapshot item in market[GlobalConstants.HQTYPECODE_LISTEDOPTION])
                {
                    AllCodes.Add(item);
                }
            }

            // Zero-step contracts take the smaller of their legs' steps from GetCombPriceStep, and
            // Digits is recomputed from that step.
            foreach (RspQryHQSnapshot bat in noMultiplierCodePool)
            {
                bat.PriceStep = GetCombPriceStep(bat);
                bat.Digits = Util.GetNumOfDigits(bat.PriceStep);
            }
        }

        /// <summary>
        /// 获取全代码列表，所有交易品种的合约列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetAllMarketCode()
        {
            // Additions made through SetMarket without a matching AllCodes add, such as those from
            // LoadUserCombContracts, make the counts differ and trigger a full rebuild here. The
            // result is sqbat, which leaves out the listed-option market.
            if (AllCodes.Count != LastQuoteCount)
            {
                NLogger.LogSysError(
                    string.Format("全集代码列表不相等: lastquoteCount {0} ,quoteall.Count {1}", LastQuoteCount,
                        AllCodes.Count), "");
                RefreshAllCodes();
            }

            return sqbat;
        }
        #endregion
        #region 可订阅代码
        /// <summary>
        /// 获取大类缓存
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetAvailableCodes()
        {
            // Returns the live AllCodes collection, listed options included; nothing is refreshed
            // here.
            return AllCodes;
        }
        #endregion

        #region 全球指数
        /// <summary>
        /// 获取最新指数
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public RspQryHQSnapshot GetAOneIndex(string code)
        {
            // Searches every Mic and returns the last match in enumeration order; a missing or
            // empty code yields a new empty snapshot rather than null.
            RspQryHQSnapshot result = new RspQryHQSnapshot();
            if (string.IsNullOrEmpty(code))
                return result;
            lock (LastIndex)
            {
                foreach (Dictionary<string, RspQryHQSnapshot> values in LastIndex.Values)
                {
                    if (values.ContainsKey(code))
                        result = values[code];
                }
            }

            return result;
        }

        /// <summary>
        /// 获取全球指数内存
        /// </summary>
        /// <returns></returns>
        public List<RspQryHQSnapshot> GetAllIndex()
        {
            // Copies all index snapshots into a new list under the Index lock; the snapshot
            // objects themselves are shared.
            List<RspQryHQSnapshot> List = new List<RspQryHQSnapshot>();
            lock (Index)
            {
                foreach (var value in Index.Values)
                {
                    List.AddRange(value.ToList());
                }
            }

            return List;
        }

        /// <summary>
        /// 设置全球指数列表
        /// </summary>
        /// <param name="Mic"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public void SetIndex(string Mic, RspQryHQSnapshot e)
        {
            // Registers an index snapshot in three places. Index and LastIndex are locked in that
            // order, so other code taking both must keep that order. LastIndex and lastQuotes keep
            // the first snapshot per code, while Index receives the snapshot on every call.
            if (Mic == null || e == null)
                return;
            lock (Index)
            {
                lock (LastIndex)
                {
                    if (!LastIndex.ContainsKey(Mic))
                    {
                        Dictionary<string, RspQryHQSnapshot> map = new Dictionary<string, RspQryHQSnapshot> { { e.Code, e } };
                        LastIndex.Add(Mic, map);
                    }
                    else
                    {
                        Dictionary<string, RspQryHQSnapshot> map = LastIndex[Mic];
                        if (!map.ContainsKey(e.Code))
                        {
                            map.Add(e.Code, e);
                        }
                    }
                }

                if (Index.ContainsKey(Mic))
                {
                    Index[Mic].Add(e);
                }
                else
                {
                    ObservableCollection<RspQryHQSnapshot> temp = new ObservableCollection<RspQryHQSnapshot> { e };
                    Index.Add(Mic, temp);
                }
            }

            // With the Mic as a lastQuotes key, GetLastHQ(code, Mic) finds index quotes; a lookup
            // without an exchange type only walks market keys and does not reach them.
            if (!lastQuotes.ContainsKey(Mic))
            {
                ConcurrentDictionary<string, RspQryHQSnapshot> temp =
                    new ConcurrentDictionary<string, RspQryHQSnapshot>();
                temp.TryAdd(e.Code, e);
                lastQuotes.TryAdd(Mic, temp);
            }
            else
            {
                ConcurrentDictionary<string, RspQryHQSnapshot> temp = lastQuotes[Mic];
                if (!temp.ContainsKey(e.Code))
                {
                    temp.TryAdd(e.Code, e);
                }
            }
        }
        #endregion
        #region 代码基础信息
        /// <summary>
        /// 设置证券代码基础信息
        /// </summary>
        /// <returns></returns>
        public void SetSecuCodeInfo(RspSecuCodeInfo rsp)
        {
            // Upserts by exchange type and stock code; a record with no exchange type is ignored.
            if (rsp == null || string.IsNullOrEmpty(rsp.ExchangeType))
                return;
            if (SecuCodeInfoDic.ContainsKey(rsp.ExchangeType))
            {
                SecuCodeInfoDic[rsp.ExchangeType][rsp.StockCode] = rsp;
            }
            else
            {
                ConcurrentDictionary<string, RspSecuCodeInfo> dic =
                    new ConcurrentDictionary<string, RspSecuCodeInfo> { [rsp.StockCode] = rsp };
                SecuCodeInfoDic.TryAdd(rsp.ExchangeType, dic);
            }
        }

        /// <summary>
        /// 设置期货代码基础信息
        /// </summary>
        /// <returns></returns>
        public void SetFutuCodeInfo(RspFutuQryCodeInfo rsp)
        {
            // Same upsert as SetSecuCodeInfo, keyed by exchange type and FutuCode.
            if (rsp == null || string.IsNullOrEmpty(rsp.ExchangeType))
                return;
            if (FutuCodeInfoDic.ContainsKey(rsp.ExchangeType))
            {
                FutuCodeInfoDic[rsp.ExchangeType][rsp.FutuCode] = rsp;
            }
            else
            {
                ConcurrentDictionary<string, RspFutuQryCodeInfo> dic =
                    new ConcurrentDictionary<string, RspFutuQryCodeInfo> { [rsp.FutuCode] = rsp };
                FutuCodeInfoDic.TryAdd(rsp.ExchangeType, dic);
            }
        }

        /// <summary>
        /// 设置期权代码基础信息
        /// </summary>
        /// <returns></returns>
        public void SetSoptCodeInfo(SpeedRspQryInstrumentField rsp)
        {
            // Same upsert, keyed by ExchangeID and InstrumentID.
            if (rsp == null || string.IsNullOrEmpty(rsp.ExchangeID))
                return;
            if (SoptCodeInfoDic.ContainsKey(rsp.ExchangeID))
            {
                SoptCodeInfoDic[rsp.ExchangeID][rsp.InstrumentID] = rsp;
            }
            else
            {
                ConcurrentDictionary<string, SpeedRspQryInstrumentField> dic =
                    new ConcurrentDictionary<string, SpeedRspQryInstrumentField>
                    { [rsp.InstrumentID] = rsp };
                SoptCodeInfoDic.TryAdd(rsp.ExchangeID, dic);
            }
        }

        /// <summary>
        /// 用户组合订阅
        /// </summary>
        /// <param name="SubCode"></param>
        public void ReqSubUserCombContract(RspQryHQSnapshot SubCode)
        {
            // Only user combination snapshots are handled, anything else is ignored. The contract
            // is registered when its code is not yet known, and the subscribe hook then fires in
            // either case.
            UserCombContractMarketData obj = SubCode as UserCombContractMarketData;
            if (obj != null)
            {
                UserCombContractModel m = obj.GetUserCombContract();
                if (GetLastHQ(SubCode.Code, SubCode.ExchangeType) == null)
                {
                    userCombContractCache.AddUserCombContract(m, false);
                    SetMarket(SubCode.ExchangeType, SubCode);
                }
                if (this.SubUserCombContractEvent != null)
                {
                    this.SubUserCombContractEvent(m);
                }
            }
        }

        /// <summary>
        /// 用户组合退订
        /// </summary>
        /// <param name="USubCode"></param>
        public void ReqUnSubUserCombContract(RspQryHQSnapshot USubCode)
        {
            // No local state changes here; only the unsubscribe hook is raised with the contract
            // model.
            UserCombContractMarketData obj = USubCode as UserCombContractMarketData;
            if (obj != null)
            {
                UserCombContractModel m = obj.GetUserCombContract();
                if (this.UnSubUserCombContractEvent != null)
                {
                    this.UnSubUserCombContractEvent(m);
                }
            }
        }
        #endregion
        #region 用户组合合约管理

        /// <summary>
        /// 新增用户组合合约
        /// </summary>
        /// <param name="userComb"></param>
        /// <param name="bCheckFormulaValidity"></param>
        /// <returns></returns>
        public bool AddUserCombContract(UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            // Steps run in order: reject a code already known in any market, persist through the
            // DAO, add to the cache (which can check the formula when bCheckFormulaValidity is
            // set), then register the snapshot and raise the added hook.
            if (GetInstance().GetLastHQ(userComb.CombCode, "") != null)
            {
                return false;
            }
            if (!this.userCombContractDao.AddUserCombContract(userComb))
            {
                return false;
            }
            if (this.userCombContractCache.AddUserCombContract(userComb, bCheckFormulaValidity) == null)
            {
                return false;
            }
            UserCombContractMarketData item = new UserCombContractMarketData(userComb);
            this.SetMarket(userComb.ExchangeType, item);
            // Adding to AllCodes next to SetMarket keeps LastQuoteCount and AllCodes.Count equal,
            // so GetAllMarketCode does not rebuild the flat lists for this addition.
            this.AllCodes.Add(item);

            if (this.UserCombAddedEvent != null)
            {
                this.UserCombAddedEvent(item);
            }

            return true;
        }

        /// <summary>
        /// 修改用户组合合约
        /// </summary>
        /// <param name="oldCombName"></param>
        /// <param name="updateUserComb"></param>
        /// <returns></returns>
        public bool UpdateUserCombContract(string oldCombName, UserCombContractModel updateUserComb)
        {
            // The current snapshot is found by the old code in any market, and its model is copied
            // into _hq before anything changes, so the update hook can pass the before and after
            // states. The cached model is then fetched by LocalID, the DAO is updated, and the
            // cache entry is replaced.
            UserCombContractMarketData hq = GetInstance().GetLastHQ(oldCombName, "") as UserCombContractMarketData;
            if (hq == null)
            {
                return false;
            }
            UserCombContractMarketData _hq = new UserCombContractMarketData(hq.GetUserCombContract());
            UserCombContractModel m = this.userCombContractCache.GetUserCombContract(updateUserComb.LocalID);
            this.userCombContractDao.UpdateUserCombContract(updateUserComb);
            this.userCombContractCache.DeleteUserCombContract(m.CombCode);
            this.userCombContractCache.AddCombMarketData(hq, updateUserComb, true);
            // A code change moves the snapshot: RemoveMarket takes it out under the old code and
            // returns that same object, and SetMarket re-adds it under whatever Code it carries
            // after AddCombMarketData; the AllCodes add keeps the counts in step.
            if (m.CombCode != updateUserComb.CombCode)
            {
                this.UserCombNameUpdateEvent?.Invoke(updateUserComb.CombCode);
                hq = RemoveMarket(m.CombCode, m.ExchangeType) as UserCombContractMarketData;
                if (hq != null)
                {
                    this.SetMarket(hq.ExchangeType, hq);
                    this.AllCodes.Add(hq);
                }
                else
                {
                    NLogger.LogSysError("从新加载对应的行情失败,合约本地id" + m.CombCode, "");
                }
            }
            else
            {
                // With the code unchanged only Digits is recomputed, following the possibly edited
                // PriceStep.
                hq.Digits = Util.GetNumOfDigits(hq.PriceStep);
            }
            if (this.UserCombUpdateEvent != null)
            {
                this.UserCombUpdateEvent(_hq, hq);
            }

            return true;
        }

        /// <summary>
        /// 删除用户组合合约
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DelUserCombContract(string name)
        {
            // Looks the contract up by name in the cache, deletes it from the DAO, removes its
            // snapshot from the lists and then from the cache; the deleted hook receives the
            // removed snapshot. Returns false only when the name is unknown.
            UserCombContractModel m = this.userCombContractCache.GetUserCombContract(name);
            if (m == null)
            {
                return false;
            }
            this.userCombContractDao.DeleteUserCombContract(m);
            RspQryHQSnapshot sp = this.RemoveMarket(m.CombCode, m.ExchangeType);
            this.userCombContractCache.DeleteUserCombContract(name);

            if (this.UserCombDeletedEvent != null)
            {
                this.UserCombDeletedEvent(sp);
            }

            return true;
        }

        /// <summary>
        /// 获取用户组合合约
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public UserCombContractModel GetUserCombContract(string name)
        {
            return this.userCombContractCache.GetUserCombContract(name);
        }

        public List<RspSecuCodeInfo> GetSecuCodeInfoByExId(string exid)
        {
            // Returns a new list with the exchange's records, or an empty list for an empty or
            // unknown id.
            List<RspSecuCodeInfo> l = new List<RspSecuCodeInfo>();
            if (string.IsNullOrEmpty(exid))
            {
                return l;
            }
            if (this.SecuCodeInfoDic.ContainsKey(exid))
            {
                l = this.SecuCodeInfoDic[exid].Values.ToList<RspSecuCodeInfo>();
            }
            return l;
        }

        public RspQryHQSnapshot GetUserCombHQ(long localID)
        {
            UserCombContractModel m = this.userCombContractCache.GetUserCombContract(localID);
            if (m == null)
            {
                return null;
            }
            return this.GetLastHQ(m.CombCode, m.ExchangeType);
        }

        public List<SpeedRspQryInstrumentField> GetSoptCodeInfoByExId(string exid)
        {
            // Same as GetSecuCodeInfoByExId for stock-option instruments.
            List<SpeedRspQryInstrumentField> ls = new List<SpeedRspQryInstrumentField>();
            if (string.IsNullOrEmpty(exid))
            {
                return ls;
            }
            if (this.SoptCodeInfoDic.ContainsKey(exid))
            {
                ls = this.SoptCodeInfoDic[exid].Values.ToList<SpeedRspQryInstrumentField>();
            }
            return ls;
        }

        public SpeedRspQryInstrumentField GetSoptCodeInfoByExIdAndCode(string exid, string code)
        {
            // Exact lookup by exchange id and instrument code; null when either is empty or no
            // record is held.
            if (string.IsNullOrEmpty(exid) || string.IsNullOrEmpty(code))
            {
                return null;
            }
            if (this.SoptCodeInfoDic.ContainsKey(exid) && this.SoptCodeInfoDic[exid].ContainsKey(code))
            {
                return this.SoptCodeInfoDic[exid][code];
            }
            return null;
        }

        public double GetStepPrice(string code, string exchangetype)
        {
            // Unknown contracts get a step of 1.0, as do non-combination contracts whose step is
            // below 1e-8. A combination without a step of its own takes the first leg's step, the
            // leg being the text after the last space up to the '&'. Example: "SP X1&X2" has its
            // last space at index 2 and '&' at 5, giving "X1", which is looked up in the same
            // exchange type.
            RspQryHQSnapshot hq = this.GetLastHQ(code, exchangetype);
            if (hq == null)
            {
                return 1.0;
            }
            double step = hq.PriceStep;
            if (step < 1E-08)
            {
                if (hq.Code.Contains('&'))
                {
                    string firstcode = hq.Code.Trim(new char[]{' '});
                    int last = firstcode.LastIndexOf(' ') + 1;
                    int index = firstcode.IndexOf('&');
                    if (index > last)
                    {
                        firstcode = hq.Code.Substring(last, index - last);
                    }
                    step = this.GetStepPrice(firstcode, hq.ExchangeType);
                }
                else
                {
                    step = 1.0;
                }
            }
            return step;
        }

        /// <summary>
        /// 组合合约的最小价格跳动点取各腿中较小的
        /// </summary>
        /// <param name="hq"></param>
        /// <returns></returns>
        private double GetCombPriceStep(RspQryHQSnapshot hq)
        {
            // Uses the contract's own step when it is at least 1e-8; otherwise, for a code
            // CodeParseHelper recognises as a combination, the smaller of the two legs' steps,
            // e.g. legs of 0.2 and 0.5 give 0.2. A non-combination code keeps its tiny step.
            double result = hq.PriceStep;
            if (result < 1E-08)
            {
                CombCodeComposition z = CodeParseHelper.Parse(hq.Code);
                if (z.IsCombCode)
                {
                    result = Math.Min(GetStepPrice(z.First, hq.ExchangeType),
                        GetStepPrice(z.Second, hq.ExchangeType));
                }
            }
            return result;
        }

        public void SetMarket(string exchangeType, RspQryHQSnapshot e, int index = -1)
        {
            // Registers a static contract snapshot in lastQuotes and market under the given
            // exchange type, building the option underlying and month groupings on the way; all of
            // it runs under marketLock. The first snapshot stored for a code stays; a later one
            // with the same code is not stored again. index inserts at that position when it lies
            // inside the list, otherwise the snapshot is appended.
            lock (marketLock)
            {
                if (e == null)
                {
                    return;
                }

                // Contracts with an exercise date whose later of exercise and end-delivery dates
                // falls before the trade date are dropped before anything is recorded.
                if (e.ExeDate > 0 && Math.Max(e.ExeDate, e.EndDeliverDate) < PBoxContext.TradeDate)
                {
                    return;
                }

                // Options (product types '2' and '7') with no option type that HQExtend recognises
                // are dropped.
                if (e.ProductType == '2' || e.ProductType == '7')
                {
                    if (HQExtend.GetOptionType(e) == OptionType.None)
                        return;
                }

                if (string.IsNullOrEmpty(exchangeType) || e == null || string.IsNullOrWhiteSpace(e.Code) ||
                    string.IsNullOrWhiteSpace(e.ExchangeType)) return;

                // Contract-style options ('7') are grouped by underlying code and server-side
                // exchange type; a new underlying also gets an empty month map in AllOptionDic.
                if (e.ProductType == '7')
                {
                    #region 判断是否新增
                    e.UnderlyingCodeName =
                        ExchangeConvert.GetHqTypeName(e.ExchangeType, e.HqTypeCode);
                    IEnumerable<OptionUnderlying> ulls = Underlying.Where(u =>
                        u.SubjectCode == e.UnderlyingCode &&
                        u.ExchangeType ==
                        Util.ExchangeIdToServer(e.ExchangeType));
                    OptionUnderlying y;
                    if (ulls.Count() == 0)
                    {
                        y = new OptionUnderlying();
                        y.TargetCode = e.UnderlyingCodeName;
                        y.SubjectCode = e.UnderlyingCode;
                        y.ExchangeType = Util.ExchangeIdToServer(e.ExchangeType);
                        if (GlobalConstants.SZSEEXOPTEX.Equals(e.ExchangeType))
                        {
                            y.ExchangeName = "O";
                        }
                        else if (GlobalConstants.SSEEXOPTEX.Equals(e.ExchangeType))
                        {
                            y.ExchangeName = "S";
                        }

                        Underlying.Add(y);

                        AllOptionDic.TryAdd(
                            y,
                            new ConcurrentDictionary<OptionMonth,
                                ObservableCollection<RspQryHQSnapshot>>()
                        );
                    }
                    else
                    {
                        y = ulls.FirstOrDefault();
                    }

                    // A month is identified by CurrMonth, underlying and exchange. A new month is
                    // made only for an option that has not expired, and that option seeds the
                    // month's list in AllOptionDic; for an existing month the option is appended
                    // to its list.
                    IEnumerable<OptionMonth> oms = Month.Where(
                        m =>
                            m.month == e.CurrMonth && m.SubjectCode == e.UnderlyingCode &&
                            m.ExchangeType ==
                            Util.ExchangeIdToServer(e.ExchangeType));
                    OptionMonth r;
                    if (oms.Count() == 0)
                    {
                        if (e.ExeDate >= PBoxContext.TradeDate ||
                            e.ExeEndDate >= PBoxContext.TradeDate)
                        {
                            int exedate = Math.Max(e.ExeDate, e.ExeEndDate);
                            // Above the 21180824 threshold the month gets no remaining-days count
                            // and its label is CurrMonth alone; otherwise GetYTE supplies the
                            // remaining days shown in the label.
                            if (exedate > 21180824)
                            {
                                r = new OptionMonth()
                                {
                                    month = e.CurrMonth,
                                    DisMonth = e.CurrMonth,
                                    TargetCode = e.UnderlyingCodeName,
                                    SubjectCode = e.UnderlyingCode,
                                    InstrumentID = e.UnderlyingCode,
                                    ExeEndDate = e.ExeEndDate
                                };
                                // The month's exchange type is converted for the two stock-option
                                // exchanges and copied for any other, with the same mapping in
                                // both branches.
                                if (GlobalConstants.SZSEEXOPTEX.Equals(e.ExchangeType))
                                {
                                    r.ExchangeType = GlobalConstants.SZSEOPTEX;
                                }
                                else if (GlobalConstants.SSEEXOPTEX.Equals(e.ExchangeType))
                                {
                                    r.ExchangeType = GlobalConstants.SHSEOPTEX;
                                }
                                else
                                {
                                    r.ExchangeType = e.ExchangeType;
                                }

                                Month.Add(r);
                            }
                            else
                            {
                                int yte = ConfigManager.GetInstance().OptionIndexConfig.GetYTE(
                                    PBoxContext.TradeDate,
                                    exedate);
                                r = new OptionMonth()
                                {
                                    month = e.CurrMonth,
                                    RemainingDays = yte,
                                    DisMonth = string.Format(
                                        ResourceUtility.LoadString("IDS_MONTH_DAYS"),
                                        e.CurrMonth, yte),
                                    TargetCode = e.UnderlyingCodeName,
                                    SubjectCode = e.UnderlyingCode,
                                    InstrumentID = e.UnderlyingCode,
                                    ExeEndDate = e.ExeEndDate
                                };
                                if (GlobalConstants.SZSEEXOPTEX.Equals(e.ExchangeType))
                                {
                                    r.ExchangeType = GlobalConstants.SZSEOPTEX;
                                }
                                else if (GlobalConstants.SSEEXOPTEX.Equals(e.ExchangeType))
                                {
                                    r.ExchangeType = GlobalConstants.SHSEOPTEX;
                                }
                                else
                                {
                                    r.ExchangeType = e.ExchangeType;
                                }

                                Month.Add(r);
                            }

                            if (AllOptionDic.ContainsKey(y))
                            {
                                AllOptionDic[y].TryAdd(
                                    r, new ObservableCollection<RspQryHQSnapshot> { e });
                            }

                            // Month is replaced by a newly sorted collection whenever a month is
                            // added, so code bound to the previous object must read Month again.
                            Month = new ObservableCollection<OptionMonth>(
                                Month.OrderBy(item => item.ExeEndDate));
                        }
                    }
                    else
                    {
                        r = oms.FirstOrDefault();
                        if (AllOptionDic.ContainsKey(y) && AllOptionDic[y].ContainsKey(r))
                        {
                            AllOptionDic[y][r].Add(e);
                        }
                    }
                    #endregion
                }
                else if (e.ProductType == '2')
                {
                    #region 判断是否新增
                    // Product type '2' options are grouped by HqTypeCode, and their months by
                    // exchange, ExeEndDate and HqTypeCode; they get no AllOptionDic entries.
                    IEnumerable<OptionUnderlying> ulls = Underlying.Where(u => u.SubjectCode == e.HqTypeCode);
                    OptionUnderlying y;
                    if (ulls.Count() == 0)
                    {
                        y = new OptionUnderlying();
                        y.TargetCode = ExchangeConvert.GetUnderlyingTypeName(e.ExchangeType, e.HqTypeCode);
                        y.SubjectCode = e.HqTypeCode;
                        y.ExchangeType = e.ExchangeType;
                        y.ExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(y.ExchangeType);
                        Underlying.Add(y);
                    }
                    else
                    {
                        y = ulls.FirstOrDefault();
                    }

                    IEnumerable<OptionMonth> oms = Month.Where(
                            m =>
                                m.ExchangeType == e.ExchangeType && m.ExeEndDate == e.ExeEndDate &&
                                m.SubjectCode == e.HqTypeCode);
                    if (oms.Count() == 0)
                    {
                        if (e.ExeDate >= PBoxContext.TradeDate ||
                            e.ExeEndDate >= PBoxContext.TradeDate)
                        {
                            OptionMonth r;
                            int exedate = Math.Max(e.ExeDate, e.ExeEndDate);
                            // A failure while building the month, for example in GetYTE, is logged
                            // and the month is left out; the contract itself is still registered
                            // below.
                            try
                            {
                                int yte = ConfigManager.GetInstance().OptionIndexConfig.GetYTE(
                                    PBoxContext.TradeDate,
                                    exedate);
                                r = new OptionMonth()
                                {
                                    RemainingDays = yte,
                                    InstrumentID = e.UnderlyingCode,
                                    month = e.CurrMonth,
                                    DisMonth = string.Format(
                                        ResourceUtility.LoadString("IDS_MONTH_DAYS"),
                                        e.CurrMonth, yte),
                                    TargetCode = ExchangeConvert.GetHqTypeName(e.ExchangeType,
                                        e.HqTypeCode),
                                    SubjectCode = e.HqTypeCode,
                                    ExeEndDate = e.ExeEndDate,
                                    ExchangeType = e.ExchangeType
                                };
                                Month.Add(r);
                                Month = new ObservableCollection<OptionMonth>(
                                    Month.OrderBy(item => item.ExeEndDate));
                            }
                            catch (Exception err)
                            {
                                NLogger.LogSysInfo("添加本地期权代码月份集合失败" + err.Message, "");
                            }
                        }
                    }

                    #endregion
                }

                e.Digits = Util.GetNumOfDigits(e.PriceStep);
                #region 加入合约的行情列表
                // A zero PriceStep puts the snapshot in noMultiplierCodePool, where
                // RefreshAllCodes later derives a step from its legs.
                if (e.PriceStep == 0)
                {
                    noMultiplierCodePool.TryAdd(e);
                }

                // lastQuotes is keyed by the exchangeType argument, which can differ from
                // e.ExchangeType, as when combination contracts are filed under SZSEOPTEX.
                if (!lastQuotes.ContainsKey(exchangeType))
                {
                    ConcurrentDictionary<string, RspQryHQSnapshot> mapmap =
                        new ConcurrentDictionary<string, RspQryHQSnapshot>();
                    if (!mapmap.TryAdd(e.Code, e))
                    {
                        NLogger.LogSysDebug($"[{e.Code}]:[{e.ExchangeType}]添加本地Map行情集合失败",
                            "");
                    }

                    if (!lastQuotes.TryAdd(exchangeType, mapmap))
                    {
                        NLogger.LogSysDebug($"本地添加Map行情集合失败,交易所{exchangeType}", "");
                    }
                }
                else
                {
                    ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[exchangeType];
                    if (!mapmap.ContainsKey(e.Code))
                    {
                        if (!mapmap.TryAdd(e.Code, e))
                        {
                            NLogger.LogSysDebug($"[{e.Code}]:[{e.ExchangeType}]添加本地Map行情集合失败",
                                "");
                        }
                    }
                }

                if (market.ContainsKey(exchangeType))
                {
                    // market dedupes on code together with the snapshot's own ExchangeType, and
                    // LastQuoteCount rises only when the snapshot is actually added.
                    if (market[exchangeType].Where(q => q.Code == e.Code && q.ExchangeType == e.ExchangeType)
                            .Count() == 0)
                    {
                        if (index > -1 && index < market[exchangeType].Count)
                        {
                            market[exchangeType].Insert(index, e);
                        }
                        else
                        {
                            market[exchangeType].Add(e);
                        }

                        LastQuoteCount++;
                    }
                }
                else
                {
                    ObservableCollection<RspQryHQSnapshot> bat = new ObservableCollection<RspQryHQSnapshot>();
                    bat.Add(e);
                    if (!market.TryAdd(exchangeType, bat))
                    {
                        NLogger.LogSysError($"添加全品种集合失败[{exchangeType}]", "SetMarket");
                    }
                    else
                    {
                        LastQuoteCount++;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 单标的物也加入必要的信息
        /// </summary>
        public void SetUnderlyingCodeHQ()
        {
            // Builds one placeholder snapshot per distinct exchange, underlying code and name
            // found in Month, with five empty depth levels per side so that merges copy into them
            // field by field. Underlyings of the two stock-option exchanges get product type '6',
            // all others '1'.
            foreach (RspQryHQSnapshot e in Month.GroupBy(
                        p => new { p.ExchangeType, p.SubjectCode, p.TargetCode })
                    .Select(p => new RspQryHQSnapshot
                    {
                        CodeName = p.Key.TargetCode,
                        ExchangeType = p.Key.ExchangeType,
                        ProductType =
                            GlobalConstants.SSEEXOPTEX.Equals(p.Key.ExchangeType) ||
                            GlobalConstants.SZSEEXOPTEX.Equals(p.Key.ExchangeType)
                                ? '6'
                                : '1',
                        Code = p.Key.SubjectCode,
                        BidGrd =
                        {
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ()
                        },
                        OfferGrp =
                        {
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ(),
                            new FiveRangeHQ()
                        }
                    }).ToList())
            {
                // Digits 3 and step 0.001 are set on the placeholder only; a stored snapshot found
                // below keeps its own values.
                e.Digits = 3;
                e.PriceStep = 0.001;
                // Existing entries are left alone, so calling this again does not replace a
                // snapshot that is already receiving quotes.
                if (!UnderlyingCodeHQDict.ContainsKey(e.Code))
                {
                    // The underlying is listed under its own exchange (a stock option's under SH or
                    // SZ), not the option's.
                    RspQryHQSnapshot hq = GetLastHQ(e.Code);
                    if (hq != null)
                    {
                        UnderlyingCodeHQDict[e.Code] = hq;
                    }
                    else
                    {
                        UnderlyingCodeHQDict[e.Code] = e;
                    }
                }
            }
        }

        public RspQryHQSnapshot RemoveMarket(string code, string exchangeType)
        {
            // Both lastQuotes[exchangeType] and mapmap[code] are indexers, so an unknown exchange
            // type or code throws KeyNotFoundException; the caller must pass a registered pair. A
            // found snapshot is removed from lastQuotes, AllCodes and market, and LastQuoteCount
            // drops by one.
            RspQryHQSnapshot e = null;
            NLogger.LogSysDebug(code + " remove old code: " + exchangeType, "RemoveMarket");
            ConcurrentDictionary<string, RspQryHQSnapshot> mapmap = lastQuotes[exchangeType];
            if (mapmap != null)
            {
                e = mapmap[code];
                if (e != null)
                {
                    RspQryHQSnapshot tmp = null;
                    mapmap.TryRemove(code, out tmp);
                    AllCodes.Remove(e);
                    market[exchangeType].Remove(e);
                    LastQuoteCount--;
                }
            }

            return e;
        }

        public void InitH5Adapter(RspQryHQSnapshot rsp)
        {
            // Rewrites the snapshot's exchange type in place through Util.SelfTypeToH5; a null
            // snapshot or an empty type is left as it is.
            if (rsp == null || string.IsNullOrEmpty(rsp.ExchangeType))
            {
                return;
            }
            rsp.ExchangeType = Util.SelfTypeToH5(rsp.ExchangeType);
        }

        public BusiType GetCodeType(string code, string exchangetype)
        {
            // Classifies from the exchange type alone when it is in one of the three lists or is
            // HKEXGBAUTEX; for example "CFF" gives BusiFutu and "SZO" gives BusiSopt. Any other
            // type uses the BusiType stored on the snapshot, and BusiUnknow when the type is empty
            // or no snapshot exists.
            if (string.IsNullOrEmpty(exchangetype))
            {
                return BusiType.BusiUnknow;
            }
            if (secuExchTypes.IndexOf(exchangetype) != -1)
            {
                return BusiType.BusiSecu;
            }
            if (futuExchTypes.IndexOf(exchangetype) != -1)
            {
                return BusiType.BusiFutu;
            }
            if (soptExchTypes.IndexOf(exchangetype) != -1)
            {
                return BusiType.BusiSopt;
            }
            if (exchangetype == GlobalConstants.HKEXGBAUTEX)
            {
                return BusiType.HKCOMMDITY;
            }
            RspQryHQSnapshot hq = this.GetLastHQ(code, exchangetype);
            if (hq == null)
            {
                return BusiType.BusiUnknow;
            }
            return hq.BusiType;
        }

        public ObservableCollection<RspQryHQSnapshot> GetOneMUpOption(OptionMonth om)
        {
            // Collects the calls of one expiry month, ordered by strike. '7' contracts match on
            // underlying and month with OptionsType 'C'; those with ContractUnit 10000 come first
            // and the rest follow in a second pass. '2' contracts match with OptionsType '1' on
            // the expiry date, and on HqTypeCode for the underlying-stock exchange type or on
            // UnderlyingCode otherwise.
            ObservableCollection<RspQryHQSnapshot> bat = new ObservableCollection<RspQryHQSnapshot>();
            if (om == null)
            {
                return bat;
            }
            // The lock is on the market dictionary object, which SetMarket does not take (it uses
            // marketLock); it only excludes other code that locks on market.
            lock (market)
            {
                string exType = om.ExchangeType;
                // Months of the two stock-option exchanges carry the server-side type, which is
                // mapped back to the local key used by market; market[exType] throws when that
                // market was never registered.
                if (om.ExchangeType == GlobalConstants.SHSEOPTEX || om.ExchangeType == GlobalConstants.SZSEOPTEX)
                {
                    exType = Util.ExchangeIdToLocal(om.ExchangeType);
                }
                IOrderedEnumerable<RspQryHQSnapshot> oneQuoteItems = market[exType].OrderBy(p => p.ExePrice);
                foreach (RspQryHQSnapshot r in oneQuoteItems.ToList<RspQryHQSnapshot>())
                {
                    // Snapshots without a name are skipped with a warning.
                    if (string.IsNullOrWhiteSpace(r.CodeName))
                    {
                        NLogger.LogSysWarn($"value=[{r.ExchangeType}] model未初始化[{r.Code}]",
                            "GetOneMUpOption_Func");
                        continue;
                    }

                    if (r.ProductType == '7')
                    {
                        if (r.OptionsType == 'C' && r.UnderlyingCode == om.SubjectCode &&
                            r.CurrMonth == om.month && r.ContractUnit == 10000)
                        {
                            bat.Add(r);
                        }
                    }
                    else if (r.ProductType == '2')
                    {
                        if (r.ExchangeType == GlobalConstants.HQTYPECODE_UNDERLYINGSTOCK)
                        {
                            if (r.OptionsType == '1' && r.HqTypeCode == om.SubjectCode &&
                                r.ExeEndDate == om.ExeEndDate)
                            {
                                bat.Add(r);
                            }
                        }
                        else
                        {
                            if (r.OptionsType == '1' && r.UnderlyingCode == om.InstrumentID &&
                                r.ExeEndDate == om.ExeEndDate)
                            {
                                bat.Add(r);
                            }
                        }
                    }
                }

                // Second pass: calls of the same month whose ContractUnit is not 10000, appended
                // after the first group in strike order.
                foreach (RspQryHQSnapshot r in oneQuoteItems.ToList<RspQryHQSnapshot>())
                {
                    if (r.ProductType == '7' && r.OptionsType == 'C' && r.UnderlyingCode == om.SubjectCode &&
                        r.CurrMonth == om.month && r.ContractUnit != 10000)
                    {
                        bat.Add(r);
                    }
                }
            }

            return bat;
        }

        public ObservableCollection<RspQryHQSnapshot> GetOneMDownOption(OptionMonth om)
        {
            // Mirror of GetOneMUpOption for puts: OptionsType 'P' for '7' contracts and '2' for
            // '2' contracts, with the same strike ordering, the same two passes and the same lock.
            ObservableCollection<RspQryHQSnapshot> bat = new ObservableCollection<RspQryHQSnapshot>();

            if (om == null)
            {
                return bat;
            }

            lock (market)
            {
                string exType = om.ExchangeType;
                if (om.ExchangeType == GlobalConstants.SHSEOPTEX || om.ExchangeType == GlobalConstants.SZSEOPTEX)
                {
                    exType = Util.ExchangeIdToLocal(om.ExchangeType);
                }
                IOrderedEnumerable<RspQryHQSnapshot> bat2 = market[exType].OrderBy(p => p.ExePrice);
                foreach (RspQryHQSnapshot r in bat2.ToList<RspQryHQSnapshot>())
                {
                    if (string.IsNullOrWhiteSpace(r.CodeName))
                    {
                        NLogger.LogSysWarn($"value=[{r.ExchangeType}] model未初始化[{r.Code}]",
                            "GetOneMDownOption_Func");
                        continue;
                    }

                    if (r.ProductType == '7')
                    {
                        if (r.OptionsType == 'P' && r.UnderlyingCode == om.SubjectCode &&
                            r.CurrMonth == om.month && r.ContractUnit == 10000)
                        {
                            bat.Add(r);
                        }
                    }
                    else if (r.ProductType == '2')
                    {
                        if (r.ExchangeType == GlobalConstants.HQTYPECODE_UNDERLYINGSTOCK)
                        {
                            if (r.OptionsType == '2' && r.HqTypeCode == om.SubjectCode &&
                                r.ExeEndDate == om.ExeEndDate)
                            {
                                bat.Add(r);
                            }
                        }
                        else
                        {
                            if (r.OptionsType == '2' && r.UnderlyingCode == om.InstrumentID &&
                                r.ExeEndDate == om.ExeEndDate)
                            {
                                bat.Add(r);
                            }
                        }
                    }
                }

                foreach (RspQryHQSnapshot r in bat2.ToList<RspQryHQSnapshot>())
                {
                    if (r.ProductType == '7' && r.OptionsType == 'P' && r.UnderlyingCode == om.SubjectCode &&
                        r.CurrMonth == om.month && r.ContractUnit != 10000)
                    {
                        bat.Add(r);
                    }
                }
            }

            return bat;
        }


        public ObservableCollection<OptionMonth> GetOptionMonth(string underlyingCode)
        {
            // Returns a filtered copy of the months for one underlying, so editing the result does
            // not change Month.
            ObservableCollection<OptionMonth> result = new ObservableCollection<OptionMonth>();
            if (Month == null)
            {
                return result;
            }

            return new ObservableCollection<OptionMonth>(Month.Where(m => m.SubjectCode == underlyingCode));
        }

        public ObservableCollection<OptionUnderlying> GetUnderlyingCodes()
        {
            // Returns the live Underlying collection itself, not a copy.
            ObservableCollection<OptionUnderlying> result = new ObservableCollection<OptionUnderlying>();
            if (Underlying == null)
            {
                return result;
            }

            return Underlying;
        }

        public void ReqExchStatus(ReqExchangeStatusQry req, UserBase user)
        {
            // Queries exchange status through the user's trade API; nothing is sent when no API is
            // found. An answer with ErrorNo 0 is reported as progress with isEnd as the finish
            // flag and stored when it names a futures exchange; an answer with an error is neither
            // reported nor stored.
            ClientTradeApi tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            int? ret = tradeApi?.ReqExchangeStatusQry(req, (obj, isEnd) =>
            {
                if (obj.ErrorNo != 0)
                {
                    return;
                }

                UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspFutuStatusQry, user,
                    new ResponseInfo { ErrorNo = 0, ErrorInfo = "", isFinish = isEnd }, true);
                if (!string.IsNullOrEmpty(obj.FutuExchType))
                {
                    UpdateRspExchangeStatus(obj);
                }
            });
            // A connector that has no exchange status query (-841701) never answers: the step ends at once.
            if (ret == -841701)
            {
                UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspFutuStatusQry, user,
                    new ResponseInfo { ErrorNo = 0, ErrorInfo = "", isFinish = true }, true);
            }
        }

        private void UpdateRspExchangeStatus(RspExchangeStatus obj)
        {
            // Upserts by exchange type and code type, a blank code type being stored under "". An
            // existing entry is updated in place, so holders of that object see the change; a new
            // key stores the passed object itself.
            if (!this.CodeTypeInfoDic.TryGetValue(obj.ExchangeType, out ConcurrentDictionary<string, RspExchangeStatus> dicType))
            {
                dicType = new ConcurrentDictionary<string, RspExchangeStatus>();
                this.CodeTypeInfoDic.TryAdd(obj.ExchangeType, dicType);
            }

            RspExchangeStatus statu;
            string codeType = string.IsNullOrWhiteSpace(obj.CodeType) ? "" : obj.CodeType;
            if (dicType.TryGetValue(codeType, out statu))
            {
                statu.ExchangeType = obj.ExchangeType;
                statu.CodeType = codeType;
                statu.EnTradeFlag = obj.EnTradeFlag;
                statu.ExchStatus = obj.ExchStatus;
            }
            else
            {
                dicType.TryAdd(codeType, obj);
            }
        }

        private void UpdateRspExchangeStatus(RspFutuExchangeStatusQry obj)
        {
            // Same upsert for the futures status answer, except that a new key gets a fresh
            // RspExchangeStatus built from the answer's fields.
            if (!this.CodeTypeInfoDic.TryGetValue(obj.FutuExchType,
                out ConcurrentDictionary<string, RspExchangeStatus> conDict))
            {
                conDict = new ConcurrentDictionary<string, RspExchangeStatus>();
                this.CodeTypeInfoDic.TryAdd(obj.FutuExchType, conDict);
            }

            string codeType = string.IsNullOrWhiteSpace(obj.FutuCodeType) ? "" : obj.FutuCodeType;
            if (conDict.TryGetValue(codeType, out RspExchangeStatus statu))
            {
                statu.ExchangeType = obj.FutuExchType;
                statu.CodeType = codeType;
                statu.EnTradeFlag = obj.EntradeFlag;
                statu.ExchStatus = obj.ExchStatus;
            }
            else
            {
                statu = new RspExchangeStatus();
                statu.ExchangeType = obj.FutuExchType;
                statu.CodeType = codeType;
                statu.EnTradeFlag = obj.EntradeFlag;
                statu.ExchStatus = obj.ExchStatus;
                conDict.TryAdd(codeType, statu);
            }
        }

        public RspExchangeStatus GetCodeTypeInfo(string code, string exchangetype)
        {
            // Resolves a contract's status through its snapshot's HqTypeCode in the exchange's
            // status map, falling back to the COMMONCODETYPE entry. Returns null when the contract
            // is unknown, has no HqTypeCode, or the exchange has no statuses.
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchangetype))
            {
                return null;
            }
            RspQryHQSnapshot hq = this.GetLastHQ(code, exchangetype);
            if (hq != null && !string.IsNullOrWhiteSpace(hq.HqTypeCode) &&
                this.CodeTypeInfoDic.TryGetValue(exchangetype,
                    out ConcurrentDictionary<string, RspExchangeStatus> statusdic))
            {
                if (statusdic.TryGetValue(hq.HqTypeCode, out RspExchangeStatus status))
                {
                    return status;
                }
                if (statusdic.TryGetValue(GlobalConstants.COMMONCODETYPE, out status))
                {
                    return status;
                }
            }
            return null;
        }


        /// <summary>
        /// 取数据全完毕
        /// </summary>
        /// <param name="value"></param>
        public void CodeInfoInitRecv(CodeInfoInit value)
        {
            // Builds the underlying quotes only once CodeInfoInitEx.CodeInfoInitCheck accepts the
            // load flags; a call the check rejects changes nothing.
            if (!CodeInfoInitEx.CodeInfoInitCheck(value))
                return;

            GetInstance().SetUnderlyingCodeHQ();
        }
        #endregion

        #region 文件解析合约信息
        internal int DownloadSnapshotFile(string url, UserBase user)
        {
            // Starts an asynchronous download and returns 0 at once; parsing happens in the
            // completion handler. The file is saved as the URL's last segment under the working
            // directory's FILEPATH and USERPATH folders, and only the FILEPATH folder is created
            // here.
            WebClient wc = new WebClient();
            wc.Credentials = CredentialCache.DefaultCredentials;
            Uri uri = new Uri(url);
            int i = url.LastIndexOf("/");
            string dir = Environment.CurrentDirectory + GlobalConstants.FILEPATH;
            if (!System.IO.Directory.Exists(dir))
                System.IO.Directory.CreateDirectory(dir);
            string savefile = dir + GlobalConstants.USERPATH + url.Substring(i + 1);
            wc.DownloadDataCompleted += (sender, e) =>
            {
                if (e.Error == null)
                {
                    // The bytes are decoded as UTF-8 and written back through StreamWriter, whose
                    // default encoding is UTF-8.
                    string result = Encoding.UTF8.GetString(e.Result);
                    //save file
                    using (System.IO.StreamWriter wr = new System.IO.StreamWriter(savefile))
                    {
                        wr.Write(result);
                    }

                }
                else
                {
                    // After a download error the handler still parses whatever file is already at
                    // that path; only an exception while parsing reports failure.
                    NLogger.LogSysInfo(
                        GlobalConstants.DOWNLOADCODEINFO_ERROR + e.Error.Message, "");
                }

                try
                {
                    ParseCodeInfoFile(savefile);
                }
                catch (Exception err)
                {
                    UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspFileCodeInfo, user,
                        new ResponseInfo {ErrorNo = -1, ErrorInfo = err.Message, isFinish = true}, true);
                    return;
                }

                // On success, in order: report the finished response, mark this user's table as
                // loaded, try to build the underlying quotes, then notify ClientService with the
                // shared load state.
                UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspFileCodeInfo, user,
                    new ResponseInfo {ErrorNo = 0, isFinish = true}, true);
                SetCodeInfoFinished(user);
                NLogger.LogSysDebug("代码表文件订阅__CodeInfoSubFinish_FS1", "ParseCodeInfoFile");
                CodeInfoInitRecv(CodeInfoState);
                ClientService.GetInstance().CodeInfoInitInvoke(CodeInfoState);
            };
            wc.DownloadDataAsync(uri);
            return 0;
        }

        /// <summary>
        /// 文件解析合约信息
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns></returns>
        private void ParseCodeInfoFile(string filename)
        {
            // Reads the saved file line by line with the encoding Util.GetType reports and
            // registers each parsed contract. Combination contracts (product type '3') go under
            // SZSEOPTEX unless IsFilteredCombCode rejects them; the others go under their own
            // exchange type. Lines that do not parse are skipped.
            string content = "";
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                Encoding encoding = Util.GetType(filename);
                using (StreamReader sr = new StreamReader(fs, encoding))
                {
                    while ((content = sr.ReadLine()) != null)
                    {
                        RspQryHQSnapshot u = ParseCodeInfoLine(content);
                        if (u == null)
                            continue;

                        //处理组合合约
                        if (u.ProductType == '3')
                        {
                            if (!IsFilteredCombCode(u))
                            {
                                SetMarket(GlobalConstants.SZSEOPTEX, u);
                            }
                        }
                        else
                        {
                            SetMarket(u.ExchangeType, u);
                        }
                    }
                }
            }
        }

        private RspQryHQSnapshot ParseCodeInfoLine(string content)
        {
            // Splits one comma-separated line; fewer than 22 fields return null and fields beyond
            // the 22nd are ignored. A numeric field that fails to parse keeps the snapshot's
            // default instead of rejecting the line. Column 10 sets both TickSize and PriceStep.
            string[] values = content.Split(',');
            if (values.Length < 22)
            {
                return null;
            }
            RspQryHQSnapshot r = new RspQryHQSnapshot();
            r.ExchangeType = (values[0]);
            // OriginalExchangeType holds the local form of the file's exchange id; RefreshAllCodes
            // sorts combinations by it and UpdateCombQuotes looks legs up in it.
            r.OriginalExchangeType = Util.ExchangeIdToLocal(r.ExchangeType);
            r.Code = values[1];
            r.CodeName = values[2];
            r.HqTypeCode = values[3];
            // A blank product type becomes ' ', which matches none of the product types that
            // SetMarket or MergeQuote treat specially.
            r.ProductType = string.IsNullOrWhiteSpace(values[4]) ? ' ' : values[4][0];
            int id;
            if (int.TryParse(values[5], out id))
            {
                r.MaxMarketAmount = id;
            }
            if (int.TryParse(values[6], out id))
            {
                r.MinMarketAmount = id;
            }
            if (int.TryParse(values[7], out id))
            {
                r.MaxLimitedAmount = id;
            }
            if (int.TryParse(values[8], out id))
            {
                r.MinLimitedAmount = id;
            }
            if (int.TryParse(values[9], out id))
            {
                r.ContractUnit = id;
            }
            double d;
            if (double.TryParse(values[10], out d))
            {
                r.TickSize = d;
                r.PriceStep = d;
            }
            r.UnderlyingCode = values[11];
            if (double.TryParse(values[12], out d))
            {
                r.ExePrice = d;
            }
            // An empty options-type field keeps the default value.
            if (!string.IsNullOrEmpty(values[13]))
            {
                r.OptionsType = values[13].ElementAt(0);
            }
            r.TradeStatus = values[14];
            if (int.TryParse(values[15], out id))
            {
                r.MarketDate = id;
            }
            if (int.TryParse(values[16], out id))
            {
                r.ExeDate = id;
            }
            if (int.TryParse(values[17], out id))
            {
                r.ExeBeginDate = id;
            }
            if (int.TryParse(values[18], out id))
            {
                r.ExeEndDate = id;
            }
            if (int.TryParse(values[19], out id))
            {
                r.StartDeliverDate = id;
            }
            if (int.TryParse(values[20], out id))
            {
                r.EndDeliverDate = id;
            }
            if (int.TryParse(values[21], out id))
            {
                r.SharesPerHand = id;
            }

            return r;
        }
        #endregion

        /// <summary>
        /// 通过交易模块获取合约基础信息
        /// </summary>
        internal void QueryCodeInfo(ReqCodeInfoField req, UserBase user)
        {
            // Every answer record passes through this callback. Combinations go under SZSEOPTEX
            // unless filtered; a code that already has an underlying placeholder gets the record's
            // static fields copied into that placeholder; anything else is registered as received.
            ClientTradeApi tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            int? ret = tradeApi?.QryCodeInfo(req, (rsp, isEnd) =>
            {
                #region 行情列表-全品种
                if (rsp.ProductType == '3')
                {
                    if (!IsFilteredCombCode(rsp))
                    {
                        SetMarket(GlobalConstants.SZSEOPTEX, rsp);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(rsp.Code) && UnderlyingCodeHQDict.ContainsKey(rsp.Code))
                {
                    RspQryHQSnapshot oldHq = UnderlyingCodeHQDict[rsp.Code];
                    oldHq.CodeName = rsp.CodeName;
                    oldHq.HqTypeCode = rsp.HqTypeCode;
                    oldHq.TickSize = rsp.TickSize;
                    oldHq.PriceStep = rsp.PriceStep;
                    oldHq.ContractUnit = rsp.ContractUnit;
                    oldHq.SharesPerHand = rsp.SharesPerHand;
                    oldHq.ProductType = rsp.ProductType;
                    oldHq.MinLimitedAmount = rsp.MinLimitedAmount;
                    oldHq.BusiType = rsp.BusiType;
                    oldHq.UpPx = rsp.UpPx;
                    oldHq.DownPx = rsp.DownPx;
                    // Registering the placeholder object rather than rsp keeps the snapshot that
                    // SetLastHQ already updates for this underlying.
                    SetMarket(oldHq.ExchangeType, oldHq);
                }
                else
                {
                    SetMarket(rsp.ExchangeType, rsp);
                }

                if (!string.IsNullOrWhiteSpace(rsp.Code))
                {
                    var code = rsp.Code.ToUpper();
                    if (!QUABERIXCodeDic.ContainsKey(code))
                    {
                        QUABERIXCodeDic.TryAdd(code, rsp.Code);
                    }
                }
                #endregion

                UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspCodeInfo, user,
                    new ResponseInfo
                    {
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        isFinish = isEnd
                    }, true);

                //判断代码表是否加载成功
                if (isEnd && rsp.ErrorNo == 0)
                {
                    // Completion counts only when the last record carries no error; an error on
                    // the last record leaves this user's flag unset.
                    SetCodeInfoFinished(user);
                    NLogger.LogSysDebug("资源信息订阅__CodeInfoSubFinish_FS2", "QryCodeInfo");
                    CodeInfoInitRecv(CodeInfoState);
                    ClientService.GetInstance().CodeInfoInitInvoke(CodeInfoState);
                }
            });
            // A connector that has no code query (-841701) never answers: the step ends at once.
            if (ret == -841701)
            {
                UserLoginMgr.GetInstance().DispatchResponse(CommandDelegate.MRspCodeInfo, user,
                    new ResponseInfo { ErrorNo = 0, ErrorInfo = "", isFinish = true }, true);
            }
        }

        /// <summary>
        /// 根据API类型，判断是否都已返回代码表信息
        /// </summary>
        /// <param name="user"></param>
        private void SetCodeInfoFinished(UserBase user)
        {
            // Sets the flag for the user's business type; any type other than futures, securities,
            // stock options or HKCOMMDITY marks every table as loaded.
            if (user.BusiType == BusiType.BusiFutu)
            {
                CodeInfoState.IsFutuCodeFinish = true;
            }
            else if (user.BusiType == BusiType.BusiSecu)
            {
                CodeInfoState.IsSecuCodeFinish = true;
            }
            else if (user.BusiType == BusiType.BusiSopt)
            {
                CodeInfoState.IsSoptCodeFinish = true;
            }
            else if (user.BusiType == BusiType.HKCOMMDITY)
            {
                CodeInfoState.IsGoldCodeFinish = true;
            }
            else
            {
                CodeInfoState.IsFutuCodeFinish = true;
                CodeInfoState.IsSecuCodeFinish = true;
                CodeInfoState.IsSoptCodeFinish = true;
                CodeInfoState.IsGoldCodeFinish = true;
            }
        }
        internal void ResetCodeInfoFlags()
        {
            // Clears all four load flags; ClearData calls this before a reload.
            CodeInfoState.IsFutuCodeFinish = false;
            CodeInfoState.IsSecuCodeFinish = false;
            CodeInfoState.IsSoptCodeFinish = false;
            CodeInfoState.IsGoldCodeFinish = false;
        }

        internal void QueryCombineCodes(ReqCombineCodeQry req, UserBase user)
        {
            // The batch size is forced to 1000 whatever the caller set. Each record is handled on
            // the UI thread through UiDispatcher.BeginInvoke, so registration and the progress
            // report run there, and the last record queues a quote refresh in TradeOrderMgr.
            req.RequestNum = 1000;
            int? ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryFutuCombineCode(req, (obj, isend) =>
            {
                UiDispatcher.BeginInvoke(new Action(() =>
                 {
                     if (obj != null && !IsFilteredCombCode(obj))
                     {
                         SetMarket(GlobalConstants.SZSEOPTEX, obj);
                     }

                     UserLoginMgr.GetInstance().DispatchResponse("QryCombineCode", user,
                         new ResponseInfo {ErrorNo = 0, ErrorInfo = "", isFinish = isend}, true);

                     if (isend)
                     {
                         TradeOrderMgr.GetInstance().QueueQuoteRefresh();
                     }
                 }));
            });

            // Same immediate completion as in QueryCodeInfo when the API returns -841701.
            if (ret == -841701)
            {
                UserLoginMgr.GetInstance().DispatchResponse("QryCombineCode", user,
                    new ResponseInfo
                    {
                        ErrorNo = 0,
                        ErrorInfo = "",
                        isFinish = true
                    }, true);
            }
        }

        private bool IsFilteredCombCode(RspQryHQSnapshot hq)
        {
            // Returns true, meaning the combination is dropped, only for the
            // OPENFUND_HK_20CODETYPE exchange type when the upper-cased code contains neither
            // SILVERSIGNNAME nor OLDSILVERSIGNNAME; other exchange types and null codes pass.
            bool b = false;
            if (hq.ExchangeType == GlobalConstants.OPENFUND_HK_20CODETYPE)
            {
                if (hq.Code != null)
                {
                    string code = hq.Code.ToUpper();
                    if (!code.Contains(GlobalConstants.SILVERSIGNNAME) &&
                        !code.Contains(GlobalConstants.OLDSILVERSIGNNAME))
                    {
                        b = true;
                    }
                }
            }

            return b;
        }

        internal int QueryCodeQuote(string code, string exchangeType)
        {
            // Requests one contract's quote; SHFUTEX contracts are never queried. The user is the
            // operating user, else the first user of the contract's business type; with neither,
            // HQServiceMgr is tried first and only a non-zero result falls back to the first user
            // of any type. The return value is 0 on every path.
            if (exchangeType == GlobalConstants.SHFUTEX)
                return 0;
            ReqQryField o = new ReqQryField();
            o.ExchangeType = exchangeType;
            o.Code = code;
            UserBase user = ClientService.GetInstance().GetOprUsers();
            if (user == null)
            {
                BusiType busiType = GetCodeType(code, exchangeType);
                user =
                    ClientService.GetInstance().GetAllUsers().FirstOrDefault(p => p.BusiType == busiType);

                #region 根据code或交易品种判断
                if (user == null)
                {
                    int res = HQServiceMgr.GetInstance().QryCodeQuote(busiType, exchangeType, code, OnHqQuote);
                    if (res == 0)
                    {
                        return 0;
                    }

                    user = ClientService.GetInstance().GetAllUsers().FirstOrDefault();
                }
                #endregion
            }

            #region 判断走那种通道
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            // A code with '&' after its first character uses the combination quote query; no '&'
            // or a leading '&' uses the plain query. Both answers reach SetLastHQ as non-push
            // quotes.
            if (code?.IndexOf('&') > 0)
            {
                tradeApi?.QryCombineCodeQuote(o, OnCombineCodeQuote);
            }
            else
            {
                tradeApi?.QryCodeQuote(new ReqQryField()
                {
                    ExchangeType = exchangeType,
                    Code = code
                }, OnCodeQuote);
            }
            #endregion

            return 0;
        }

        public bool IsWithdrawLimit(string exchangeType, string hqTypeCode, string contractCode, out string limitMsg,
            out int withdrawCount, UserBase entrustUser = null)
        {
            // Returns true when the cancellation count has reached the configured limit. For the
            // account id "all" the counts of every user's account are summed; otherwise only the
            // given user's account, or the current one, is counted. limitMsg describes the rule
            // applied and withdrawCount reports the count.
            limitMsg = "";
            withdrawCount = 0;
            if (string.IsNullOrWhiteSpace(exchangeType)) return false;
            UserBase oprUser = entrustUser == null? ClientService.GetInstance().CurUserBase : entrustUser;
            if (oprUser == null)
            {
                NLogger.LogSysDebug(" 当前无用户登录", "");
                return false;
            }

            CalcActionOrderCount cac = new CalcActionOrderCount();
            cac.ExchangeID = exchangeType;
            cac.InstrumentID = contractCode;

            if (oprUser.AccountID == "all")
            {
                foreach (UserBase v in ClientService.GetInstance().GetAllUsers())
                {
                    // ActionCount is set to 0 before each account, so each account's count starts
                    // from zero before it is added to the total.
                    cac.ActionCount = 0;
                    cac.FundAccount = v.AccountID;
                    TradeCalcService.GetInstance().GetActionCount(v, ref cac);
                    withdrawCount = withdrawCount + cac.ActionCount;
                }
            }
            else
            {
                cac.FundAccount = oprUser.AccountID;
                TradeCalcService.GetInstance().GetActionCount(oprUser, ref cac);
                withdrawCount = cac.ActionCount;
            }

            int count = 0;

            List<WithdrawLimitConfigInfo> ls = ConfigManager.GetInstance().WithdrawLimitConfig.WithdrawLimitConfigInfos;

            //1第一优先级：合约代码完全匹配
            List<WithdrawLimitConfigInfo> tmpls = new List<WithdrawLimitConfigInfo>();
            // Rules are tried in four tiers, stopping at the first that matches anything: exact
            // exchange, type code and contract; exchange and type code with a blank or catch-all
            // contract; exchange with a blank or catch-all type code; and a blank or catch-all
            // exchange. IsAllExsits decides what counts as catch-all.
            tmpls = ls.Where(p => p.ExchangeType == exchangeType && p.HQTypeCode == hqTypeCode && p.ContractCode == contractCode).ToList();
            //2第二优先级：合约代码模糊匹配
            if (tmpls.Count == 0)
            {
                tmpls = ls.Where(p => p.ExchangeType == exchangeType && p.HQTypeCode == hqTypeCode && (string.IsNullOrWhiteSpace(p.ContractCode)
                || ConfigManager.GetInstance().IsAllExsits(p.ContractCode))).ToList();
            }

            //3第三优先级：行情品种匹配
            if (tmpls.Count == 0)
            {
                tmpls = ls.Where(p => p.ExchangeType == exchangeType && (string.IsNullOrWhiteSpace(p.HQTypeCode)
                || ConfigManager.GetInstance().IsAllExsits(p.HQTypeCode))).ToList();
            }
            //4第四优先级：交易品种匹配
            if (tmpls.Count == 0)
            {
                tmpls = ls.Where(p => (string.IsNullOrWhiteSpace(p.ExchangeType)
                || ConfigManager.GetInstance().IsAllExsits(p.ExchangeType))).ToList();
            }

            if (tmpls.Count == 0)
            {
                return false;
            }

            // Among the matching rules the smallest MaxCount applies. Example: counts of 3 and 4
            // from two accounts give 7; matching rules of 10 and 5 choose 5, and 7 >= 5 returns
            // true.
            WithdrawLimitConfigInfo info = tmpls.OrderBy(p => p.MaxCount).First();
            limitMsg = info.ToString();
            count = info.MaxCount;


            if (withdrawCount >= count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 判断是否是组合合约行情
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exch"></param>
        /// <returns></returns>
        public bool IsExchCombCode(string code, string exch = "")
        {
            // True when the code is in the user-combination map and, if exch is given, that
            // snapshot's own ExchangeType equals it.
            ConcurrentDictionary<string, RspQryHQSnapshot> combDict;
            RspQryHQSnapshot combhq;
            if (lastQuotes.TryGetValue(GlobalConstants.USERCOMBTYPE, out combDict) && combDict != null
                && combDict.TryGetValue(code, out combhq) && (string.IsNullOrWhiteSpace(exch) || combhq.ExchangeType == exch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 查询交易所时差
        /// </summary>
        internal void QueryExchangeTimes(ReqExchangeTimeQry req, UserBase user)
        {
            // Each non-null answer adds an ExchangeTimeInfo; the progress report follows every
            // callback, null answers included.
            int? ret = ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExchangeTimeQry(req, (obj, isend) =>
             {
                 if (obj != null)
                 {
                     SetExchangeDiffTimeDict(obj);
                 }

                 UserLoginMgr.GetInstance().DispatchResponse("QryExchTime", user,
                     new ResponseInfo { ErrorNo = 0, ErrorInfo = "", isFinish = isend }, false);
             });
            if (ret == -841701)
            {
                UserLoginMgr.GetInstance().DispatchResponse("QryExchTime", user,
                    new ResponseInfo
                    {
                        ErrorNo = 0,
                        ErrorInfo = "",
                        isFinish = true
                    }, false);
            }
        }

        /// <summary>
        /// 添加交易所时差集合
        /// </summary>
        /// <param name="rsp"></param>
        public void SetExchangeDiffTimeDict(RspFutuExchangeTimeQry rsp)
        {
            // An answer without an exchange type is logged and skipped. Otherwise the exchange
            // time, the server offset and Environment.TickCount at receipt are stored and Initial
            // is called. The list is appended to, so a second answer for the same exchange lands
            // after the first, and GetCurrentExchangeTime keeps reading the first.
            if (string.IsNullOrEmpty(rsp.FutuExchType))
            {
                NLogger.LogSysError($"交易所[{rsp.FutuExchType}]服务器时间[{rsp.ServerTime.ToLongTimeString()}]时差[{rsp.DiffTime}]交易所时间[{rsp.ExchangeTime.ToLongTimeString()}]", "");
                return;
            }
            ExchangeTimeInfo time = new ExchangeTimeInfo();
            time.ExchangeType = rsp.FutuExchType;
            time.ExchangeName =
                ExchangeConvert.GetExchangeTypeAbbrName(rsp.FutuExchType);
            time.DiffTime = (long)rsp.DiffTime;
            time.IntialTime = rsp.ExchangeTime;
            time.InitialTick = Environment.TickCount;
            time.Initial();
            ExchangeTimeInfoList.Add(time);
        }


        /// <summary>
        /// 加载算法
        /// </summary>
        public void LoadAlgoOrder()
        {
            // Loads every DLL at the top of the Prironor.Business.Algo folder under the
            // application base directory and creates one instance of each non-abstract IAlgoOrder
            // type through its parameterless constructor. Names must be unique: a second type with
            // a taken Name is logged and discarded. The saved configuration is then loaded into
            // the instances and written straight back.
            var abc = FileUtility.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Prironor.Business.Algo"),
                "*.dll", SearchOption.TopDirectoryOnly);
            foreach (var item in abc)
            {
                var asm = Assembly.LoadFrom(item.FullName);
                var types = asm.GetTypes();
                foreach (var type in types)
                {
                    var interfaces = type.GetInterfaces();
                    if (!type.IsAbstract && interfaces.Contains(typeof(IAlgoOrder)))
                    {
                        var algo = Activator.CreateInstance(type) as IAlgoOrder;
                        if (!algoDict.ContainsKey(algo.Name))
                        {
                            algoDict.Add(algo.Name, algo);
                            AlgoList.Add(algo.Name);
                            NLogger.LogSysInfo("加载算法:" + type.Name + " name=" + algo.Name + "成功", "");
                        }
                        else
                        {
                            NLogger.LogSysError("加载算法:" + type.Name + " name=" + algo.Name + "失败", "");
                        }
                    }
                }
            }

            AlgoConfig.Load(algoDict);
            AlgoConfig.Save(algoDict);
        }

        /// <summary>
        /// 保存算法
        /// </summary>
        public void SaveAlgoOrder()
        {
            AlgoConfig.Save(algoDict);
        }

        /// <summary>
        /// 获取期货保证金集合
        /// </summary>
        /// <param name="Acconut"></param>
        /// <returns></returns>
        public List<RspFutuQryMarginInfo> GetFutuMargin(string Acconut)
        {
            // Returns a new list with the account's margin records, empty for a null or unknown
            // account; the record objects themselves are shared.
            List<RspFutuQryMarginInfo> Margins = new List<RspFutuQryMarginInfo>();
            if (Acconut == null)
            {
                return Margins;
            }
            if (futuMargins.ContainsKey(Acconut))
            {
                Margins.AddRange(futuMargins[Acconut]);
            }
            return Margins;
        }
        /// <summary>
        /// 设置期货保证金集合
        /// </summary>
        /// <param name="e"></param>
        public void SetFutuMargin(RspFutuQryMarginInfo e)
        {
            // Upserts a margin record by TradeUnit and FutuCode under a lock on futuMargins: an
            // existing record is overwritten in place through Util.AutoCopy, so its holders see
            // the new values; otherwise the record is added. Records without a TradeUnit are
            // ignored.
            if (e == null || e.TradeUnit == null)
            {
                return;
            }
            lock (futuMargins)
            {
                if (futuMargins.ContainsKey(e.TradeUnit))
                {
                    RspFutuQryMarginInfo margin = futuMargins[e.TradeUnit].FirstOrDefault(p => p.FutuCode == e.FutuCode);
                    if (margin != null)
                    {
                        Util.AutoCopy(e, margin);
                    }
                    else
                    {
                        futuMargins[e.TradeUnit].Add(e);
                    }
                }
                else
                {
                    List<RspFutuQryMarginInfo> marginList = new List<RspFutuQryMarginInfo>();
                    marginList.Add(e);
                    futuMargins.TryAdd(e.TradeUnit, marginList);
                }
            }
        }

        /// <summary>
        /// 交易所对应当前时差下的时间
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public DateTime GetCurrentExchangeTime(string exchange = "")
        {
            // Uses the first time entry, or the first for the given exchange, and falls back to
            // the local clock shifted by PBoxContext.WebDiffTime ticks when no entry exists.
            ExchangeTimeInfo exModel = null;
            if (string.IsNullOrEmpty(exchange))
            {
                exModel = GetInstance().ExchangeTimeInfoList.FirstOrDefault();
            }
            else
            {
                exModel = GetInstance().ExchangeTimeInfoList.FirstOrDefault(ex => ex.ExchangeType == exchange);
            }

            if (exModel != null)
                return exModel.LastTime;
            else
                return DateTime.Now.AddTicks(PBoxContext.WebDiffTime);
        }

        private void CopyRanges(ref List<FiveRangeHQ> target, List<FiveRangeHQ> source)
        {
            // An empty target takes the source level objects themselves; otherwise values are
            // copied level by level up to the shorter list, and extra source levels are not added.
            if (target == null || target.Count == 0)
            {
                foreach (FiveRangeHQ value in source)
                {
                    target.Add(value);
                }
            }
            else
            {
                for (int i = 0; i < target.Count && i < source.Count; i++)
                {
                    {
                        target[i].EntrustCount = source[i].EntrustCount;
                        target[i].EntrustPx = source[i].EntrustPx;
                        target[i].TotalEntrustAmount = source[i].TotalEntrustAmount;
                    }
                }
            }
        }

        private void OnRtnDepthMarketData(RspQryHQSnapshot rtn)
        {
            // Pushed quotes are merged only while the operator is logged in, and with isPush true,
            // which skips the staleness check in MergeQuote.
            if (UserLoginMgr.GetInstance().OprStatus == UserStatus.StatusLogined)
            {
                SetLastHQ(rtn, true);
            }
        }

        private void OnExchangeStatusNotify(RspExchangeStatus obj)
        {
            // Pushed status changes go through the same upsert as query answers.
            UpdateRspExchangeStatus(obj);
        }

        /// <summary>
        /// 本地最新行情存储标准入口
        /// </summary>
        /// <param name="hq"></param>
        private void OnHqQuote(RspQryHQSnapshot hq)
        {
            // Queried quotes merge as non-push, so one older than the stored snapshot does not
            // overwrite it; the quote is then passed to CoreCalcService either way.
            if (!string.IsNullOrWhiteSpace(hq.Code) && !string.IsNullOrWhiteSpace(hq.ExchangeType))
            {
                SetLastHQ(hq, false);
                CoreCalcService.GetInstance().SetOnRtnDepthMarketData(hq, false);
            }
        }

        private void OnCombineCodeQuote(RspQryHQSnapshot hq, bool isEnd)
        {
            // Combination quote answers take the same path as OnHqQuote.
            if (!string.IsNullOrWhiteSpace(hq.Code) && !string.IsNullOrWhiteSpace(hq.ExchangeType))
            {
                SetLastHQ(hq, false);
                CoreCalcService.GetInstance().SetOnRtnDepthMarketData(hq, false);
            }
        }

        private void OnCodeQuote(RspQryHQSnapshot hq, bool isEnd)
        {
            // Plain code-quote answers take the same path as OnHqQuote.
            if (!string.IsNullOrWhiteSpace(hq.Code) && !string.IsNullOrWhiteSpace(hq.ExchangeType))
            {
                SetLastHQ(hq, false);
                CoreCalcService.GetInstance().SetOnRtnDepthMarketData(hq, false);
            }
        }
    }
}
