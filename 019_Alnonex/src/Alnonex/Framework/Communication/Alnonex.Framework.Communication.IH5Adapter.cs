/*
 * Defines the adapter over the h5apiCharp API. It covers license authorisation, initialisation
 * from a config file, connection and address management, snapshot and list queries, and
 * subscriptions that deliver data through the delegates declared with it. Most operations return
 * an int. Several overloads differ only in whether they take a connection id, and market-related
 * calls carry an isChangeMktType flag.
 */
namespace Alnonex.Framework.Communication
{
    using System.Collections.Generic;

    public interface IH5Adapter
    {
        /// <summary>
        /// Takes a license file path and an expiry callback of type ExpireEventHandler.
        /// </summary>
        int AuthorizeApi(string licenseFile, ExpireEventHandler onExpire);
        /// <summary>
        /// Tests the whole address list against one shared timeout. It returns a ConnectTestResult
        /// list rather than an int status.
        /// </summary>
        List<ConnectTestResult> ConnectTest(List<SvrAddress> svrAddresses, int iTimeout);
        h5apiCharp.H5BondGscjSnapshot GetUhqIGSCJHQ(int mktType, string stockCode);
        h5apiCharp.GsCjHqList GetUhqIGsCjHqList(int mktType);
        h5apiCharp.GsQdbjHqList GetUhqIGsQdbjHqList(int mktType);
        h5apiCharp.CUhqINewBondHqList GetNewBondHqList(string prodCode, int mktType, string execType);
        h5apiCharp.CUhqINewBondTransHqList GetNewBondTransHqList(string prodCode, int mktType, string execType);
        /// <summary>
        /// Returns an IRealTimeEX, which GetRealTimeEx takes as its first argument. The type is
        /// IDisposable, so whoever creates it should dispose of it.
        /// </summary>
        IRealTimeEX CreatRealTimeEX();
        /// <summary>
        /// Address changes are keyed by connection id. ChangeConnAddress and SwitchConnAddress also
        /// take an address id within that connection.
        /// </summary>
        int AddConnAddress(int iConnectID, string ipAddress, int iPort);
        int ChangeConnAddress(int iConnectID, int iAddressID, string ipAddress, int iPort);
        int GetConnectInfoCount();
        ConnectInfo GetConnectInfo(int index);
        /// <summary>
        /// iStockCount is passed beside the lpStockCodes array instead of being read from the
        /// array's length.
        /// </summary>
        int GetRealTimeEx(IRealTimeEX lpRealTimeEX, int iMktType, int iStockCount, string[] lpStockCodes, int iResultid);
        /// <summary>
        /// isChangeMktType defaults to true here and on every other method that has the parameter.
        /// </summary>
        IStockInfo GetStockInfo(int mktType, string stkCode, bool isChangeMktType = true);
        /// <summary>
        /// errno is passed by ref alongside the returned overview, which gives the caller an error
        /// number as well as the result object.
        /// </summary>
        IMarketOverview GetSupportMarketInfo(int mktType, int timeOut, ref int errno, bool isChangeMktType = true);
        /// <summary>
        /// There are three InitApi overloads: the config file alone, with a market status callback,
        /// and with the callback plus a timeout.
        /// </summary>
        int InitApi(string cfgFile, MarketEventHandler mktStatusFunc, int timeOut);
        int InitApi(string cfgFile, MarketEventHandler mktStatusFunc);
        int InitApi(string cfgFile);
        /// <summary>
        /// These method names match the APT_LEVEL2_USER_INFO and APT_CODE_SWITCH_INFO values of
        /// EnumApiParamType.
        /// </summary>
        int SetLevel2UserInfo(string userName, string Password);
        int SetCodeSwitchInfo(string codeSwitchFilePath);
        /// <summary>
        /// SubStock and SubStockEx each have four overloads. Each takes either a raw byte subType
        /// or a SubAttribute and SubAction pair, with or without connectID. The Ex forms take an
        /// array of codes instead of one, and every form passes the result ids by ref.
        /// </summary>
        int SubStock(byte subType, int regID, int mktType, string stockCode, int results, ref int[] resultIds, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true);
        /// <summary>
        /// YHJ subscriptions are keyed by market and result id, or by one stock code through
        /// SubYHJHqByCode. SubAction selects cancel, add or over.
        /// </summary>
        int SubYHJHq(SubAction subAction, int mktType, int resultId, RecvYhjHQ recvFunc);
        int SubYHJHqByCode(SubAction subAction, string stockCode, int mktType, int resultId, RecvYhjHQ recvFunc);
        int SubStock(byte subType, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true);
        int SubStock(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true);
        int SubStock(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string stockCode, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true);
        int SubStockEx(byte subType, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIDs, RecvStockInfo recvFunc, bool isChangeMktType = true);
        int SubStockEx(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIDs, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true);
        int SubStockEx(SubAttribute subAttribute, SubAction subAction, int regID, int mktType, string[] prodCodes, int results, ref int[] resultIds, RecvStockInfo recvFunc, bool isChangeMktType = true);
        int SubStockEx(byte subType, int regID, int mktType, string[] stockCodes, int results, ref int[] resultIds, RecvStockInfo recvFunc, int connectID, bool isChangeMktType = true);
        /// <summary>
        /// The bond subscriptions use different keys. QDBJ and remaining amount take one result id,
        /// while GSCJ and the two new bond feeds take product code arrays, with mktType placed
        /// differently in each signature.
        /// </summary>
        int SubBondQDBJHq(SubAction subAction, int mktType, int resultId, RecvBondQDBJHQ recvFunc);
        int SubBondGSCJHq(SubAction subAction, int mktType, string[] prodCodes, RecvBondGSCJHQ recvFunc);
        int SubNewBondMktOrderHq(SubAction subAction, string[] prodCodes, int mktType, RecvNewBondMktOrderHQ recvFunc);
        int SubNewBondTransHq(SubAction subAction, string[] prodCodes, int mktType, RecvNewBondTransHQ recvFunc);
        int SubRemainAmount(SubAction subAction, int mktType, int resultid, RecvRemainAmountHQ recvFunc);
        /// <summary>
        /// Commodity and post-quote subscriptions take arrays of result ids. Only the post-quote
        /// one also takes regID and connectID.
        /// </summary>
        int SubCommodityMarket(SubAction subAction, int mktType, int[] lpResultids, RecvHSCommodityMarketHQ recvFunc);
        int SubHSPostQuoteByMarket(SubAction subAction, int regID, int mktType, int[] lpResultids, RecvHSPostQuoteMarketHQ recvFunc, int connectID);
        int SwitchConnAddress(int iConnectID, int iAddressID);
        int UnInitApi();

        /// <summary>
        /// A read-write slot for the ChangeMarketTypeHandler, which takes a source market type and
        /// returns an int.
        /// </summary>
        ChangeMarketTypeHandler ChangeMarketTypeEvent { get; set; }
    }
}
