namespace Alnonex.Framework.Communication
{
    using System.Collections.Generic;
    using h5apiCharp;
    using StockInfoAdapters;
    using StockRealTimeAdapters;

    /// <summary>
    /// The managed face of the H5 API: it forwards each call to the API and wraps what comes back
    /// in this library's interfaces. Receive functions handed to the API are kept here for as long
    /// as the adapter lives, so the API never calls a collected delegate.
    /// </summary>
    public class H5Adapter : IH5Adapter
    {
        /// <summary>
        /// Kinds of market-wide data asked for through CH5Interface.SubMarketHq.
        /// </summary>
        private const int HQ_YHJ = 1;
        private const int HQ_BOND_QDBJ = 2;
        private const int HQ_BOND_GSCJ = 3;
        private const int HQ_NEWBOND_ORDER = 4;
        private const int HQ_NEWBOND_TRANS = 5;
        private const int HQ_REMAIN_AMOUNT = 6;
        private const int HQ_COMMODITY = 7;
        private const int HQ_POST_QUOTE = 8;

        private static System.Action<QUABERIX.Common.Models.QuoteParsingException> parsingExceptionOccurred;
        private readonly Dictionary<RecvStockInfo, H5_RECV_FUNCTIONDelegate> recvFunctions = new Dictionary<RecvStockInfo, H5_RECV_FUNCTIONDelegate>();
        private readonly List<object> keptDelegates = new List<object>();
        private H5_MARKET_EVENTDelegate marketEvent;

        public ChangeMarketTypeHandler ChangeMarketTypeEvent { get; set; }

        /// <summary>
        /// Adds a handler that hears every failure of a receive function while it handles pushed
        /// data, with the security's code and the pushed result id.
        /// </summary>
        public static void BindOnParsingExceptionOccurred(System.Action<QUABERIX.Common.Models.QuoteParsingException> handler)
        {
            parsingExceptionOccurred -= handler;
            parsingExceptionOccurred += handler;
        }

        /// <summary>
        /// Hands the licence file to the API's check; the status it reports goes to onExpire.
        /// </summary>
        public int AuthorizeApi(string licenseFile, ExpireEventHandler onExpire)
        {
            H5_EXPIRE_EVENTDelegate expire = null;
            if (onExpire != null)
            {
                expire = (status, date, tip) => onExpire((ExpireStatus)status, date, tip);
                Keep(expire);
            }
            return CH5Interface.AuthorizeApi(licenseFile, expire);
        }

        public int InitApi(string cfgFile)
        {
            return InitApi(cfgFile, null, 0);
        }

        public int InitApi(string cfgFile, MarketEventHandler mktStatusFunc)
        {
            return InitApi(cfgFile, mktStatusFunc, 0);
        }

        /// <summary>
        /// Starts the API; a refusal (a missing configuration, a second start) throws H5Exception.
        /// </summary>
        public int InitApi(string cfgFile, MarketEventHandler mktStatusFunc, int timeOut)
        {
            this.marketEvent = (mktType, connectId, status) => mktStatusFunc == null ? 0 : mktStatusFunc(mktType, connectId, (MarketStatus)status);
            int ret = CH5Interface.InitApi(cfgFile, this.marketEvent, timeOut);
            if (ret < 0)
            {
                throw new H5Exception(ret, "InitApi failed: " + ret + ", " + cfgFile);
            }
            return ret;
        }

        public int UnInitApi()
        {
            return CH5Interface.UnInitApi();
        }

        public int SetLevel2UserInfo(string userName, string Password)
        {
            return CH5Interface.SetLevel2UserInfo(userName, Password);
        }

        public int SetCodeSwitchInfo(string codeSwitchFilePath)
        {
            return CH5Interface.SetCodeSwitchInfo(codeSwitchFilePath);
        }

