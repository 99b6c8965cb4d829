/*
 * Wraps a native market-data API behind the abstract QuoteApi. The constructor builds a flow
 * directory for each process and subscribes to the spi object's connect and disconnect callbacks,
 * then runs InitServer. InitServer picks a data source from the configured SysType, registers
 * either a discovery server or a front address, and calls Init. The connection handlers keep
 * ConnectStatus current and raise OnConnected or OnDisconnected. The request methods convert model
 * fields into native structs and return the native call's code, or -1 after Release has cleared
 * mApi. The internal Raise methods forward responses to the public events for code in this
 * assembly, such as the spi object, which is given this instance.
 */
using CLRHSInsMdApi;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Handlers;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;

namespace Prironor.Api.HQAPI.Impl
{
    /// <summary>
    /// 行情API HSInsMd实现类
    /// </summary>
    public class QuoteApiHSInsImpl : QuoteApi
    {
        /// <summary>
        /// 行情接口对象
        /// </summary>
        CCLRHSInsMdApi mApi;

        /// <summary>
        /// 行情Spi实现对象
        /// </summary>
        HSInsMdSpi_Impl mSpi;

        /// <summary>
        /// 行情流文件路径
        /// </summary>
        string mFlowPath;

        /// <summary>
        /// 服务器配置
        /// </summary>
        ServerConfig mConfig;

        /// <summary>
        /// 错误代码
        /// </summary>
        int mErrCode;
        /// <summary>
        /// 错误信息
        /// </summary>
        string mErrMsg;

        #region 事件

        /// <summary>
        /// Each event is raised only inside this class, with a null-conditional invoke, so having
        /// no subscribers is harmless.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        public override event Action<RspLogin, bool> OnRspLogin;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="user">行情账户</param>
        /// <param name="config">行情配置</param>
        public QuoteApiHSInsImpl(UserBase user, ServerConfig config)
        {
            // Set before InitServer runs, because fens registration and ReqLogin read User.
            User = user;

            string curPath = Environment.CurrentDirectory;
            // Takes the text after the last backslash of the working directory, so a working
            // directory of C:\apps\quote yields "quote"; with no backslash the index is -1 and the
            // whole path is kept.
            int lastSlashIndex = curPath.LastIndexOf('\\');
            string fileName = curPath.Substring(lastSlashIndex + 1);
            // The flow directory is
            // AppData\APIClient\HS_QuoteFlow\<folder>\<account>\<date>\<process id>\, so different
            // accounts, days and processes each write to their own directory.
            mFlowPath = string.Format("{0}\\APIClient\\HS_QuoteFlow\\{1}\\{2}\\{3}\\{4}\\",
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                fileName, user.AccountID, DateTime.Today.ToShortDateString(),
                System.Diagnostics.Process.GetCurrentProcess().Id);
            ConnectStatus = ApiStatus.Disconnected;

            mConfig = config;
            mSpi = new HSInsMdSpi_Impl(this);
            // Removing each handler before adding it means it is subscribed only once.
            mSpi.OnMDFrontConnected -= HsInsMdSpi_OnMDFrontConnected;
            mSpi.OnMDFrontConnected += HsInsMdSpi_OnMDFrontConnected;
            mSpi.OnMDFrontDisconnected -= HsInsMdSpi_OnMDFrontDisconnected;
            mSpi.OnMDFrontDisconnected += HsInsMdSpi_OnMDFrontDisconnected;
            // The native API is created and initialized here, before any request method can be
            // called; InitServer's return code is not kept.
            InitServer();
        }

