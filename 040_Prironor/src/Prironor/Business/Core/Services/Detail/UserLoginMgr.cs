/*
 * Manages the trading logins of the process as a single shared instance. For each saved login
 * request it builds a UserBase, connects the trade, quote and command APIs, and authenticates and
 * logs in on a background task; if the connection stays down it offers another server of the same
 * system type. After a successful login it queues ordered start-up queries into a BasicDataPool,
 * and that pool's finish callback runs LoginFinish, which starts the shared services once every
 * user is ready. Query callbacks report back through DispatchResponse. The account relations and
 * strategies gathered during login feed lazily cached product, strategy, trader and sub-account
 * views, and ClearAllData empties these caches so they rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Pub;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using ResourceKey = Prironor.Common.Utilities.ResourceKey;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// 用户管理对象
    /// </summary>
    public class UserLoginMgr : IUserMgrBase
    {
        /// <summary>
        /// 连接行情状态通知回调
        /// </summary>
        public Action<ConnectStatus> ApiConnectStatusChanged;

        /// <summary>
        /// 构造方法
        /// </summary>
        private UserLoginMgr()
        {
            // Runs once, for the static m_instance. Every collection starts empty, so the lazy
            // getters below can rebuild whenever they see Count == 0. The AutoResetEvent starts
            // unsignaled and is set only by OnReLoginResponse, which InitUserDataPool waits on.
            m_initEvent = new AutoResetEvent(false);
            ServerList = new ObservableCollection<ServerConfig>();
            basicDataPool = new BasicDataPool();
            accountRelations = new List<RspAccInfoRelation>();
            StrategyList = new List<RspStrategy>();
            ProductList = new List<RspProduct>();
            CombProdList = new List<CombProduct>();
            traderProductDict = new Dictionary<string, TraderProducts>();
            FundsAccountsDic = new Dictionary<string, List<UserBase>>();
            StrangeAccountDic = new Dictionary<string, List<UserBase>>();
            enableAccounts = new List<RspQryEnableAccount>();
            IsCombi = false;
            MainOperatorNo = string.Empty;
            MainAccountName = string.Empty;
            MainAccountID = string.Empty;
            Password = string.Empty;
            // OprStatus is the state of the whole manager, separate from each user's Stauts. Once
            // it is StatusError, OnUserLogined and IsLoginFinish stop for every account until a
            // Login call resets it to StatusInit.
            OprStatus = UserStatus.StatusInit;

            lockObject = new object();
            UserSubscribeDict = new Dictionary<string, ReqLoginField>();
            UserDict = new Dictionary<string, UserBase>();
            PushProcessorDict = new System.Collections.Concurrent.ConcurrentDictionary<UserBase, BasicDataPool>();
            SubUserList = new List<UserBase>();
        }

        /// <summary>
        /// 请求完成后通知业务查询队列
        /// </summary>
        /// <param name="requestKey">请求ID</param>
        /// <param name="userInfo">用户对象</param>
        /// <param name="rsp">返回参数信息</param>
        /// <param name="isAddInfo">是否附加信息</param>
        internal void DispatchResponse(string requestKey, UserBase userInfo, ResponseInfo rsp, bool isAddInfo = false)
        {
            // A response goes first to the user's reconnect pool and then always to the shared
            // login pool. The reconnect pool exists only after InitUserDataPool has run for this
            // user. requestKey is the BusiName the request was queued under, for example
            // "Subscribe", "QryCmd" or "QryAccInfoRelation". The same name is sent to both pools.
            BasicDataPool pool = null;
            if (PushProcessorDict.TryGetValue(userInfo, out pool))
            {
                pool?.RmRequest(requestKey, userInfo, rsp, isAddInfo);
            }
            basicDataPool.RmRequest(requestKey, userInfo, rsp, isAddInfo);
        }

        /// <summary>
        /// 单一实例
        /// </summary>
        private static UserLoginMgr m_instance = new UserLoginMgr();

        /// <summary>
        /// 单一实例
        /// </summary>
        /// <returns></returns>
        public static UserLoginMgr GetInstance()
        {
            // The instance comes from the static field initializer. The explicit empty static
            // constructor near the end of the class keeps the type from being marked
            // beforefieldinit, so the instance is built when the class is first used.
            return m_instance;
        }

        /// <summary>
        /// 对外登录方法
        /// </summary>
        /// <param name="req">登录请求</param>
        public void Login(ReqLoginField req)
        {
            // A new attempt may start after an error or after a finished login, so both states go
            // back to StatusInit. Left as StatusError, OnUserLogined and IsLoginFinish would
            // refuse to continue. Left as StatusLogined, LoginFinish would skip its start-up
            // branch and OnApiConnected would treat the new trade connection as a reconnect.
            if (OprStatus == UserStatus.StatusError || OprStatus == UserStatus.StatusLogined)
            {
                OprStatus = UserStatus.StatusInit;
            }
            // The result of the Encrypt extension replaces the password only when it is non-empty.
            // Afterwards req.Password holds either that result or the text that was passed in.
            string password = req.Password.Encrypt();
            if (!string.IsNullOrEmpty(password))
            {
                req.Password = password;
            }
            // If users already exist, the request is an added account. It is saved and logged in
            // directly, and the main account fields stay unchanged. The manager Password is
            // overwritten only while exactly one user exists. If UserDict is empty, LoginOld makes
            // this request the main account.
            if (UserDict.Count > 0)
            {
                if(UserDict.Count == 1)
                {
                    this.Password = req.Password;
                }
                this.SaveLoginRequest(req);
                this.LoginFirst(req);
            } else {
                this.LoginOld(req);
            }
        }

        /// <summary>
        /// Logs in several accounts as one combined session. The main account ID, operator and name
        /// all take a localized label instead of a real account. BusiType becomes ColHKTrading and
        /// IsCombi is set. Each request is copied with its password passed through Encrypt and
        /// InputContent fixed to '1', saved, and then started together by SubLogin. Only
        /// StatusError is reset here.
        /// </summary>
        public void Login(List<ReqLoginField> reqs)
        {
            if (OprStatus == UserStatus.StatusError)
            {
                OprStatus = UserStatus.StatusInit;
            }
            //登录的时候需要重置登录
            this.MainAccountID = ResourceUtility.LoadString(ResourceKey.even_trade);
            this.MainOperatorNo = this.MainAccountID;
            this.MainAccountName = this.MainAccountID;
            this.BusiType = BusiType.ColHKTrading;
            this.IsCombi = true;
            foreach (var item in reqs)
            {
                var req = new ReqLoginField();
                req.AccountContent = item.AccountContent;
                req.Password = item.Password.Encrypt();
                req.ServerKey = item.ServerKey;
                req.InputContent = '1';
                req.SessionID = item.SessionID;
                this.SaveLoginRequest(req);
            }
            this.SubLogin();
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        public void LoginOld(ReqLoginField req)
        {
            // Sets the main account from the request. If the request's ServerKey is found among
            // the configured trade servers, system type, teller mode and version are taken from
            // that server. For systems other than SysPbox and MidRisk, the main operator number
            // becomes the request's ServerMapKey instead of the account text.
            ObservableCollection<ServerConfig> cfgList = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;

            this.MainOperatorNo = req.AccountContent;
            this.MainAccountName = req.AccountContent;
            this.MainAccountID = req.AccountContent;
            this.Password = req.Password;
            ServerConfig cfg = cfgList.FirstOrDefault(p => p.ServerKey == req.ServerKey);
            if (cfg != null)
            {
                this.SystemType = cfg.GetSystemType();
                this.TellerMode = cfg.TellerMode;
                if(SystemType != SystemType.SysPbox && SystemType != SystemType.MidRisk) {
                    this.MainOperatorNo = req.ServerMapKey;
                }
                this.SystemVersion = cfg.Version;
            }

            // The request is saved before SubLogin runs so that SubLogin finds it. BusiType is
            // derived from SystemType after the lookup, so an unknown ServerKey leaves SystemType,
            // and therefore BusiType, at the previous value.
            this.SaveLoginRequest(req);

            this.BusiType = SystemType.SystemType2BusiType();

            this.SubLogin();
        }

        /// <summary>
        /// 保存登录请求
        /// </summary>
        /// <param name="req"></param>
        private void SaveLoginRequest(ReqLoginField req)
        {
            // Requests are keyed by ServerMapKey, so a second request with the same key replaces
            // the first. SubLogin iterates these values. The Count == 1 checks in LoginFirst and
            // SubscribeCmd use this dictionary's size to tell a single-account login from a
            // multi-account one.
            this.UserSubscribeDict[req.ServerMapKey] = req;
        }

        /// <summary>
        /// 登录成功后开始查询
        /// </summary>
        /// <param name="userInfo"></param>
        private void OnUserLogined(UserBase userInfo)
        {
            // Runs from the CallApiLogin callback after the server accepts the user. Once any
            // login has set the manager to StatusError, later successes stop here without queuing
            // queries or changing the user's status.
            if (OprStatus == UserStatus.StatusError)
            {
                return;
            }
            this.UpdateMainAccountName(userInfo);

            // Where never returns null, so the test is in effect Count() > 0. If another online
            // user with the same BusiType exists, the shorter query set is used. That set skips
            // exchange time, combined codes, exchange status, risk notices and command
            // subscription, and does not set PreviewCheck.
            var mainUserInfo = UserDict.Values.Where(user => user.BusiType == userInfo.BusiType && user.Stauts == UserStatus.StatusOnline);
            if (mainUserInfo != null && mainUserInfo.Count() > 0)
            {
                LoginQryAndSubOnLineWithSameBusiType(userInfo);
            }
            else
            {
                LoginQryAndSub(userInfo);
            }

            // LoginFirst normally has already stored the user under its ApiMapKey, so the add only
            // covers a missing entry. Setting StatusLogined is what IsLoginFinish waits for before
            // LoginFinish can complete.
            if (userInfo != null)
            {
                if (!UserDict.ContainsKey(userInfo.ApiMapKey))
                {
                    UserDict[userInfo.ApiMapKey] = userInfo;
                }
                userInfo.Stauts = UserStatus.StatusLogined;
            }
        }

        /// <summary>
        /// 显示账号名称
        /// </summary>
        /// <param name="userInfo"></param>
        private void UpdateMainAccountName(UserBase userInfo)
        {
            // Only the user whose AccountID equals MainAccountID renames the main account. It
            // replaces the account text set at login with the AccountName returned for that user;
            // a null user changes nothing.
            if (userInfo == null)
            {
                return;
            }
            if (this.MainAccountID == userInfo.AccountID)
            {
                this.MainAccountName = userInfo.AccountName;
            }
        }

        /// <summary>
        /// 从头进行查询
        /// </summary>
        /// <param name="userInfo"></param>
        public void LoginQryAndSub(UserBase userInfo)
        {
            // Queues the full start-up query set for one user into the shared pool. PreviewCheck
            // and FinishCallback are properties of that single pool, so a later user assigns them
            // again and replaces the callback that captured the earlier user.
            this.basicDataPool.PreviewCheck = new Func<bool>(this.IsLoginFinish);
            this.basicDataPool.FinishCallback = () =>
            {
                this.LoginFinish(userInfo);
            };

            ///1、 获取交易所时间
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryExchTime",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_exchange_time),
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    PublicDataService.GetInstance().QueryExchangeTimes(new ReqExchangeTimeQry(), userInfo);
                }
            }, userInfo);

            // The trade server entry is looked up again by the user's ServerKey so that its
            // CodeServer setting can decide where instruments come from.
            var server = ConfigManager.GetInstance().ServerXmlConfig.TradeServer
                .FirstOrDefault(x => x.ServerKey == userInfo.ServerKey);

            //查询行情服务器
            var isCodeServerNull = !string.IsNullOrWhiteSpace(server.CodeServer);
            // The flag is true when CodeServer has text. Instruments then come from a snapshot
            // file downloaded from that address. Otherwise they are queried from the trade API
            // with RequestNum 1000. Both variants are queued under the same BusiName,
            // QryCodeInfoField, so later PrePara references work either way.
            if (isCodeServerNull)
            {
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryCodeInfoField",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_instrument),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        PublicDataService.GetInstance().DownloadSnapshotFile(server.CodeServer, userInfo);
                    }
                }, userInfo, true);
            }
            else
            {
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryCodeInfoField",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_instrument),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        PublicDataService.GetInstance().QueryCodeInfo(new ReqCodeInfoField() { RequestNum = 1000 }, userInfo);
                    }
                }, userInfo, true);
            }

            //查询组合合约
            if (userInfo.BusiType == BusiType.TradingUnit || userInfo.BusiType == BusiType.ColTrading)
            {
                // Combined codes are queried only when CodeServer is blank, that is, only when the
                // instruments came from the trade API query.
                if(!isCodeServerNull)
                {
                    this.basicDataPool.addRequest(new ParamInfo()
                    {
                        BusiName = "QryCombineCode",
                        ShowName = ResourceUtility.LoadString(ResourceKey.load_combi_code),
                        UserKey = userInfo.GetUserKey(),
                        ReqAction = () =>
                        {
                            PublicDataService.GetInstance().QueryCombineCodes(new ReqCombineCodeQry(), userInfo);
                        }
                    }, userInfo, true);
                }


                //查询持仓明细
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryHoldsDetail",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_holds_detail),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        HoldsDetailMgr.GetInstance().QueryHoldDetails(new ReqQryField(), userInfo);
                    }
                }, userInfo);
            }
            else if (userInfo.BusiType == BusiType.BusiSopt)
            {
                //查询持仓明细
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryHoldsDetail",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_holds_detail),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        HoldsDetailMgr.GetInstance().QueryHoldDetails(new ReqQryField(), userInfo);
                    }
                }, userInfo);
            }

            // ColTrading users also load account relations, strategies and main account funds.
            // These fill accountRelations and StrategyList, which MainInitAccountInfoAndPors and
            // the lazy product, strategy and trader views read later.
            if (userInfo.BusiType == BusiType.ColTrading)
            {
                //查询投资者账户关系
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryAccInfoRelation",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_acct_relation),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        this.QryAccInfoRelation(userInfo);
                    }
                }, userInfo);

                //查询交易员下的策略信息--所有的
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryStrategyInfo",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_strategy),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        this.QryStrategy(userInfo);
                    }
                }, userInfo);

                //查询指定交易员的策略信息
                if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
                {
                    // The per-trader strategy query is queued only for SYSTEM_VERSION_104. Its
                    // PrePara names QryStrategyInfo because QryAvailableStrategy merges its rows
                    // into the StrategyList that QryStrategy fills.
                    this.basicDataPool.addRequest(new ParamInfo()
                    {
                        BusiName = "QryAvailableStrategyInfo",
                        ShowName = ResourceUtility.LoadString(ResourceKey.load_trader_strategy),
                        PrePara = "QryStrategyInfo",
                        UserKey = userInfo.GetUserKey(),
                        ReqAction = () =>
                        {
                            this.QryAvailableStrategy(userInfo);
                        }
                    }, userInfo);
                }

                //查询主账户资金
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryMainFundsInfo",
                    ShowName = ResourceUtility.LoadString("load_main_fund_info"),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        FundsService.GetInstance().QueryMainAccountFunds(new ReqQryField());
                    }
                }, userInfo);
            }

            //订阅数据推送
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "Subscribe",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_subscribe),
                PrePara = userInfo.BusiType == BusiType.ColTrading ? "QryAccInfoRelation" : "QryCodeInfoField",
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    // For ColTrading users the Subscribe step names QryAccInfoRelation as PrePara;
                    // for other users it names QryCodeInfoField. The exchange status, risk, order
                    // and trade steps below all name Subscribe in turn.
                    this.Subscribe(userInfo);
                }
            }, userInfo);

            //查询 交易所状态
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryExchStatus",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_exchange_status),
                PrePara = "Subscribe",
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    PublicDataService.GetInstance().ReqExchStatus(new ReqExchangeStatusQry(), userInfo);
                }
            }, userInfo, true);


            //查询风控通知
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryRiskWarnningInfo",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_risk),
                PrePara = "Subscribe",
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    ClientService.GetInstance().QryRiskWarnning(new ReqRiskWarnningInfo(), userInfo);
                }
            }, userInfo);

            ///4、资金信息查询
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryFundsInfo",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_fund_info),
                PrePara = userInfo.BusiType == BusiType.ColTrading ? "QryAccInfoRelation" : string.Empty,
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    FundsService.GetInstance().QueryFundsForUser(new ReqQryField(), userInfo);
                }
            }, userInfo);

            // Simulated accounts skip the order and trade queries. For Real accounts the order
            // query asks only for QueryType.Working. Any other non-simulated action queries with a
            // default ReqQryField.
            if (userInfo.SysAction != SysAction.Simulate)
            {
                ///5、委托查询
                var qryOrderField = new ReqQryField();
                if (userInfo.SysAction == SysAction.Real)
                {
                    //真实环境，默认查非撤单的委托
                    qryOrderField.QueryType = QueryType.Working;//1：未成交委托  
                }

                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryOrder",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_order),
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        TradeOrderMgr.GetInstance().QueryUserOrders(qryOrderField, userInfo);
                    }
                }, userInfo);

                ///6、成交查询
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryTrade",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_tradexxx),
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        TradeOrderMgr.GetInstance().QueryOrdersForUser(new ReqQryField(), userInfo);
                    }
                }, userInfo);
            }

            ///7、持仓查询
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryOptionStateFlag",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_confirm),
                PrePara = "QryCodeInfoField",
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    // The step named QryOptionStateFlag is the holdings query, and it names
                    // QryCodeInfoField as PrePara.
                    HoldsMgr.GetInstance().QueryHolds(new ReqQryField(), userInfo);
                }
            }, userInfo);

            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryCmd",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_cmd),
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    // QryCmd is always queued for a full login. SubscribeCmd subscribes only when
                    // a single login request is saved, but it reports QryCmd finished in every
                    // case.
                    this.SubscribeCmd(userInfo);
                }
            }, userInfo);

            // Start is called only after all the requests above have been added to the pool.
            this.basicDataPool.Start();
        }

        /// <summary>
        /// 对同类型已登录的账户查询
        /// </summary>
        /// <param name="userInfo"></param>
        public void LoginQryAndSubOnLineWithSameBusiType(UserBase userInfo)
        {
            // Used when another online user already has this BusiType. Only FinishCallback is
            // replaced, so PreviewCheck keeps whatever an earlier full login assigned. No exchange
            // time, combined code, exchange status, risk or command steps are queued.
            this.basicDataPool.FinishCallback = () =>
            {
                this.LoginFinish(userInfo);
            };

            //查询持仓明细
            if (userInfo.BusiType == BusiType.TradingUnit || userInfo.BusiType == BusiType.BusiSopt || userInfo.BusiType == BusiType.ColTrading)
            {
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryHoldsDetail",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_holds_detail),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        HoldsDetailMgr.GetInstance().QueryHoldDetails(new ReqQryField(), userInfo);
                    }
                }, userInfo);
            }

            //查询行情服务器
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryCodeInfoField",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_instrument),
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    // Here instruments always come from the trade API query, whatever the server's
                    // CodeServer holds.
                    PublicDataService.GetInstance().QueryCodeInfo(new ReqCodeInfoField() { RequestNum = 1000 }, userInfo);
                }
            }, userInfo, true);

            if (userInfo.BusiType == BusiType.ColTrading)
            {
                //查询投资者账户关系
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryAccInfoRelation",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_acct_relation),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        this.QryAccInfoRelation(userInfo);
                    }
                }, userInfo);

                //查询交易员下的策略信息--所有
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryStrategyInfo",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_strategy),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        this.QryStrategy(userInfo);
                    }
                }, userInfo);

                //查询指定交易员的策略信息
                if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
                {
                    this.basicDataPool.addRequest(new ParamInfo()
                    {
                        BusiName = "QryAvailableStrategyInfo",
                        ShowName = ResourceUtility.LoadString(ResourceKey.load_trader_strategy),
                        PrePara = "QryStrategyInfo",
                        UserKey = userInfo.GetUserKey(),
                        ReqAction = () =>
                        {
                            this.QryAvailableStrategy(userInfo);
                        }
                    }, userInfo);
                }

                //查询主账户资金
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryMainFundsInfo",
                    ShowName = ResourceUtility.LoadString("load_main_fund_info"),
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        FundsService.GetInstance().QueryMainAccountFunds(new ReqQryField());
                    }
                }, userInfo);
            }

            //订阅数据推送
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "Subscribe",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_subscribe),
                PrePara = userInfo.BusiType == BusiType.ColTrading ? "QryAccInfoRelation" : string.Empty,
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    // In this set, Subscribe names no PrePara for non-ColTrading users, whereas
                    // the full set names QryCodeInfoField.
                    this.Subscribe(userInfo);
                }
            }, userInfo);

            ///4、资金信息查询
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryFundsInfo",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_fund_info),
                PrePara = userInfo.BusiType == BusiType.ColTrading ? "QryAccInfoRelation" : string.Empty,
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    FundsService.GetInstance().QueryFundsForUser(new ReqQryField(), userInfo);
                }
            }, userInfo);


            if (userInfo.SysAction != SysAction.Simulate)
            {
                ///5、委托查询
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryOrder",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_order),
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        // Unlike the full set, the order query here uses a default ReqQryField
                        // even for Real accounts, so it is not limited to working orders.
                        TradeOrderMgr.GetInstance().QueryUserOrders(new ReqQryField(), userInfo);
                    }
                }, userInfo);

                ///6、成交查询
                this.basicDataPool.addRequest(new ParamInfo()
                {
                    BusiName = "QryTrade",
                    ShowName = ResourceUtility.LoadString(ResourceKey.load_tradexxx),
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        TradeOrderMgr.GetInstance().QueryOrdersForUser(new ReqQryField(), userInfo);
                    }
                }, userInfo);
            }

            ///7、持仓查询
            this.basicDataPool.addRequest(new ParamInfo()
            {
                BusiName = "QryOptionStateFlag",
                ShowName = ResourceUtility.LoadString(ResourceKey.load_confirm),
                PrePara = "QryCodeInfoField",
                UserKey = userInfo.GetUserKey(),
                ReqAction = () =>
                {
                    HoldsMgr.GetInstance().QueryHolds(new ReqQryField(), userInfo);
                }
            }, userInfo);

            this.basicDataPool.Start();
        }

        /// <summary>
        /// 登录等待
        /// </summary>
        private bool IsLoginFinish()
        {
            // Returns true only when no error is recorded and every user in UserDict is
            // StatusLogined or StatusOnline. An empty UserDict returns false, so LoginFinish does
            // nothing before the first user is stored.
            if (OprStatus == UserStatus.StatusError)
            {
                return false;
            }

            if (UserDict.Count == 0)
            {
                return false;
            }

            var result = true;

            //所登着的账户都已经初始化完毕，才能进行登录
            foreach (var item in UserDict.Values)
            {
                // The loop does not stop at the first unready user, and it promotes every Logined
                // user to StatusOnline even when the overall result is false. Example: with A
                // Logined and B Init the result is false, yet A is now Online and counts for
                // OnUserLogined's same-BusiType test.
                if (item.Stauts != UserStatus.StatusLogined && item.Stauts != UserStatus.StatusOnline)
                {
                    result = false;
                }
                else
                {
                    item.Stauts = UserStatus.StatusOnline;
                }
            }

            return result;
        }

        /// <summary>
        /// 对UI层登录信息发出
        /// </summary>
        private void LoginFinish(UserBase userInfo)
        {
            // The lock serializes completions coming from several users, so the account rebuild
            // and the start-up branch cannot run twice at the same time.
            lock (lockObject)
            {
                if (IsLoginFinish())
                {
                    //重新构造账户与组合信息
                    MainInitAccountInfoAndPors();

                    NLogger.LogSysInfo("PersistenceBootStrap", "Logining_Begin");

                    //非已登录状态
                    if (this.OprStatus != UserStatus.StatusLogined && this.OprStatus != UserStatus.StatusError)
                    {
                        // 进行初始化辅助工具
                        if(PBoxContext.MainWindow == null) {
                            // The start-up services run only while PBoxContext.MainWindow is null.
                            // A later login while that window is set skips them and only updates
                            // the state and publishes the user. The calculation service is
                            // initialized with PBoxContext.TradeDate, and the Greeks calculator
                            // after it, once the codes have been refreshed.
                            CoreDataService.GetCoreDataInstance().ThreadStart();
                            NLogger.LogSysDebug("PersistenceBootStrap", "WaitForAllCompleted_Pass");
                            // The local store's instructions, which the instruction executor takes on DataInitFinish, and the
                            // user's combinations and watchlist pages, before the code list is rebuilt.
                            Prironor.Persistence.Database.SqlLite.SqlQueueService.GetInstance().Select(this.MainOperatorNo, (int)Prironor.DataModel.Interface.ObjType.交易指令);
                            PublicDataService.GetInstance().LoadUserCustomHQInfos();
                            PublicDataService.GetInstance().RefreshAllCodes();
                            NLogger.LogSysInfo("PersistenceBootStrap", "CateCode_Init");
                            CoreCalcService.GetInstance().InitCalc(PBoxContext.TradeDate);
                            OptionGreeksCalc.GetInstance().Init();
                        }

                        // After this, later LoginFinish calls take the else branch, which only
                        // publishes the user. OnApiConnected also treats any trade connection made
                        // in this state as a reconnect.
                        this.OprStatus = UserStatus.StatusLogined;
                        UcfContext.EventAggregator.Publish(userInfo, true);
                    } else {
                        UcfContext.EventAggregator.Publish(userInfo, true);
                    }
                }
            }
        }

        /// <summary>
        /// 对所有未登录的账户进行登录
        /// </summary>
        private void SubLogin()
        {
            // Starts LoginFirst for each saved request unless a user with the same AccountID and
            // Password is already in UserDict. A matching user is left alone whatever its status.
            foreach (var item in UserSubscribeDict.Values)
            {
                var user = UserDict.Values.FirstOrDefault(p => p.AccountID == item.AccountContent && p.Password == item.Password);
                if (user != null)
                {
                    continue;
                }
                LoginFirst(item);
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="req"></param>
        private void LoginFirst(ReqLoginField req)
        {
            //获得登录的
            ObservableCollection<ServerConfig> cfgList = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;
            // ServerList keeps the trade server list so the background task below can search it
            // for failover candidates.
            ServerList = cfgList;
            UserBase tuser = null;
            // A previous UserBase with the same AccountID is reused, so other references to that
            // object still see its new state. If it is already StatusLogined, the call ends here.
            // When nothing matches, FirstOrDefault on the dictionary yields a default pair whose
            // Value is null.
            var previousUser = UserDict.FirstOrDefault(x => x.Value.AccountID == req.AccountContent);
            tuser = previousUser.Value;

            if (tuser != null && tuser.Stauts == UserStatus.StatusLogined)
            {
                return;
            }
            var server = cfgList.FirstOrDefault(o => o.ServerKey == req.ServerKey);
            // An unknown ServerKey ends the attempt silently, without any login response.
            if (server == null)
            {
                return;
            }
            if (tuser == null)
            {
                tuser = new UserBase();
            } else {
                // The old entry is removed here, and the user is re-added under its ApiMapKey once
                // the fields below have been reset.
                this.UserDict.Remove(previousUser.Key);
            }
            tuser.Administrator = this.MainOperatorNo;
            tuser.OperatorNo = req.AccountContent;
            tuser.AccountID = req.AccountContent;
            tuser.OpEntrustWay = server.GetEntrustType();
            tuser.Password = req.Password;
            tuser.PasswordType = req.PasswordType;
            tuser.InputContent = req.InputContent;
            tuser.ServerMapKey = req.ServerMapKey;
            tuser.ServerKey = req.ServerKey;
            // StatusInit is what OnApiConnected checks before it signals this user, which ends the
            // waits in the task below.
            tuser.Stauts = UserStatus.StatusInit;
            tuser.BrokerID = server.BrokerID;
            tuser.ServiceConfigIP = server.IP;
            tuser.SysType = server.SysType;
            tuser.SysAction = server.SysAction;
            tuser.IsTradeCalc = server.TradeCalc;
            tuser.SessionID = req.SessionID;
            tuser.BusiType = server.SysType.SystemType2BusiType();
            tuser.Remark = ConfigManager.GetInstance().AccountConfig.GetAccountRemark(tuser.AccountID, tuser.AccountID);

            this.UserDict[tuser.ApiMapKey] = tuser;
            this.SystemVersion = server.Version;
            // With exactly one saved request, this user becomes LoginOpr, which GetPrimaryUser
            // returns. The command server configured under ReqLoginField.DEF_USER is then
            // initialized for it, if that server exists.
            if (this.UserSubscribeDict.Count == 1)
            {
                this.LoginOpr = tuser;//判断为单一账户登录，完成后去CMD 发送命令
                //查询Cmd命令服务器--只能单一账户进行登录
                var cmdServer = ConfigManager.GetInstance().ServerXmlConfig.CmdServer.FirstOrDefault(p => p.ServerKey == ReqLoginField.DEF_USER);
                if (cmdServer != null)
                {
                    ClientService.GetInstance().InitCmd(tuser, cmdServer);
                }
            }
            var extServers = ConfigManager.GetInstance().ServerXmlConfig.ExtQuoteServer;
            var extSverConfig = extServers.FirstOrDefault(p => p.ServerKey == server.ExtQuoteKey);
            // If the trade server's ExtQuoteKey matches no external quote server, the first
            // configured one is used. If none are configured, the external quote service is not
            // started.
            if(extSverConfig == null) {
                extSverConfig = extServers.FirstOrDefault();
            }
            //查询外挂行情服务器
            if (extSverConfig != null) {
                HQServiceMgr.GetInstance().InitExtHqService(extSverConfig);
            }

            ///查询行情服务器
            ObservableCollection<ServerConfig> hqServers = ConfigManager.GetInstance().ServerXmlConfig.QuoteServer;
            ServerConfig hqServer = hqServers.FirstOrDefault(p => p.ServerKey == server.QuoteKey);
            // The quote service starts only if the trade server's QuoteKey matches a configured
            // quote server.
            if (hqServer != null)
            {
                IniQuoteService(hqServer, tuser);
            }

            ClientTradeApiMgr.GetIntance().Init(tuser, server);

            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(tuser);
            if (api != null)
            {
                // Each handler is removed before it is added, so a repeated LoginFirst on the same
                // API object does not register it twice.
                api.OnConnected -= this.OnApiConnected;
                api.OnConnected += this.OnApiConnected;
                api.OnDisconnected -= this.OnApiDisconnected;
                api.OnDisconnected += this.OnApiDisconnected;
                api.OnHeartCalled -= this.OnApiHeartCalled;
                api.OnHeartCalled += this.OnApiHeartCalled;
            }

            //启动连接检查
            Task.Factory.StartNew(() =>
            {
                // WaitEvent pairs with SetEvent in OnApiConnected. The API gets 500 ms, then
                // another 5000 ms if it is still disconnected. If it is disconnected after that,
                // the attempt is treated as a connection failure.
                tuser.WaitEvent(500);
                if (api.GetConnectStatus() == ApiStatus.Disconnected)
                {
                    tuser.WaitEvent(5000);
                }

                if (api.GetConnectStatus() == ApiStatus.Disconnected)
                {
                    // Failover is offered only when more than one configured trade server shares
                    // the current server's SysType.
                    var servers = this.ServerList.Where(x => x.SysType == server.SysType).ToList();
                    if (servers.Count > 1)
                    {
                        UiDispatcher.Invoke(new Action(() =>
                        {
                            // The next server wraps around the list. Example: with three
                            // candidates and the current one at index 2, (2 + 1) % 3 gives index
                            // 0. req.ServerKey is changed before the prompt, so the request keeps
                            // the new key even if the user cancels.
                            var index = (servers.IndexOf(server) + 1) % servers.Count;
                            var currentServer = servers.ElementAt(index);
                            req.ServerKey = currentServer.ServerKey;

                            var msg = $"账户 [{ req.AccountContent}] , 登录 [{ server.Name}] 失败。 要改登录到 [{ currentServer.Name }]　吗?";
                            if (MessageBoxResult.OK == HsMessageBox.Show(msg, "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK))
                            {
                                // On confirmation, ReleaseQuoteServer runs first, and it releases
                                // the quote API only if that API is disconnected. The continuation
                                // then detaches the handlers and releases the trade API. It sets
                                // IsServerChanged so that DisposeLoginError shows later errors in
                                // a message box, and finally calls LoginFirst again with the
                                // changed request.
                                Task.Factory.StartNew(() =>
                                {
                                    //释放资源服务
                                    this.ReleaseQuoteServer(hqServer);
                                }).ContinueWith((task) =>
                                {
                                    //释放api
                                    api.OnConnected -= this.OnApiConnected;
                                    api.OnDisconnected -= this.OnApiDisconnected;
                                    api.OnHeartCalled -= this.OnApiHeartCalled;

                                    ClientTradeApiMgr.GetIntance().ReleaseApi(tuser);

                                    tuser.IsServerChanged = true;

                                    //重新登录
                                    this.LoginFirst(req);
                                });
                            }
                            else
                            {
                                // Declining sends a timeout response with ErrorNo -1 and LoginFlag
                                // -1 through HandleLoginResponse. The same response is sent at
                                // once when no other server is available.
                                RspLogin rsplogin = new RspLogin();
                                rsplogin.AccountContent = req.AccountContent;
                                rsplogin.ErrorNo = -1;
                                rsplogin.ErrorInfo = "请求超时";
                                rsplogin.LoginFlag = -1;
                                ClientService.GetInstance().HandleLoginResponse(rsplogin);
                            }
                        }));
                        return;
                    }
                    else
                    {
                        RspLogin rsplogin = new RspLogin();
                        rsplogin.AccountContent = req.AccountContent;
                        rsplogin.ErrorNo = -1;
                        rsplogin.ErrorInfo = "请求超时";
                        rsplogin.LoginFlag = -1;
                        ClientService.GetInstance().HandleLoginResponse(rsplogin);
                        return;
                    }
                }

                // Without an AppID, the login request is sent at once. With an AppID,
                // authentication has to succeed first.
                if (string.IsNullOrWhiteSpace(server.AppID))
                {
                    this.CallApiLogin(api, tuser);
                }
                else
                {
                    // A failed authentication builds a response with LoginFlag 1 and the server's
                    // ErrorInfo, or a timeout text when that is null, and CallApiLogin is not
                    // called.
                    var ret = api?.ReqAuthenticate(new ReqAuthenticateField { ApplicationInfo = "appinfo" }, (rspx, isEndx) =>
                    {
                        NLogger.LogSysInfo(string.Format("Auth请求结果:ErrorNo:{0}, ErrorInfo:{1}, AccountID:{2}, AppID:{3}",
                            rspx.ErrorNo, rspx.ErrorInfo, rspx.AccountID, rspx.AppID), "ReqAuthenticate");

                        if (rspx.ErrorNo == 0)
                        {
                            this.CallApiLogin(api, tuser);
                        }
                        else
                        {
                            RspLogin rsplogin = new RspLogin();
                            rsplogin.AccountContent = req.AccountContent;
                            rsplogin.ErrorNo = rspx.ErrorNo;
                            rsplogin.ErrorInfo = rspx.ErrorInfo ?? "请求超时";
                            rsplogin.LoginFlag = 1;
                            this.DisposeLoginError(tuser, rsplogin);
                            ClientService.GetInstance().HandleLoginResponse(rsplogin);
                        }
                    });
                    //没有发送请求的时候，直接执行登录动作 -1为没有发送请求需要发送登录
                    if (ret == -1)
                    {
                        this.CallApiLogin(api, tuser);
                    }
                }
            });
        }

        /// <summary>
        /// 处理登录错误
        /// </summary>
        /// <param name="tuser"></param>
        /// <param name="rsp"></param>
        private void DisposeLoginError(UserBase tuser, RspLogin rsp)
        {
            // A message box appears only after a switch made through the failover prompt. Errors
            // on the first server are left to HandleLoginResponse alone. If the server is no
            // longer configured, the message shows an empty name.
            if (tuser.IsServerChanged)
            {
                var server = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.FirstOrDefault(x => x.ServerKey == tuser.ServerKey);
                var msg = "登录 {0} 失败， {1}";
                msg = string.Format(msg, server?.Name ?? "", rsp.ErrorInfo);
                UiDispatcher.Invoke(new Action(() =>
                {
                    HsMessageBox.Show(msg, "提示", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }));
            }
        }

        /// <summary>
        ///  系统登录 建立链接之后调用
        /// </summary>
        public void CallApiLogin(ClientTradeApi api, UserBase tuser)
        {
            // The request is rebuilt from the UserBase fields that LoginFirst copied, plus the
            // running application version, so a retry after failover sends the same credentials.
            var req = new ReqLoginField();
            req.AccountContent = tuser.AccountID;
            req.Password = tuser.Password;
            req.InputContent = tuser.InputContent;
            req.PasswordType = tuser.PasswordType;
            req.SessionID = tuser.SessionID;
            req.AppVersion = PBoxContext.AppVersion;
            api?.ReqLogin(req, (rsp, isEnd) =>
            {
                // A response with RequestID 0 takes the ID of the request that was sent, so
                // HandleLoginResponse always gets an ID.
                rsp.RequestID = rsp.RequestID == 0 ? req.RequestID : rsp.RequestID;
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogSysInfo($"InitDate:{rsp.InitDate}, SysStatus = {rsp.SysStatus}, BranchNo = {rsp.BranchNo},"+
                        $" FundAccount = {rsp.FundAccount}, SysnodeId = {rsp.SysnodeId},"+
                        $"SessionNo = {rsp.SessionNo}, TabconfirmFlag = {rsp.TabconfirmFlag}, LastDate = {rsp.LastDate}");

                    // PasswordRiskTips '2' turns a successful login into a password-lapse error
                    // with LoginFlag 0. Returning here skips OnUserLogined and the final
                    // HandleLoginResponse, so the caller sees only this error response.
                    if (rsp.PasswordRiskTips == '2')
                    {
                        var rplogin = new RspLogin();
                        rplogin.AccountContent = req.AccountContent;
                        rplogin.ErrorNo = -1;
                        rplogin.ErrorInfo = ResourceUtility.LoadString(ResourceKey.password_is_lapse);
                        rplogin.LoginFlag = 0;
                        this.DisposeLoginError(tuser, rplogin);
                        ClientService.GetInstance().HandleLoginResponse(rplogin);
                        return;
                    }

                    // TabconfirmFlag '1' is stored on the user as true. OnUserLogined then queues
                    // the start-up queries, and the login log insert only writes to the log when
                    // it succeeds.
                    tuser.TabconfirmFlag = rsp.TabconfirmFlag == '1';
                    this.OnUserLogined(tuser);

                    api?.ReqLoginLogInsert(new ReqLoginLogInsert() { TerminalVersion = PBoxContext.AppVersion }, (rsp1, isend) =>
                    {
                        if (rsp1.ErrorNo == 0)
                        {
                            NLogger.LogSysInfo("用户登录成功记录保存");
                        }
                    });
                } else if (rsp.ErrorNo != 0)
                {
                    // Any login error marks both the user and the whole manager as StatusError.
                    // OnUserLogined and IsLoginFinish then stop for every other account until
                    // Login resets the state.
                    tuser.Stauts = UserStatus.StatusError;
                    this.OprStatus = UserStatus.StatusError;
                    rsp.AccountContent = req.AccountContent;
                    this.DisposeLoginError(tuser, rsp);
                }
                // Successful logins and server errors both reach HandleLoginResponse here; only
                // the password-lapse path has already returned.
                ClientService.GetInstance().HandleLoginResponse(rsp);
            });
        }

        /// <summary>
        /// 订阅数据推送
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public int Subscribe(UserBase user)
        {
            // Without a trade API for the user, the method returns -1 and dispatches no Subscribe
            // response.
            var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (api == null)
            {
                return -1;
            }
            var ret = api.Subscribe(
                push =>
                {
                    // Order and trade pushes go to TradeCalcService first and then to
                    // TradeOrderMgr for the same user.
                    TradeCalcService.GetInstance().OnRtnOrder(null, user, push);
                    TradeOrderMgr.GetInstance().OnOrderPush(user, push);
                },
                push =>
                {
                    TradeCalcService.GetInstance().OnRtnTrade(null, user, push);
                    TradeOrderMgr.GetInstance().OnTradePush(user, push);
                },
                push =>
                {
                    ClientService.GetInstance().OnExchangeStatus(push);
                },
                push =>
                {
                    ClientService.GetInstance().StoreAndRaiseNotice(push, user);
                });
            // If this first subscription fails, the failure is dispatched as the finished
            // Subscribe response and the method returns. The extended, option, risk and
            // fund-transfer subscriptions are then never made.
            if (ret != 0)
            {
                this.DispatchResponse("Subscribe", user, new ResponseInfo() { ErrorNo = ret, ErrorInfo = "订阅失败!", isFinish = true });
                return ret;
            }

            // Each later call overwrites ret, so the response dispatched below carries only the
            // result of SubscribeFundTransfer: 0 gives an empty ErrorInfo, and any other value
            // gives the failure text.
            ret = api.SubscribeEx(
                  comb => { ClientService.GetInstance().RaiseCombActionField(comb); },
                  exes => { ClientService.GetInstance().SetSpeedExerciseField(exes); },
                  loc => { ClientService.GetInstance().PushRtnLockField(loc); },
                  quote => { ClientService.GetInstance().SetPushQuoteField(quote); });

            //订阅期权展期结果通知
            ret = api.SubscribeOpt(opt => { ClientService.GetInstance().SetOptOffseResultField(opt); });

            //订阅风控推送
            ret = api.SubscribeRisk(
                  risk =>
                  {
                      RiskWarnningMgr.GetInstance().OnPushRisk(user, risk);
                  });

            //订阅资金转账推送
            ret = api.SubscribeFundTransfer((p) => { ClientService.GetInstance().SetPushFundTransfer(p); });

            var userstr = ret == 0 ? "" : "订阅失败!";

            this.DispatchResponse("Subscribe", user, new ResponseInfo() { ErrorNo = ret, ErrorInfo = userstr, isFinish = true });
            return ret;
        }

        /// <summary>
        /// 订阅命令
        /// </summary>
        /// <param name="user"></param>
        public void SubscribeCmd(UserBase user)
        {
            //只允许第一个登录的api订阅命令
            if (this.UserSubscribeDict.Count == 1) {
                // The command API is subscribed only while exactly one login request is saved. The
                // QryCmd response below is dispatched with ErrorNo 0 either way, so that pool step
                // completes.
                ClientCmdApiMgr.GetIntance().GetCmdApi()?.Subscribe(
                    push =>
                    {
                        ClientService.GetInstance().OnRtnCmd(push);
                    },
                    push =>
                    {
                        ClientService.GetInstance().OnRtnCmdOrder(push);
                    });
            }
            this.DispatchResponse("QryCmd", user, new ResponseInfo() { ErrorNo = 0, ErrorInfo = "", isFinish = true });
        }

        /// <summary>
        /// 取组合方式登录账户信息
        /// </summary>
        /// <returns></returns>
        internal List<UserBase> GetFilteredUsers()
        {
            // Excludes BusiFutu and ColTrading users, and returns a new list on each call.
            return this.UserDict.Values.Where(p => p.BusiType != BusiType.BusiFutu && p.BusiType != BusiType.ColTrading).ToList();
        }

        /// <summary>
        /// 取指定类型的用户对象
        /// </summary>
        /// <param name="busiType"></param>
        /// <returns></returns>
        internal List<UserBase> GetUsersByBusiType(BusiType busiType)
        {
            return this.UserDict.Values.Where(p => p.BusiType == busiType).ToList();
        }

        /// <summary>
        /// 取指定类型的用户对象
        /// </summary>
        /// <param name="busiType"></param>
        /// <param name="account"></param>
        /// <returns></returns>
        internal List<UserBase> GetUsersByBusiTypeAndAccount(BusiType busiType, string account = "")
        {
            // A null, empty or whitespace account means no account filter, so every user of the
            // BusiType is returned.
            if (string.IsNullOrWhiteSpace(account))
            {
                return this.UserDict.Values.Where(p => p.BusiType == busiType).ToList();
            } else {
                return this.UserDict.Values.Where(p => p.AccountID == account && p.BusiType == busiType).ToList();
            }
        }

        /// <summary>
        /// 根据客户账号获取用户对象
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        internal UserBase GetUserByAccount(string account = "")
        {
            // With the default empty account, this matches only a user whose AccountID is the
            // empty string. It returns null when nothing matches.
            return this.UserDict.Values.FirstOrDefault(p => p.AccountID == account);
        }

        /// <summary>
        /// 取一个主要操作账户
        /// </summary>
        /// <returns></returns>
        internal UserBase GetFirstUser()
        {
            // Returns the first ColTrading user in dictionary enumeration order, or null.
            // GetSubUsers and QryAllStrategyInfo use this user.
            return this.UserDict.Values.FirstOrDefault(p => p.BusiType == BusiType.ColTrading);
        }

        /// <summary>
        /// 取全部用户
        /// </summary>
        /// <returns></returns>
        internal List<UserBase> GetAllUsers()
        {
            return this.UserDict.Values.ToList();
        }

        /// <summary>
        /// 取默认操作账户
        /// </summary>
        /// <returns></returns>
        internal UserBase GetPrimaryUser()
        {
            // LoginOpr is set only by LoginFirst while a single login request is saved, so in
            // multi-account sessions it may stay null or hold an earlier user.
            return this.LoginOpr;
        }

        /// <summary>
        /// 清除登录状态
        /// </summary>
        internal void ClearAllData()
        {
            // The lock is taken on UserDict itself. The trade API of each user is released while
            // the UserBase objects are still in the dictionary, and then the quote and command
            // APIs are released.
            lock (UserDict)
            {
                foreach (var item in this.UserDict.Values)
                {
                    ClientTradeApiMgr.GetIntance().ReleaseApi(item);
                }
                HQServiceMgr.GetInstance().ReleaseApi();

                ClientCmdApiMgr.GetIntance().ReleaseApi();
                //订阅信息
                this.UserSubscribeDict.Clear();
                //业务信息
                this.UserDict.Clear();

                // Emptying these caches makes GetStrategyList, AllProducts, CombProductList,
                // TraderProductDict, AllTraderInfos, GetSubUsers and GetFundAccountsByTraderID
                // rebuild from fresh data the next time they are used.
                if (this.SubUserList != null)
                    this.SubUserList.Clear();
                if (this.TradeInfoCache != null)
                    this.TradeInfoCache.Clear();
                if (this.CurrentStrategyList != null)
                    this.CurrentStrategyList.Clear();
                if (this.CurrentProductList != null)
                    this.CurrentProductList.Clear();
                if (this.CombProdList != null)
                    this.CombProdList.Clear();
                if (this.traderProductDict != null)
                    this.traderProductDict.Clear();
                if (this.FundsAccountsDic != null)
                    this.FundsAccountsDic.Clear();
                if (this.StrangeAccountDic != null)
                    this.StrangeAccountDic.Clear();
                if (this.enableAccounts != null)
                    this.enableAccounts.Clear();
                if (this.accountRelations != null)
                    this.accountRelations.Clear();

                //清空缓存
                PublicDataService.GetInstance().ClearData();
                TradeOrderMgr.GetInstance().ClearOrderTable();
                TradeOrderMgr.GetInstance().ClearBusinessTable();
                HoldsMgr.GetInstance().ClearHolds();
                //业务处理数据清理
                this.basicDataPool.Reset();
            }
        }

        /// <summary>
        /// 查询和账户信息
        /// </summary>
        private void QryAccInfoRelation(UserBase opr)
        {
            // Each response row is dispatched with isEnd as isFinish, so the pool step completes
            // only on the last row. On an error the row is logged and nothing is collected.
            ClientTradeApiMgr.GetIntance().TradeApi(opr)?.ReqAccInfoRelation(new ReqAccInfoRelation(), (rsp, isEnd) =>
            {
                this.DispatchResponse("QryAccInfoRelation", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });

                if (rsp.ErrorNo != 0)
                {
                    NLogger.LogBusiError($"{rsp.ErrorNo}:{rsp.ErrorInfo}");
                } else {
                    // A row is kept if it has a TraderId or, failing that, a FundAccount, and rows
                    // with neither are dropped. Any FundAccount is also stored on the querying
                    // user.
                    if (!string.IsNullOrWhiteSpace(rsp.TraderId))
                    {
                        this.accountRelations.Add(rsp);
                    } else if (!string.IsNullOrWhiteSpace(rsp.FundAccount)) {
                        this.accountRelations.Add(rsp);
                    }

                    if (!string.IsNullOrWhiteSpace(rsp.FundAccount))
                    {
                        opr.SetFundAccountInfo(rsp.FundAccount);
                    }

                    // After the last row, the operator limits are queried for the same user.
                    if (isEnd)
                    {
                        //查询投资者账户
                        FundsService.GetInstance().QueryOperatorLimit(new ReqOperatorLimitQry(), opr);
                    }
                }
            });
        }

        /// <summary>
        /// 查询策略
        /// </summary>
        /// <param name="opr"></param>
        private void QryStrategy(UserBase opr)
        {
            // StrategyList is cleared before the request, so a repeated query replaces the list
            // instead of appending to it. Rows without a CombiNo are dropped. The last row sets
            // IsQryStrategyFinish, which MainInitAccountInfoAndPors consumes.
            this.StrategyList.Clear();
            ClientTradeApiMgr.GetIntance().TradeApi(opr)?.QryStrategyInfo(new ReqStrategyInfo(), (rsp, isEnd) =>
            {
                this.DispatchResponse("QryStrategyInfo", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });
                if (rsp.ErrorNo != 0)
                {
                    NLogger.LogBusiError($"{rsp.ErrorNo}:{rsp.ErrorInfo}");
                } else {
                    if (!string.IsNullOrWhiteSpace(rsp.CombiNo))
                    {
                        this.StrategyList.Add(rsp);
                    }
                    if (isEnd)
                    {
                        this.IsQryStrategyFinish = true;
                    }
                }
            });
        }

        /// <summary>
        /// 查询策略
        /// </summary>
        /// <param name="opr"></param>
        private void QryAvailableStrategy(UserBase opr)
        {
            // For any version other than SYSTEM_VERSION_104, no request is sent and the step is
            // reported finished with ErrorNo 0.
            if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
            {
                ClientTradeApiMgr.GetIntance().TradeApi(opr)?.QryAvailableStrategyInfo(new ReqStrategyInfo(), (rsp, isEnd) =>
                {
                    this.DispatchResponse("QryAvailableStrategyInfo", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });
                    if (rsp.ErrorNo != 0)
                    {
                        NLogger.LogBusiError($"{rsp.ErrorNo}:{rsp.ErrorInfo}");
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(rsp.CombiNo))
                        {
                            // Only rows whose CombiNo is already in StrategyList are used. The
                            // first row fills an empty TradeAccount. A later row is added as an
                            // extra entry that copies the product and combination names. Example:
                            // C1 has no TradeAccount; row C1/A fills it with A; row C1/B is then
                            // appended as a second C1 entry with account B.
                            var sinfo = this.StrategyList.FirstOrDefault(st => st.CombiNo == rsp.CombiNo);
                            if(sinfo != null)
                            {
                                if(string.IsNullOrEmpty(sinfo.TradeAccount)) {
                                    sinfo.TradeAccount = rsp.TradeAccount;
                                }
                                else {
                                    rsp.ProductAccount = sinfo.ProductAccount;
                                    rsp.ProductName = sinfo.ProductName;
                                    rsp.CombiName = sinfo.CombiName;
                                    this.StrategyList.Add(rsp);
                                }
                            }
                        }
                    }
                });
            } else {
                this.DispatchResponse("QryAvailableStrategyInfo", opr, new ResponseInfo() { ErrorNo = 0, ErrorInfo = "", isFinish = true });
            }
        }

        /// <summary>
        /// 查询策略列表
        /// </summary>
        /// <returns></returns>
        public List<RspStrategy> GetStrategyList()
        {
            // The list is built only when the cache is empty. For version 104 it is StrategyList
            // itself. Otherwise account relations are grouped by trader, combination, combination
            // name, product account and product name, and each group becomes one strategy, keeping
            // only those with a CombiNo.
            if (this.CurrentStrategyList == null || this.CurrentStrategyList.Count == 0)
            {
                if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
                {
                    this.CurrentStrategyList = this.StrategyList;
                } else {
                    this.CurrentStrategyList = UserLoginMgr.GetInstance().accountRelations.GroupBy(x => new { x.TraderId, x.PtcombiNo, x.CombiName, x.ProdAccount, x.ProductName })
                        .Select(p => new RspStrategy()
                        {
                            TraderId = p.Key.TraderId,
                            CombiNo = p.Key.PtcombiNo,
                            CombiName = p.Key.CombiName,
                            ProductAccount = p.Key.ProdAccount,
                            ProductName = p.Key.ProductName
                        }).Where(x => !string.IsNullOrWhiteSpace(x.CombiNo)).ToList();
                }
            }
            // A copy is returned. For version 104 the cache and StrategyList are the same object,
            // so the Clear in QryStrategy also empties the cache.
            return this.CurrentStrategyList.ToList();
        }

        /// <summary>
        /// 对外输出产品列表信息
        /// </summary>
        public List<RspProduct> AllProducts
        {
            get
            {
                // Built once while empty. For version 104, products come from StrategyList grouped
                // by product account, name and trade account. Otherwise they come from account
                // relations grouped by product, fund account, broker and platform type.
                if (this.CurrentProductList == null || this.CurrentProductList.Count == 0)
                {
                    if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
                    {
                        this.CurrentProductList = this.StrategyList.GroupBy(x => new { x.ProductAccount, x.ProductName, x.TradeAccount })
                            .Select(p => new RspProduct()
                            {
                                ProdAccount = p.Key.ProductAccount,
                                ProductName = p.Key.ProductName,
                                FundAccount = p.Key.TradeAccount,
                            }).ToList();
                    } else {
                        this.CurrentProductList = UserLoginMgr.GetInstance().accountRelations.GroupBy(x => new
                        {
                            x.ProdAccount,
                            x.ProductName,
                            x.FundAccount,
                            x.BrokerId,
                            x.AccessPlatType
                        }).Select(p => new RspProduct()
                        {
                            ProdAccount = p.Key.ProdAccount,
                            ProductName = p.Key.ProductName,
                            FundAccount = p.Key.FundAccount,
                            BrokerId = p.Key.BrokerId,
                            AccessPlatType = p.Key.AccessPlatType
                        }).ToList();
                    }
                }
                // The cached list itself is returned, not a copy, so changes made by callers
                // persist.
                return this.CurrentProductList;
            }
        }

        /// <summary>
        /// 输出产品列表的组合信息
        /// </summary>
        public List<CombProduct> CombProductList
        {
            get
            {
                // Filled once from all traders' product dictionaries while empty. The same
                // CombProduct objects held in TraderProductDict are returned.
                if (this.CombProdList == null || this.CombProdList.Count < 1)
                {
                    foreach (var item in this.TraderProductDict.Values)
                    {
                        this.CombProdList.AddRange(item.ProductDict.Values);
                    }
                }
                return this.CombProdList;
            }
        }

        /// <summary>
        /// 根据交易员ID获取产品列表
        /// </summary>
        /// <param name="traderId"></param>
        /// <returns></returns>
        public List<CombProduct> GetProductByTraderId(string traderId)
        {
            List<CombProduct> ret = new List<CombProduct>();
            // For version 104 the trader ID is not used: products are grouped from all of
            // StrategyList, each with the distinct combinations of its product account. Otherwise
            // the trader's products are copied into a new list, which is empty for an unknown
            // trader.
            if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
            {
                ret = this.StrategyList.GroupBy(k => new
                {
                    k.ProductAccount,
                    k.ProductName
                }).Select(s => new CombProduct()
                {
                    ProdAccount = s.Key.ProductAccount,
                    ProductName = s.Key.ProductName,
                    StrategyNameList = this.StrategyList.Where(st => st.ProductAccount == s.Key.ProductAccount).GroupBy(st => new { st.CombiNo, st.CombiName }).Select(st =>
                    new StrategyNameInfo()
                    {
                        CombNo = st.Key.CombiNo,
                        CombName = st.Key.CombiName
                    }).ToList()
                }).ToList();
            }
            else if (this.TraderProductDict.ContainsKey(traderId))
            {
                var info = this.TraderProductDict[traderId];
                ret.AddRange(info.ProductDict.Values);
            }
            return ret;
        }

        /// <summary>
        /// 根据交易员ID获取策略列表
        /// </summary>
        /// <param name="traderId"></param>
        /// <returns></returns>
        public List<RspStrategy> GetStrategysByTraderId(string traderId)
        {
            var ret = new List<RspStrategy>();
            // For version 104 the trader ID is not used, and the distinct combinations of
            // StrategyList are returned. Otherwise the filter reads CurrentStrategyList, which
            // only GetStrategyList fills, so the result is empty until that has been called.
            if (this.SystemVersion == ConstDefine.SYSTEM_VERSION_104)
            {
                ret = this.StrategyList.GroupBy(s => new { s.CombiNo, s.CombiName }).Select(st => new RspStrategy()
                {
                    CombiNo = st.Key.CombiNo,
                    CombiName = st.Key.CombiName,
                }).ToList();
            }
            else if (this.CurrentStrategyList != null)
            {
                ret = this.CurrentStrategyList.Where(s => s.TraderId == traderId).ToList<RspStrategy>();
            }
            return ret;
        }

        /// <summary>
        /// 取 Trader => TraderProducts 字典数据
        /// </summary>
        public Dictionary<string, TraderProducts> TraderProductDict
        {
            get
            {
                // Built once while empty. Each account relation adds its trader, if new, and then
                // its product, broker account and strategy name beneath that trader.
                if (this.traderProductDict == null || this.traderProductDict.Count == 0)
                {
                    foreach (var item in UserLoginMgr.GetInstance().accountRelations)
                    {
                        ///获取 TraderProducts
                        var tprod = this.GetTraderProduct(item);
                        ///获取 CombProduct
                        this.GetCombProduct(tprod, item);
                    }
                }
                return this.traderProductDict;
            }
        }

        /// <summary>
        /// 取 CombProduct
        /// </summary>
        /// <param name="pprod"></param>
        /// <param name="product"></param>
        private void GetCombProduct(TraderProducts pprod, RspAccInfoRelation product)
        {
            CombProduct cprod = null;
            // Products are deduplicated by ProdAccount within a trader. Relations sharing a
            // product add to the same CombProduct.
            if (!pprod.ProductDict.ContainsKey(product.ProdAccount))
            {
                cprod = new CombProduct();
                cprod.ProdAccount = product.ProdAccount;
                cprod.ProductName = product.ProductName;
                pprod.ProductDict.Add(cprod.ProdAccount, cprod);
            } else {
                cprod = pprod.ProductDict[product.ProdAccount];
            }

            //判断是否存在相同的账号信息
            if (!cprod.BrokerAccountList.Exists(obj => obj.GetUserKey() == product.GetUserKey()))
            {
                // A broker account is added only if none already in the list has the same
                // GetUserKey as the relation row. Its BusiType follows AssetProp, and BusiName
                // joins fund account, client name and company name with no separator.
                var opr = new UserBase();
                opr.ServiceConfigIP = product.ServiceConfigIP;
                opr.OperatorNo = product.OperatorNo;
                opr.Password = product.Password;
                opr.AccountID = product.FundAccount;
                opr.BrokerID = product.BrokerId;
                opr.AccountName = product.ClientName;
                opr.AccessPlatType = product.AccessPlatType;
                opr.AssetProp = product.AssetProp;
                opr.BusiType = AssetProp2BusiType(product.AssetProp);
                opr.BusiName = product.FundAccount + product.ClientName + product.CompanyName;
                cprod.BrokerAccountList.Add(opr);
            }

            if (!cprod.StrategyNameList.Exists(obj => obj.CombNo == product.PtcombiNo))
            {
                // Strategy names are deduplicated by PtcombiNo within each product.
                var sinfo = new StrategyNameInfo();
                sinfo.CombNo = product.PtcombiNo;
                sinfo.CombName = product.CombiName;
                cprod.StrategyNameList.Add(sinfo);
            }
        }

        /// <summary>
        /// 产品资产单元转换成业务类型
        /// </summary>
        /// <returns></returns>
        private BusiType AssetProp2BusiType(char prop)
        {
            // '0' maps to ClientTrading. Every other value, including the explicitly listed '9',
            // 'E' and 'e', maps to TradingUnit.
            switch (prop)
            {
                case '0':
                    return BusiType.ClientTrading;
                // 统一交易模式
                case '9':
                case 'E':
                case 'e':
                    return BusiType.TradingUnit;
                default:
                    return BusiType.TradingUnit;
            }
        }

        /// <summary>
        /// 取 TraderProducts
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private TraderProducts GetTraderProduct(RspAccInfoRelation item)
        {
            TraderProducts tprod = null;
            // Returns the trader's entry, creating it and adding it under TraderId on first sight;
            // later rows reuse that entry.
            if (!this.traderProductDict.ContainsKey(item.TraderId))
            {
                tprod = new TraderProducts(item.TraderId, item.TraderName);
                this.traderProductDict.Add(item.TraderId, tprod);
            } else {
                tprod = this.traderProductDict[item.TraderId];
            }
            return tprod;
        }

        /// <summary>
        /// 取 SubUserList
        /// </summary>
        internal List<UserBase> GetSubUsers()
        {
            // LockSub serializes the one-time build, so concurrent callers neither add duplicates
            // nor see a half-filled list.
            lock (LockSub)
            {
                if (SubUserList == null || SubUserList.Count == 0)
                {
                    // The first ColTrading user supplies the SessionID shared by every sub-user,
                    // and each sub-user takes the manager Password.
                    var opr = this.GetFirstUser();
                    // Relations are grouped on eight account fields, so the rows that
                    // MainInitAccountInfoAndPors made per strategy collapse back into one sub-user
                    // per account. TraderID and SubsysId come from the first row of each group.
                    foreach (var item in UserLoginMgr.GetInstance().accountRelations.GroupBy(p => new
                    {
                        p.FundAccount,
                        p.ServiceConfigIP,
                        p.OperatorNo,
                        p.BrokerId,
                        p.ClientName,
                        p.CompanyName,
                        p.AccessPlatType,
                        p.AssetProp
                    }).Select(p => new SubUserBase()
                    {
                        AccountID = p.Key.FundAccount,
                        ServiceConfigIP = p.Key.ServiceConfigIP,
                        OperatorNo = p.Key.OperatorNo,
                        Password = this.Password,
                        BrokerID = p.Key.BrokerId,
                        AccountName = p.Key.ClientName,
                        Remark = ConfigManager.GetInstance().AccountConfig.GetAccountRemark(p.Key.OperatorNo, p.Key.FundAccount),
                        AccessPlatType = p.Key.AccessPlatType,
                        AssetProp = p.Key.AssetProp,
                        BusiType = AssetProp2BusiType(p.Key.AssetProp),
                        TraderID = p.FirstOrDefault()?.TraderId,
                        SubsysId = p.FirstOrDefault().SubsysId,
                        SessionID = opr.SessionID
                    }).ToList())
                    {
                        // The list is built only while empty, and afterwards the shared list
                        // itself is returned; ClearAllData empties it.
                        SubUserList.Add(item);
                    }
                }
            }
            return this.SubUserList;
        }

        /// <summary>
        /// 根据交易员ID，找出本交易员下的所有客户账户，
        /// </summary>
        /// <param name="tradeID"></param>
        /// <returns></returns>
        public List<RspAccInfoRelation> GetRspAccInfosByTraderID(string tradeID)
        {
            return this.accountRelations.Where(p => p.TraderId == tradeID).ToList();
        }

        /// <summary>
        /// 根据交易员ID，找出本交易员下的所有客户账户，
        /// </summary>
        /// <param name="traderID"></param>
        /// <returns></returns>
        public List<UserBase> GetFundAccountsByTraderID(string traderID)
        {
            // Results are cached per trader, empty lists included. A trader looked up before the
            // sub-users exist keeps its empty result until ClearAllData runs.
            if (this.FundsAccountsDic.ContainsKey(traderID))
            {
                return this.FundsAccountsDic[traderID];
            }

            var ret = this.GetSubUsers().Where(p => p.TraderID == traderID).ToList();
            this.FundsAccountsDic[traderID] = ret;
            return ret;
        }

        /// <summary>
        /// 重新查询所有策略信息
        /// </summary>
        private void QryAllStrategyInfo()
        {
            // Queries the holdings of each strategy from GetStrategyList through the first
            // ColTrading user.
            foreach (var item in this.GetStrategyList())
            {
                StrategyMgr.GetInstance().QueryStrategyHolds(new ReqQryField() { CombiNo = item.CombiNo, TraderId = item.TraderId }, this.GetFirstUser());
            }
        }

        #region 行情

        /// <summary>
        /// 将此功能统一管理起来，退出时仅需关闭此功能，
        /// 行情重新调用此功能即可
        /// </summary>
        /// <param name="hqServer">行情服务器配置</param>
        /// <param name="tuser">用户信息</param>
        public void IniQuoteService(ServerConfig hqServer, UserBase tuser = null)
        {
            // The quote API is created for the business type derived from the quote server's
            // SysType. Its connect and disconnect events share the trade API's handlers, which
            // tell the two apart through status.SysEffect.
            var api = HQServiceMgr.GetInstance().InitHq(hqServer.SysType.SystemType2BusiType(), tuser, hqServer);

            api.OnConnected -= this.OnApiConnected;
            api.OnConnected += this.OnApiConnected;
            api.OnDisconnected -= this.OnApiDisconnected;
            api.OnDisconnected += this.OnApiDisconnected;
        }

        /// <summary>
        /// 释放行情服务器
        /// </summary>
        public void ReleaseQuoteServer(ServerConfig hqServer)
        {
            var businessType = hqServer.SysType.SystemType2BusiType();
            var api = HQServiceMgr.GetInstance().GetQuoteApi(businessType);

            // The quote API is released only if it exists and is disconnected; a connected quote
            // API is kept.
            if (api != null && api.ConnectStatus == ApiStatus.Disconnected)
            {
                HQServiceMgr.GetInstance().ReleaseApi(businessType);
            }
        }

        /// <summary>
        /// api连接成功
        /// </summary>
        /// <param name="status"></param>
        public void OnApiConnected(ConnectStatus status)
        {
            //查询系统参数
            ClientService.GetInstance().QrySysLogin();

            //交易服务器连接成功的时候用户被激活
            if (status.SysEffect == ConstDefine.SystemEffect.Trade && status.User.Stauts == UserStatus.StatusInit)
            {
                // Signals the waits in LoginFirst's background task, but only for trade
                // connections of users still in StatusInit.
                status.User.SetEvent();
            }

            // A trade connection that arrives after the manager reached StatusLogined is a
            // reconnect, so the user's data are queried again through that user's own pool.
            if (this.OprStatus == UserStatus.StatusLogined && status.SysEffect == ConstDefine.SystemEffect.Trade)
            {
                if (status.ApiStatus == ApiStatus.Connected)
                {
                    //重新连接 需要重新进行各种查询后再分发通知
                    this.InitUserDataPool(status.User);
                }
            }

            // Every connect event, whether trade or quote, then goes to ClientService, then to the
            // event aggregator, and finally to ApiConnectStatusChanged.
            ClientService.GetInstance().OnConnectStatus(status);
            UcfContext.EventAggregator.Publish(status, false);

            this.ApiConnectStatusChanged?.Invoke(status);
        }

        /// <summary>
        /// api连接断开
        /// </summary>
        /// <param name="status"></param>
        public void OnApiDisconnected(ConnectStatus status)
        {
            // Disconnects are forwarded only once the manager is StatusLogined; during login they
            // are ignored, and LoginFirst's background task detects the failure by polling
            // instead.
            if (this.OprStatus == UserStatus.StatusLogined)
            {
                ClientService.GetInstance().OnConnectStatus(status);
                UcfContext.EventAggregator.Publish(status, false);
            }
        }

        /// <summary>
        /// 在心跳结束后调用此指令
        /// </summary>
        /// <param name="status"></param>
        public void OnApiHeartCalled(ConnectStatus status)
        {
            // Each heartbeat callback subscribes the user's pushes again and dispatches a
            // Subscribe response.
            if (status.User != null) {
                Subscribe(status.User);
            }
        }

        /// <summary>
        /// 重新连接后重新初始化用户数据
        /// </summary>
        /// <param name="userInfo">用户</param>
        internal void InitUserDataPool(UserBase userInfo)
        {
            // Builds or reuses the user's reconnect pool. DispatchResponse feeds it alongside the
            // shared login pool.
            if (userInfo == null)
            {
                return;
            }

            BasicDataPool pool = null;

            // An existing pool is reset and reused, and a new one is created only the first time
            // this user reconnects.
            if (PushProcessorDict.TryGetValue(userInfo, out pool))
            {
                pool.Reset();
            } else {
                pool = new BasicDataPool();
                PushProcessorDict.TryAdd(userInfo, pool);
            }

            Task.Factory.StartNew(() =>
            {
                var api = ClientTradeApiMgr.GetIntance().TradeApi(userInfo);
                NLogger.LogSysInfo("重登认证请求开始");
                var ret = api?.ReqAuthenticate(new ReqAuthenticateField { ApplicationInfo = "appinfo" }, (rspx, isEndx) =>
                {
                    NLogger.LogSysInfo(string.Format("Auth请求结果:ErrorNo:{0}, ErrorInfo:{1}, AccountID:{2}, AppID:{3}",
                        rspx.ErrorNo, rspx.ErrorInfo, rspx.AccountID, rspx.AppID), "ReqAuthenticate");
                    // An authentication callback with ErrorNo -2 stops without logging in again.
                    // Every other result, failures included, proceeds to ReLoginApi. As in
                    // LoginFirst, -1 returned from the call means no request went out.
                    if (-2 == rspx.ErrorNo)
                    {
                        return;
                    }
                    NLogger.LogSysInfo("认证完成，发送重新登录");
                    this.ReLoginApi(userInfo);
                });
                if (ret == -1)
                {
                    this.ReLoginApi(userInfo);
                }

                // Waits up to 10 s for OnReLoginResponse and then continues even without it.
                // Example: after the -2 return above no login is sent, so the queries start after
                // the full 10 s.
                this.m_initEvent.WaitOne(10000);
                NLogger.LogSysInfo("重登认证完成，开始初始化查询");
                Console.WriteLine("重登认证完成，开始初始化查询");

                // Completion calls OnDataInited instead of LoginFinish, so a reconnect does not
                // repeat the start-up services or change OprStatus.
                pool.FinishCallback = () =>
                {
                    NLogger.LogSysInfo("重登初始化查询完成");
                    Console.WriteLine("重登初始化查询完成");
                    ClientService.GetInstance().OnDataInited(userInfo);
                };

                //订阅数据推送
                pool.addRequest(new ParamInfo()
                {
                    BusiName = "Subscribe",
                    ShowName = "订阅数据推送",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        this.Subscribe(userInfo);
                    }
                }, userInfo);

                //查询交易所状态
                pool.addRequest(new ParamInfo()
                {
                    BusiName = "QryExchStatus",
                    ShowName = "交易所交易日期时间及状态",
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        PublicDataService.GetInstance().ReqExchStatus(new ReqExchangeStatusQry(), userInfo);
                    }
                }, userInfo, true);

                //查询风控通知
                pool.addRequest(new ParamInfo()
                {
                    BusiName = "QryRiskWarnningInfo",
                    ShowName = "查询风控信息",
                    PrePara = "Subscribe",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        RiskWarnningMgr.GetInstance().QueryRiskWarnning(new ReqRiskWarnningInfo(), userInfo);
                    }
                }, userInfo);

                // The reconnect set repeats the login rules: simulated accounts skip orders and
                // trades, and Real accounts query only working orders.
                if (userInfo.SysAction != SysAction.Simulate)
                {
                    //5、委托查询
                    var qryOrderField = new ReqQryField();
                    //真实环境，默认查非撤单的委托
                    if (userInfo.SysAction == SysAction.Real)
                    {
                        qryOrderField.QueryType = QueryType.Working;    //查未成交的委托，1-未成交委托
                    }

                    pool.addRequest(new ParamInfo()
                    {
                        BusiName = "QryOrder",
                        ShowName = "委托查询",
                        PrePara = "Subscribe",
                        UserKey = userInfo.GetUserKey(),
                        ReqAction = () =>
                        {
                            TradeOrderMgr.GetInstance().QueryUserOrders(qryOrderField, userInfo);
                        }
                    }, userInfo);

                    ///6、成交查询
                    pool.addRequest(new ParamInfo()
                    {
                        BusiName = "QryTrade",
                        ShowName = "查询成交信息",
                        PrePara = "Subscribe",
                        UserKey = userInfo.GetUserKey(),
                        ReqAction = () =>
                        {
                            TradeOrderMgr.GetInstance().QueryOrdersForUser(new ReqQryField(), userInfo);
                        }
                    }, userInfo);
                }

                //查询持仓
                pool.addRequest(new ParamInfo()
                {
                    BusiName = "QryOptionStateFlag",
                    ShowName = "查询持仓明细",
                    UserKey = userInfo.GetUserKey(),
                    ReqAction = () =>
                    {
                        // Unlike the login sets, the holdings step here names no PrePara.
                        HoldsMgr.GetInstance().QueryHolds(new ReqQryField(), userInfo);
                    }
                }, userInfo);

                pool.Start();
            });
        }

        /// <summary>
        /// 重新发送登录请求
        /// </summary>
        /// <param name="userInfo"></param>
        private void ReLoginApi(UserBase userInfo)
        {
            // Sends the login again on a background task with the stored credentials and
            // application version. OnReLoginResponse handles the result instead of CallApiLogin,
            // so the start-up queries are not queued again.
            var api = ClientTradeApiMgr.GetIntance().TradeApi(userInfo);
            if (api == null)
            {
                return;
            }
            var req = new ReqLoginField();
            req.AccountContent = userInfo.AccountID;
            req.Password = userInfo.Password;
            req.InputContent = userInfo.InputContent;
            req.PasswordType = userInfo.PasswordType;
            req.AppVersion = PBoxContext.AppVersion;

            Task.Factory.StartNew(() => {
                NLogger.LogSysInfo("重新初始化信息查询开始......");
                api?.ReqLogin(req, this.OnReLoginResponse);
            });
        }

        /// <summary>
        /// 重新登录应答
        /// </summary>
        /// <param name="rsp"></param>
        /// <param name="isEnd"></param>
        private void OnReLoginResponse(RspLogin rsp, bool isEnd)
        {
            // The event is set before checking the result, so InitUserDataPool continues whether
            // the login succeeded or failed; a failure is only logged.
            this.m_initEvent.Set();
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogSysInfo("重新登录成功");
                return;
            }
            NLogger.LogSysInfo(string.Format("重新登录失败:{0},{1}", rsp.ErrorNo, rsp.ErrorInfo));
        }

        /// <summary>
        /// 一个交易服务器对应多个用户信息配置
        /// </summary>
        public List<TraderInfo> AllTraderInfos
        {
            get
            {
                // Built once while empty from the distinct trader ID and name pairs in the account
                // relations. Every entry gets the same fixed Value text.
                if(this.TradeInfoCache == null || this.TradeInfoCache.Count == 0) {
                    var accts = UserLoginMgr.GetInstance().accountRelations;
                    this.TradeInfoCache = accts.GroupBy(p => new
                    {
                        p.TraderId,
                        p.TraderName
                    }).Select(p => new TraderInfo()
                    {
                        TraderID = p.Key.TraderId,
                        Name = p.Key.TraderName,
                        Value = "下单方式"
                    }).ToList();
                }
                return TradeInfoCache;
            }
        }

        /// <summary>
        /// 重新构造login获得的一些信息：按策略展开账户关系
        /// </summary>
        private void MainInitAccountInfoAndPors()
        {
            // Runs only once per completed strategy query, because the flag is cleared here. Each
            // account relation is replaced by one copy per strategy with the same OperatorNo and
            // TraderId; the copy carries that strategy's product and combination fields. A
            // relation with no matching strategy is kept as it is.
            if (this.IsQryStrategyFinish)
            {
                this.IsQryStrategyFinish = false;
                var accts = new List<RspAccInfoRelation>(this.accountRelations);
                this.accountRelations.Clear();
                foreach (var acct in accts)
                {
                    // Example: relation R for operator O and trader T, with strategies S1 and S2
                    // both for O and T, becomes two rows R+S1 and R+S2; with no match, R stays as
                    // the only row.
                    var strategies = this.StrategyList.Where(x => x.OperatorNo == acct.OperatorNo && x.TraderId == acct.TraderId);
                    if (strategies == null || strategies.Count() == 0)
                    {
                        this.accountRelations.Add(acct);
                    }
                    else
                    {
                        foreach (var item in strategies)
                        {
                            this.accountRelations.Add(new RspAccInfoRelation()
                            {
                                ServiceConfigIP = acct.ServiceConfigIP,
                                OperatorNo = acct.OperatorNo,
                                Password = acct.Password,
                                TraderId = acct.TraderId,
                                TraderName = acct.TraderName,
                                BranchNo = acct.BranchNo,
                                AccountName = acct.AccountName,
                                AssetProp = acct.AssetProp,
                                PtunitStatus = acct.PtunitStatus,
                                BrokerId = acct.BrokerId,
                                AccessPlatType = acct.AccessPlatType,
                                FundAccount = acct.FundAccount,
                                ClientName = acct.ClientName,
                                CompanyName = acct.CompanyName,
                                SubsysId = acct.SubsysId,
                                ProdAccount = item.ProductAccount,
                                ProductName = item.ProductName,
                                PtcombiNo = item.CombiNo,
                                CombiName = item.CombiName
                            });
                        }
                    }
                }
                // After the rebuild, holdings are queried for each strategy; any strategy list
                // GetStrategyList has already cached is reused.
                this.QryAllStrategyInfo();
            }
        }
        #endregion

        /// <summary>
        /// private 初始化静态构造函数
        /// </summary>
        static UserLoginMgr() { }

        /// <summary>
        /// 远程服务器标识 ：服务器标识 - 服务器对象
        /// </summary>
        private Dictionary<string, ReqLoginField> UserSubscribeDict { get; set; }

        /// <summary>
        /// 已登陆的api实例     Key ： apiServerMapKey
        /// </summary>
        private Dictionary<string, UserBase> UserDict { get; set; }

        /// <summary>
        /// 组合交易
        /// </summary>
        public bool IsCombi { get; set; }

        /// <summary>
        /// 主登录账户
        /// </summary>
        public string MainOperatorNo { get; set; }

        /// <summary>
        /// 主登录账户名称
        /// </summary>
        public string MainAccountName { get; set; }

        /// <summary>
        /// 主登录账户代码
        /// </summary>
        public string MainAccountID { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        public BusiType BusiType { get; set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public SystemType SystemType { get; set; }

        /// <summary>
        /// 外部系统版本号
        /// </summary>
        public string SystemVersion { get; set; }

        /// <summary>
        /// 是否柜台模式下单
        /// </summary>
        public bool TellerMode { get; set; }

        /// <summary>
        /// 操作状态
        /// </summary>
        public UserStatus OprStatus { get; set; }

        /// <summary>
        /// 登录锁
        /// </summary>
        private object lockObject { get; set; }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private AutoResetEvent m_initEvent { get; set; }

        /// <summary>
        /// 当前可用服务器列表
        /// </summary>
        private ObservableCollection<ServerConfig> ServerList { get; set; }

        /// <summary>
        /// 当前处理对像
        /// </summary>
        private UserBase LoginOpr { get; set; }

        /// <summary>
        /// 用户业务查询
        /// </summary>
        internal BasicDataPool basicDataPool;

        /// <summary>
        /// 推送处理服务
        /// </summary>
        internal System.Collections.Concurrent.ConcurrentDictionary<UserBase, BasicDataPool> PushProcessorDict;

        /// <summary>
        /// 账户配置信息
        /// </summary>
        internal List<RspAccInfoRelation> accountRelations;

		/// <summary>
        /// 输出交易员信息
        /// </summary>
        private List<TraderInfo> TradeInfoCache { get; set; }

        /// <summary>
        /// 查询策略是否完成
        /// </summary>
        private bool IsQryStrategyFinish { get; set; }

        /// <summary>
        /// 查询到的策略列表
        /// </summary>
        private List<RspStrategy> StrategyList { get; set; }

        /// <summary>
        /// 当前的策略列表
        /// </summary>
        private List<RspStrategy> CurrentStrategyList { get; set; }

        /// <summary>
        /// 查询到的产品列表
        /// </summary>
        private List<RspProduct> ProductList { get; set; }

        /// <summary>
        /// 当前的产品列表
        /// </summary>
        private List<RspProduct> CurrentProductList { get; set; }

        /// <summary>
        /// 组合产品列表
        /// </summary>
        private List<CombProduct> CombProdList { get; set; }

        /// <summary>
        /// 当前交易员的所有组合产品信息
        /// </summary>
        private Dictionary<string, TraderProducts> traderProductDict;

        /// <summary>
        /// 下属账户列表
        /// </summary>
        private List<UserBase> SubUserList { get; set; }

        /// <summary>
        /// 资金账户信息
        /// </summary>
        private Dictionary<string, List<UserBase>> FundsAccountsDic { get; set; }

        /// <summary>
        /// 资金账户信息
        /// </summary>
        private Dictionary<string, List<UserBase>> StrangeAccountDic { get; set; }

        ///锁
        private object LockSub = new object();

        /// <summary>
        /// 可用账户列表
        /// </summary>
        internal List<RspQryEnableAccount> enableAccounts;
    }
}