        public List<ConnectTestResult> ConnectTest(List<SvrAddress> svrAddresses, int iTimeout)
        {
            List<ConnectTestResult> results = new List<ConnectTestResult>();
            foreach (SvrAddress address in svrAddresses)
            {
                CH5ConnectTestResult r = CH5Interface.ConnectTest(address.IP, address.Port, iTimeout);
                results.Add(new ConnectTestResult
                {
                    Address = address,
                    Status = (ServerNetStatus)r.GetStatus(),
                    Delay = r.GetDelay(),
                    Load = r.GetLoad(),
                    TotalLoad = r.GetTotalLoad()
                });
            }
            return results;
        }

        public int AddConnAddress(int iConnectID, string ipAddress, int iPort)
        {
            return CH5Interface.AddConnAddress(iConnectID, ipAddress, iPort);
        }

        public int ChangeConnAddress(int iConnectID, int iAddressID, string ipAddress, int iPort)
        {
            return CH5Interface.ChangeConnAddress(iConnectID, iAddressID, ipAddress, iPort);
        }

        public int SwitchConnAddress(int iConnectID, int iAddressID)
        {
            return CH5Interface.SwitchConnAddress(iConnectID, iAddressID);
        }

        public int GetConnectInfoCount()
        {
            return CH5Interface.GetConnectInfoCount();
        }

        public ConnectInfo GetConnectInfo(int index)
        {
            CH5IConnectInfo info = CH5Interface.GetConnectInfo(index);
            return info == null ? null : new ConnectInfo(info);
        }

        public IStockInfo GetStockInfo(int mktType, string stkCode, bool isChangeMktType = true)
        {
            CH5IStockInfo info = CH5Interface.GetStockInfo(ChangeMarketType(mktType, isChangeMktType), stkCode);
            return info == null ? null : new StockInfoAdapter(info);
        }

        public IMarketOverview GetSupportMarketInfo(int mktType, int timeOut, ref int errno, bool isChangeMktType = true)
        {
            CH5IMarketOverview overview = CH5Interface.GetSupportMarketInfo(ChangeMarketType(mktType, isChangeMktType), timeOut, ref errno);
            return overview == null ? null : new MarketOverview(overview);
        }

        public IRealTimeEX CreatRealTimeEX()
        {
            return new RealTimeEX(CH5Interface.CreatRealTimeEX());
        }

        /// <summary>
        /// Refills lpRealTimeEX with the current data of the first iStockCount codes; answers how
        /// many were found.
        /// </summary>
        public int GetRealTimeEx(IRealTimeEX lpRealTimeEX, int iMktType, int iStockCount, string[] lpStockCodes, int iResultid)
        {
            RealTimeEX realTime = lpRealTimeEX as RealTimeEX;
            if (realTime == null || realTime.GetNativeRealTimeEx() == null || lpStockCodes == null)
            {
                return -1;
            }
            string[] codes = new string[System.Math.Max(0, System.Math.Min(iStockCount, lpStockCodes.Length))];
            System.Array.Copy(lpStockCodes, codes, codes.Length);
            CH5IRealTimeEX native = realTime.GetNativeRealTimeEx();
            int ret = CH5Interface.GetRealTimeEx(native, ChangeMarketType(iMktType, true), codes, iResultid);
            realTime.StockRealTimeInfoList.Clear();
            for (int i = 0; i < native.GetCount(); i++)
            {
                realTime.StockRealTimeInfoList.Add(new StockRealTimeInfoAdapter(native.GetStockRealTimeInfo(i)));
            }
            return ret;
        }

        public int SubStock(byte subType, int regID, int mktType, string stockCode, int results, ref int[] resultIds, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true)
        {
            return Subscribe(SubAttribute.ATTR_DEFAULT, (SubAction)subType, regID, mktType, new[] { stockCode }, results, ref resultIds, recvFunc, connectID, isChangeMktType);
        }

        public int SubStock(byte subType, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true)
        {
            return Subscribe(SubAttribute.ATTR_DEFAULT, (SubAction)subType, regID, mktType, new[] { stockCode }, results, ref resultIDs, recvFunc, -1, isChangeMktType);
        }