        /// <summary>
        /// 初始化服务器
        /// </summary>
        private int InitServer()
        {
            //查询数据源类型
            string pSource = "";
            // Pinning an empty array with fixed gives a null pointer, which is what Init receives.
            byte[] pHandle = new byte[] { };
            bool isTest = false;
            // Several SysType values share one source name; any value not listed leaves pSource
            // empty.
            if ((int)mConfig.SysType == 50)
            {
                pSource = "HSInsMdApi";
            }
            else if ((int)mConfig.SysType == 56)
            {
                pSource = "HSInsMdCaidaApi";
            }
            else if ((int)mConfig.SysType == 54)
            {
                pSource = "HSInsMdShJinGongApi";
            }
            else if ((int)mConfig.SysType == 68)
            {
                pSource = "HSInsMdCaixinApi";
            }
            else if ((int)mConfig.SysType == 49 || (int)mConfig.SysType == 52)
            {
                pSource = "HSInsMdApi";
            }
            else if ((int)mConfig.SysType == 65 || (int)mConfig.SysType == 66 || (int)mConfig.SysType == 67)
            {
                pSource = "HSInsMdYHApi";
            }
            else if ((int)mConfig.SysType == 71 || (int)mConfig.SysType == 72 || (int)mConfig.SysType == 73)
            {
                pSource = "HSInsMdSdDfcfApi";
            }
            else if ((int)mConfig.SysType == 74)
            {
                pSource = "HSInsMdZXApi";

            }
            // Test mode is on only when the parameter is exactly "true", since the comparison is
            // ordinal and case-sensitive.
            if (mConfig.GetParams("istest") == "true")
            {
                isTest = true;
            }

            if (!System.IO.Directory.Exists(mFlowPath))
            {
                // CreateDirectory also creates any missing parent folders in the path.
                System.IO.Directory.CreateDirectory(mFlowPath);
            }

            mApi = new CCLRHSInsMdApi(pSource, mFlowPath, isTest);

            if (mApi != null)
            {
                // The spi is registered before any address and before Init, so callbacks from the
                // start of the connection reach mSpi.
                mApi.RegisterSpi(mSpi);

                //如果使用发现服务器RegisterFensServer则不需要下面这步
                if (mConfig.RegisterType == RegisterType.RegisterFens)
                {
                    mApi.RegisterFensServer(mConfig.IP, User.AccountID);
                }
                else
                {
                    string ip = mConfig.IP;
                    if ((int)mConfig.SysType == 49 || (int)mConfig.SysType == 52 || (int)mConfig.SysType == 70)
                    {
                        if (ip.IndexOf("tcp://") < 0)
                        {
                            ip = "tcp://" + mConfig.IP;
                        }
                    }
                    mApi.RegisterFront(ip);
                }

                TALBERIAInsConfigField cfg = new TALBERIAInsConfigField();
                // Each missing setting becomes an empty string, so no null reaches the native
                // config struct.
                cfg.ConfigPath = mConfig.ConfigPath ?? "";
                cfg.LicenseFile = mConfig.LicenseFile ?? "";
                cfg.LicenseNo = mConfig.LicenseNo ?? "";
                cfg.SafeLevel = mConfig.GetParams("SafeLevel") ?? "";
                cfg.CommPwd = mConfig.GetParams("CommPwd") ?? "";
                cfg.CertFile = mConfig.GetParams("CertFile") ?? "";
                cfg.CertPwd = mConfig.GetParams("CertPwd") ?? "";
                unsafe
                {
                    fixed (byte* handle = pHandle)
                    {
                        // Init's return code becomes InitServer's result, and leaving the fixed
                        // block unpins the array.
                        return mApi.Init(cfg, handle);
                    }
                }
            }
            // Reached only if the constructed API reference is null.
            return -1;
        }

        /// <summary>
        /// 释放行情API
        /// </summary>
        public override int Release()
        {
            // Clearing mApi makes later request methods return -1 through their ?? -1 fallback. A
            // second call does nothing more, because of the null-conditional call, and Release
            // always returns 0.
            mApi?.ReleaseApi();
            mApi = null;
            ConnectStatus = ApiStatus.Disconnected;
            return 0;
        }

        /// <summary>
        /// 连接成功回调
        /// </summary>
        private void HsInsMdSpi_OnMDFrontConnected()
        {
            // The status is updated before the log entry and the event, so handlers already see
            // Connected.
            ConnectStatus = ApiStatus.Connected;
            NLogger.LogSysInfo("[HQAPI]HSInsMdSpi.OnMDFrontConnected", "APILoginLogoff");
            OnConnected?.Invoke(new ConnectStatus
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.Quote,
            });
        }