        public int SubStock(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true)
        {
            return Subscribe(subAttribute, subAction, regID, mktType, new[] { stockCode }, results, ref resultIDs, recvFunc, connectID, isChangeMktType);
        }

        public int SubStock(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true)
        {
            return Subscribe(subAttribute, subAction, regID, mktType, new[] { stockCode }, results, ref resultIDs, recvFunc, -1, isChangeMktType);
        }

        public int SubStockEx(byte subType, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true)
        {
            return Subscribe(SubAttribute.ATTR_DEFAULT, (SubAction)subType, regID, mktType, stockCodes, results, ref resultIDs, recvFunc, -1, isChangeMktType);
        }

        public int SubStockEx(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIDs, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true)
        {
            return Subscribe(subAttribute, subAction, regID, mktType, stockCodes, results, ref resultIDs, recvFunc, connectID, isChangeMktType);
        }

        public int SubStockEx(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string[] prodCodes, int results, ref int[] resultIds, RecvStockInfo recvFunc, bool isChangeMktType = true)
        {
            return Subscribe(subAttribute, subAction, regID, mktType, prodCodes, results, ref resultIds, recvFunc, -1, isChangeMktType);
        }

        public int SubStockEx(byte subType, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIds, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true)
        {
            return Subscribe(SubAttribute.ATTR_DEFAULT, (SubAction)subType, regID, mktType, stockCodes, results, ref resultIds, recvFunc, connectID, isChangeMktType);
        }

        // Market-wide data kinds (interbank, bond, post-close, commodity, remaining amount): the
        // receive functions are kept for the API, which answers whether it carries the kind.
        public int SubYHJHq(SubAction subAction, int mktType, int resultId, RecvYhjHQ recvFunc)
        {
            return SubMarket(HQ_YHJ, subAction, mktType, null, recvFunc);
        }

        public int SubYHJHqByCode(SubAction subAction, string stockCode, int mktType, int resultId, RecvYhjHQ recvFunc)
        {
            return SubMarket(HQ_YHJ, subAction, mktType, new[] { stockCode }, recvFunc);
        }

        public int SubBondQDBJHq(SubAction subAction, int mktType, int resultId, RecvBondQDBJHQ recvFunc)
        {
            return SubMarket(HQ_BOND_QDBJ, subAction, mktType, null, recvFunc);
        }

        public int SubBondGSCJHq(SubAction subAction, int mktType, string[] prodCodes, RecvBondGSCJHQ recvFunc)
        {
            return SubMarket(HQ_BOND_GSCJ, subAction, mktType, prodCodes, recvFunc);
        }

        public int SubNewBondMktOrderHq(SubAction subAction, string[] prodCodes, int mktType, RecvNewBondMktOrderHQ recvFunc)
        {
            return SubMarket(HQ_NEWBOND_ORDER, subAction, mktType, prodCodes, recvFunc);
        }

        public int SubNewBondTransHq(SubAction subAction, string[] prodCodes, int mktType, RecvNewBondTransHQ recvFunc)
        {
            return SubMarket(HQ_NEWBOND_TRANS, subAction, mktType, prodCodes, recvFunc);
        }

        public int SubRemainAmount(SubAction subAction, int mktType, int resultid, RecvRemainAmountHQ recvFunc)
        {
            return SubMarket(HQ_REMAIN_AMOUNT, subAction, mktType, null, recvFunc);
        }

        public int SubCommodityMarket(SubAction subAction, int mktType, int[] lpResultids, RecvHSCommodityMarketHQ recvFunc)
        {
            return SubMarket(HQ_COMMODITY, subAction, mktType, null, recvFunc);
        }

        public int SubHSPostQuoteByMarket(SubAction subAction, int regID, int mktType, int[] lpResultids, RecvHSPostQuoteMarketHQ recvFunc, int connectID)
        {
            return SubMarket(HQ_POST_QUOTE, subAction, mktType, null, recvFunc);
        }

        public H5BondGscjSnapshot GetUhqIGSCJHQ(int mktType, string stockCode)
        {
            return CH5Interface.UhqGetGSCJHQ(ChangeMarketType(mktType, true), stockCode);
        }

        public GsCjHqList GetUhqIGsCjHqList(int mktType)
        {
            return CH5Interface.UhqGetGsCjHqList(ChangeMarketType(mktType, true));
        }

        public GsQdbjHqList GetUhqIGsQdbjHqList(int mktType)
        {
            return CH5Interface.UhqGetGsQdbjHqList(ChangeMarketType(mktType, true));
        }

        public CUhqINewBondHqList GetNewBondHqList(string prodCode, int mktType, string execType)
        {
            return CH5Interface.UhqGetNewBondHqList(prodCode, ChangeMarketType(mktType, true), execType);
        }

        public CUhqINewBondTransHqList GetNewBondTransHqList(string prodCode, int mktType, string execType)
        {
            return CH5Interface.UhqGetNewBondTransHqList(prodCode, ChangeMarketType(mktType, true), execType);
        }

        private int ChangeMarketType(int mktType, bool isChangeMktType)
        {
            ChangeMarketTypeHandler change = this.ChangeMarketTypeEvent;
            return isChangeMktType && change != null ? change(mktType) : mktType;
        }

        /// <summary>
        /// Each push wraps the API's security in a StockInfoAdapter and hands recvFunc the
        /// registration id, the result ids of the push and the connection id.
        /// </summary>
        private unsafe int Subscribe(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string[] codes, int results, ref int[] resultIds, RecvStockInfo recvFunc, int connectID, bool isChangeMktType)
        {
            if (recvFunc == null)
            {
                return (int)H5ErrorNo.SubRecvFuncError;
            }
            if (results < 0 || (results > 0 && (resultIds == null || resultIds.Length < results)))
            {
                return (int)H5ErrorNo.SubEventCountError;
            }
            H5_RECV_FUNCTIONDelegate recv;
            lock (this.recvFunctions)
            {
                // One API function per receive function, so a later cancel or overwrite reaches
                // the subscriptions it made.
                if (!this.recvFunctions.TryGetValue(recvFunc, out recv))
                {
                    recv = (id, info, count, fields, connect) =>
                    {
                        int[] ids = new int[count < 0 ? 0 : count];
                        for (int i = 0; i < ids.Length; i++)
                        {
                            ids[i] = fields[i];
                        }
                        try
                        {
                            return recvFunc(new StockInfoAdapter(info), id, ids.Length, ref ids, connect);
                        }
                        catch (System.Exception e)
                        {
                            System.Action<QUABERIX.Common.Models.QuoteParsingException> report = parsingExceptionOccurred;
                            if (report == null)
                            {
                                throw;
                            }
                            report(new QUABERIX.Common.Models.QuoteParsingException
                            {
                                ProdCode = info.GetInItInfo().GetStockCode(),
                                ResultId = ids.Length > 0 ? ids[0] : 0,
                                Exception = e
                            });
                            return -1;
                        }
                    };
                    this.recvFunctions.Add(recvFunc, recv);
                }
            }
            return CH5Interface.SubStock((int)subAttribute, (int)subAction, regID, ChangeMarketType(mktType, isChangeMktType), codes, results, resultIds, recv, connectID);
        }

        private int SubMarket(int hqKind, SubAction subAction, int mktType, string[] codes, object recvFunc)
        {
            if (recvFunc == null)
            {
                return (int)H5ErrorNo.SubRecvFuncError;
            }
            Keep(recvFunc);
            return CH5Interface.SubMarketHq(hqKind, (int)subAction, ChangeMarketType(mktType, true), codes);
        }

        private void Keep(object d)
        {
            lock (this.keptDelegates)
            {
                if (!this.keptDelegates.Contains(d))
                {
                    this.keptDelegates.Add(d);
                }
            }
        }

    }
}