        /// <summary>
        /// 连接断开回调
        /// </summary>
        /// <param name="reason">断开原因</param>
        private void HsInsMdSpi_OnMDFrontDisconnected(int reason)
        {
            ConnectStatus = ApiStatus.Disconnected;
            // mErrCode always takes the new reason, but mErrMsg is refreshed only for a nonzero
            // reason. With reason 0 and no earlier message, errInfo is "networkErr[0]", because a
            // null message formats as empty.
            mErrCode = reason;
            if (reason != 0)
            {
                mErrMsg = mApi?.GetApiErrorMsg(reason);
            }
            string errInfo = string.Format("networkErr[{0}]{1}", mErrCode, mErrMsg);
            NLogger.LogSysInfo($"[HQAPI]HSInsMdSpi.OnMDFrontDisconnected,{errInfo}", "APILoginLogoff");
            OnDisconnected?.Invoke(new ConnectStatus
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Disconnected,
                SysEffect = ConstDefine.SystemEffect.Quote,
                Message = errInfo,
            });
        }

        /// <summary>
        /// 登入
        /// </summary>
        public override int ReqLogin()
        {
            var field = new TALBERIAInsReqOperLoginField();
            // Credentials from the config take priority when both the user and the password are
            // set. Otherwise the account's broker, ID, decrypted password and entrust way are
            // sent. If neither source is available, an empty field is sent.
            if (mConfig.User != null && mConfig.Password != null)
            {
                field.OperatorID = mConfig.User;
                field.Password = mConfig.Password;
            }
            else if (User != null)
            {
                field.BrokerID = User.BrokerID;
                field.OperatorID = User.AccountID;
                field.Password = User.Password.Decrypt();
                field.UserApplicationInfo = User.OpEntrustWay.ToString();
            }

            // The second argument 0 is passed as is; a released API yields -1.
            return mApi?.ReqOperLogin(field, 0) ?? -1;
        }

        /// <summary>
        /// 登入回复事件
        /// </summary>
        internal void RaiseRspLogin(RspLogin rspLogin, bool success)
        {
            OnRspLogin?.Invoke(rspLogin, success);
        }

        /// <summary>
        /// 取消行情订阅
        /// </summary>
        /// <param name="pReqDepthMarketDataCancel">取消订阅的合约列表</param>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            // An empty or null list returns -2 without calling the native API, which keeps it
            // distinct from the -1 that a released API returns.
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count <= 0)
            {
                return -2;
            }
            var unsubList = new List<TALBERIAInsReqDepthMarketDataField>();
            foreach (var item in pReqDepthMarketDataCancel)
            {
                var unsubField = new TALBERIAInsReqDepthMarketDataField();
                // The model exchange ID is converted to the server's form before it is sent.
                unsubField.ExchangeID = item.ExchangeID.ExchangeIdToServer();
                unsubField.InstrumentID = item.InstrumentID;
                unsubList.Add(unsubField);
            }

            // The native call takes the array together with its element count.
            return mApi?.ReqDepthMarketDataCancel(unsubList.ToArray(), unsubList.Count, 99) ?? -1;
        }

        /// <summary>
        /// 取消行情订阅事件
        /// </summary>
        internal void RaiseRspDepthMarketDataCancel(RspInfoField rspInfoField, bool success)
        {
            OnRspDepthMarketDataCancel?.Invoke(rspInfoField, success);
        }

        /// <summary>
        /// 行情订阅
        /// </summary>
        /// <param name="pReqDepthMarketDataSubscribe">订阅的合约列表</param>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // Unlike cancel, there is no emptiness check here, so an empty list sends a request
            // with a count of 0.
            var subList = new List<TALBERIAInsReqDepthMarketDataField>();
            foreach (var item in pReqDepthMarketDataSubscribe)
            {
                var subField = new TALBERIAInsReqDepthMarketDataField();
                subField.ExchangeID = item.ExchangeID.ExchangeIdToServer();
                subField.InstrumentID = item.InstrumentID;
                subList.Add(subField);
            }

            // Returns the native code, or -1 once Release has cleared mApi.
            return mApi?.ReqDepthMarketDataSubscribe(subList.ToArray(), subList.Count, 99) ?? -1;
        }

        /// <summary>
        /// 行情订阅事件
        /// </summary>
        internal void RaiseRspDepthMarketDataSubscribe(RspInfoField rspInfoField, bool success)
        {
            OnRspDepthMarketDataSubscribe?.Invoke(rspInfoField, success);
        }

        /// <summary>
        /// 行情推送事件
        /// </summary>
        internal void RaiseRtnDepthMarketData(RspQryHQSnapshot rspQryHQSnapshot)
        {
            // Pushes each market snapshot straight to OnRtnDepthMarketData subscribers.
            OnRtnDepthMarketData?.Invoke(rspQryHQSnapshot);
        }
    }
}
