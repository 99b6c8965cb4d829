/*
 * Adds request methods to the partial SdkQuoteAdapter that fetch static files, user and market
 * authorization, underlying codes, ex-right data, F10 index and text, and product properties
 * through the H5 SDK. Each method gets a session from FindSession, builds a message with
 * CreateMessage, sends it with a blocking SyncCall, and maps the numbered response items onto
 * model objects. Both the request and the response messages are disposed after use. Any
 * H5SessionException from the call is rethrown as a QuoteAdapterException. A separate helper loads
 * product snapshots for a market, and it reuses or refills the market snapshot cache in
 * CachedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections;
using System.Text;
using System.Runtime.CompilerServices;
using QUABERIX.Common.Models;
using Alnonex.H5.SDK;


namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    #region"SdkQuoteAdapter的代码"

    public partial class SdkQuoteAdapter : QUABERIX.Adapter.Quote.VirtualQuoteBase
    {
        #region"SdkQuoteAdapter的方法"



        /// <summary>
        /// Returns the product snapshots for the product and market in c. It serves them from
        /// CachedData when a non-empty snapshot is already stored, and otherwise rebuilds the
        /// snapshot through Sort and caches it. Callers always get a new list, so changing that
        /// list leaves the cached bag unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<QuoteSnapshot> LoadProductSnapshots(QuoteCode c)
        {
            // The cache key joins the product code, the adapter tag and the market code. The same
            // product code in two markets therefore gets two separate cache entries.
            string hashKey = c.ProdCode + Consts.__TAG_QuoteAdapter + c.MarketCode;
            // The cache is read only when HasGetProductList reports the market code. Otherwise
            // execution falls straight through to a fresh load.
            if (this.CachedData.HasGetProductList(c.MarketCode))
            {
                MarketSnap cachedSnap = this.CachedData.GetMarketSnap(hashKey);
                // A snapshot that is missing or has an empty ProductGrp counts as not cached. The
                // code then reloads and overwrites that entry below.
                if (cachedSnap != null && cachedSnap.ProductGrp.Count > 0)
                {
                    return cachedSnap.ProductGrp.ToList();
                }
            }

            MarketSnap snap = new MarketSnap();
            snap.MicAbbr = c.MarketCode;

            // Fetches every product (ALLPROD) through Sort, passing 0, 10000 and ascending order.
            // ConcurrentBag does not keep insertion order, so items read back from the bag may not
            // follow the order Sort returned.
            snap.ProductGrp = new ConcurrentBag<QuoteSnapshot>( Sort(c.ProdCode, c.MarketCode, QUABERIX.QuoteAdapter.H5SdkImpl.QueryCondition.ALLPROD, 0, 10000, SortType.ASC));
            foreach(var q in snap.ProductGrp)
            {
                // Each snapshot gets its market name before the snapshot is stored, so later cache
                // hits return entries whose MarketName is already filled.
                q.MarketName = GetMarketNameByCode(q.MarketCode);
            }
            // The key is registered and the snapshot stored only after it is fully built. A reader
            // that finds the key therefore sees the named product list.
            this.CachedData.AddGetProductListMarket(hashKey);
            this.CachedData.AddOrUpdateMarketSnap(hashKey, snap);
            // ToList copies the bag's current contents into a new list for the caller.
            return snap.ProductGrp.ToList();
        }

        /// <summary>
        /// Requests a static file, or a slice of one. Optional fields are added to the message only
        /// when their argument differs from its default. The method returns null when the response
        /// has no body, and otherwise returns a StaticFileInfo whose fields are read back from the
        /// response, including the file content in OriginalData.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        #region"http行情获取方法"

        public override StaticFileInfo GetStaticFile(FileType fileType, string fileName = "", int crc = -1, long fileOffset = -1, int fileLength = -1)
        {
            StaticFileInfo SFI = null;
            // The session is found with an empty first argument and "3510". The same pattern, with
            // a different second value, is used by each request method in this file that takes no
            // market argument.
            ISession session = FindSession("", "3510");
            IHsCommMessage msg = session.CreateMessage(3, 2001, 0);
            IHsCommTagItem item = msg.GetItem(20011);
            item.SetInt32((uint)fileType);
            // An empty or null fileName omits item 16001, so only the file type is sent.
            if (!string.IsNullOrEmpty(fileName))
            {
                item = msg.GetItem(16001);
                item.SetString(fileName);
            }
            // The sentinels are -1, so zero is a real value. For example, crc = 0 sends 0 in item
            // 20015, while crc = -1 leaves the item out. The same rule holds for the offset and
            // the length.
            if (crc > -1)
            {
                item = msg.GetItem(20015);
                item.SetInt32((uint)crc);
            }
            if (fileOffset > -1)
            {
                item = msg.GetItem(20012);
                item.SetInt64((ulong)fileOffset);
            }
            if (fileLength > -1)
            {
                item = msg.GetItem(20013);
                item.SetInt32((uint)fileLength);
            }

            IHsCommMessage outMsg = null;
            try
            {
                // This blocks until the reply arrives or the timeout of 15000 passes. Only
                // H5SessionException is caught here, so any other exception leaves the method with
                // msg not disposed.
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                string strMethodName = "SdkQuoteAdapter::GetStaticFile";
                string strLog = string.Format("GetStaticFile occur exception, the ErrorNo is {0} and ErrorInfo is {1}", e.ErrorNo, e.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(strLog, strMethodName);
                // outMsg was never assigned on this path, so only the request message needs
                // disposing before the rethrow.
                msg.Dispose();

                // The SDK error number and text are kept, and the original exception is the inner
                // exception, so callers can catch one adapter exception type.
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {
                IRecord responseInfoRec = outMsg.GetBody();
                // Returning here still runs the finally block, so both messages are disposed even
                // when the result is null.
                if (responseInfoRec == null)
                {
                    return SFI;
                }

                SFI = new StaticFileInfo();
                SFI.CRC = (int)responseInfoRec.GetItem(20015).GetInt32(0);
                SFI.ErrorNo = (int)responseInfoRec.GetItem(20016).GetInt32(0);
                SFI.FileLength = (int)responseInfoRec.GetItem(20013).GetInt32(0);
                SFI.FileName = responseInfoRec.GetItem(16001).GetString(0);
                SFI.FileOffset = (long)responseInfoRec.GetItem(20012).GetInt64(0);
                SFI.FileType = (FileType)responseInfoRec.GetItem(20011).GetInt32(0);
                //现在一个接口要支持GB18030和UTF8的编码，以系统或品种列表作为GB18030
                if ("systemdict.xml" == fileName)
                {
                    // This applies only when the requested fileName is exactly "systemdict.xml",
                    // with the case matching. The raw bytes of item 96 are converted from GB18030
                    // to UTF-8 and then decoded. The resulting string carries the same characters
                    // the GB18030 bytes encode.
                    byte[] bytes = Encoding.Convert(Encoding.GetEncoding("GB18030"), Encoding.GetEncoding("UTF-8"), responseInfoRec.GetItem(96).GetRawData(0));

                    SFI.OriginalData = Encoding.UTF8.GetString(bytes);

                }
                else
                {
                    // For every other file, item 96 is read directly as a string with the SDK's
                    // own decoding.
                    SFI.OriginalData = responseInfoRec.GetItem(96).GetString(0);
                }

            }
            finally
            {
                // The response and then the request are disposed whether mapping succeeded,
                // returned early or threw.
                outMsg.Dispose();
                outMsg = null;

                msg.Dispose();
                msg = null;
            }
            return SFI;
        }

        /// <summary>
        /// Sends a request with no parameters and returns item 1095 of the response body as the
        /// user authorization string. It returns null when the body is absent, and session failures
        /// become QuoteAdapterException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取用户认证信息
        /// </summary>
        /// <returns></returns>
        public override string GetUserAuth()
        {
            string userAuth = null;
            ISession session = FindSession("", "3511");
            IHsCommMessage msg = session.CreateMessage(3, 1010, 0);
            IHsCommMessage outMsg = null;

            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                string strMethodName = "SdkQuoteAdapter::GetUserAuth";
                string strLog = string.Format("GetUserAuth occur exception, the ErrorNo is {0} and ErrorInfo is {1}", e.ErrorNo, e.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(strLog, strMethodName);
                msg.Dispose();

                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {
                IRecord responseInfoRec = outMsg.GetBody();
                if (responseInfoRec == null)
                {
                    return userAuth;
                }

                // Only the first value (index 0) of item 1095 is read.
                userAuth = responseInfoRec.GetItem(1095).GetString(0);
            }
            finally
            {
                outMsg.Dispose();
                outMsg = null;

                msg.Dispose();
                msg = null;
            }
            return userAuth;
        }

        /// <summary>
        /// Unlike the other requests in this file, the session here is found by the market code
        /// itself. The check is then delegated to the overload that takes a session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 判断是否拥有某市场的权限
        /// </summary>
        /// <param name="mic"></param>
        /// <returns></returns>
        public override bool HasMarketAuth(string mic)
        {
            ISession session = FindSession(mic, "3605");
            return HasMarketAuth(session, mic);
        }

        /// <summary>
        /// Sends the market code in one record of group 30065 and reads back the market the server
        /// echoes in the same group. The result is false only when that echoed value is the literal
        /// string "NULL". This call uses a 10000 timeout.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasMarketAuth(ISession session, string mkt)
        {
            IHsCommMessage msg = session.CreateMessage(3, 2002, 0);
            // Exactly one record is added, so the reply is read from its first record only.
            msg.SetGroup(30065).AddRecord().GetItem(20018).SetString(mkt);

            // The input value is the fallback, so a reply without group 30065 or with no records
            // keeps the market as sent. That case counts as authorized unless mkt itself is
            // "NULL".
            string market = mkt;

            IHsCommMessage respMsg = null;
            try
            {
                respMsg = session.SyncCall(msg, 10000); //- 验证权限
            }
            catch (H5SessionException e)
            {
                string strMethodName = "SdkQuoteAdapter::HasMarketAuth";
                string strLog = string.Format("HasMarketAuth occur exception, the ErrorNo is {0} and ErrorInfo is {1}", e.ErrorNo, e.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(strLog, strMethodName);
                msg.Dispose();

                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            IGroup gp = respMsg.GetGroup(30065);

            // Only record 0 is consulted, and any further records in the reply are ignored.
            if (gp != null && gp.RecordCount > 0)
            {
                market = gp.GetRecord(0).GetItem(20018).GetString(0);
            }

            msg.Dispose();
            respMsg.Dispose();

            msg = null;
            respMsg = null;

            // For example, sending "XSHG" and receiving "NULL" returns false, while receiving
            // "XSHG" or receiving no group returns true. The comparison is ordinal and
            // case-sensitive, so "null" would return true.
            if (market == "NULL")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sends a request with no parameters and searches group 20052 of the reply for the record
        /// whose item 20018 equals market. The market's flag counts as enabled only when item 55256
        /// of that record is 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckProductEnabled(ISession session, string market)
        {
            // No market is put into the request, so the server's whole list comes back and the
            // filtering happens on the client.
            IHsCommMessage msg = session.CreateMessage(3, 1012, 0);
            bool tradeStatus = false;

            IHsCommMessage respMsg = null;
            try
            {
                respMsg = session.SyncCall(msg, 10000); //- 获取市场交易状态
            }
            catch (H5SessionException e)
            {
                string strMethodName = "SdkQuoteAdapter::HasMarketAuth";
                string strLog = string.Format("HasMarketAuth occur exception, the ErrorNo is {0} and ErrorInfo is {1}", e.ErrorNo, e.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(strLog, strMethodName);
                msg.Dispose();

                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            IGroup gp = respMsg.GetGroup(20052);

            if (gp != null && gp.RecordCount > 0)
            {
                for (int i = 0; i < gp.RecordCount; i++)
                {
                    IRecord rec = gp.GetRecord(i);
                    // The first matching record decides the result, and the break skips any
                    // duplicates. When no record matches, or the group is missing, the result
                    // stays false.
                    if (rec.GetItem(20018).GetString(0) == market)
                    {
                        // Any value other than 1, including 0 or a negative number, yields false.
                        tradeStatus = (rec.GetItem(55256).GetInt32(0) == 1);//- 市场交易状态
                        break;
                    }
                }

            }

            msg.Dispose();
            respMsg.Dispose();

            msg = null;
            respMsg = null;

            return tradeStatus;
        }

        /// <summary>
        /// Looks up the underlying instruments for a batch of quote codes in one request. The
        /// result holds one UnderlyingCodeGroup per product record returned, each with its nested
        /// UnderlyingCodeInfo entries. It returns null when the input is null or empty or when the
        /// reply lacks group 20030.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取证券代码所有标的资产代码
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        public override IList<UnderlyingCodeGroup> GetUnderlyingCode(List<QuoteCode> quoteCodes)
        {
            // This returns before any session is looked up, so an empty batch costs no network
            // call.
            if (quoteCodes == null || quoteCodes.Count <= 0)
            {
                return null;
            }
            IList<UnderlyingCodeGroup> underlyingCodeGroupArray = null;
            ISession session = FindSession("", "3512");
            IHsCommMessage msg = session.CreateMessage(3, 2004, 0);
            IGroup prodGroup = msg.SetGroup(20030);
            // Each QuoteCode becomes one record in group 20030, holding its product code and its
            // market code as the type code, in list order.
            quoteCodes.ForEach((q) => { IRecord spotsRec = prodGroup.AddRecord(); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_PROD_CODE).SetString(q.ProdCode); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_HQ_TYPE_CODE).SetString(q.MarketCode); });

            IHsCommMessage outMsg = null;
            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                // Unlike GetStaticFile, failures here are not logged. They are only disposed and
                // rethrown as QuoteAdapterException.
                msg.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {
                IGroup responseInfoGp = outMsg.GetGroup(20030);
                // A missing group gives null, but a group with zero records gives an empty list.
                // Callers must handle both results.
                if (responseInfoGp == null)
                {
                    return null;
                }
                underlyingCodeGroupArray = new List<UnderlyingCodeGroup>();

                IRecord responseInfoRec = null;
                for (int i = 0; i < responseInfoGp.RecordCount; i++)
                {
                    responseInfoRec = responseInfoGp.GetRecord(i);
                    if (responseInfoRec != null)
                    {
                        UnderlyingCodeGroup underlyingCodeGroup = new UnderlyingCodeGroup();
                        underlyingCodeGroup.HqTypeCode = responseInfoRec.GetItem(167).GetString(0);
                        underlyingCodeGroup.ProdCode = responseInfoRec.GetItem(48).GetString(0);

                        IGroup underlyingCodeInfoGp = responseInfoRec.GetGroup(20117);
                        if (underlyingCodeInfoGp != null)
                        {
                            IRecord underlyingCodeInfoRec = null;
                            for (int j = 0; j < underlyingCodeInfoGp.RecordCount; j++)
                            {
                                underlyingCodeInfoRec = underlyingCodeInfoGp.GetRecord(j);
                                if (underlyingCodeInfoRec != null)
                                {
                                    UnderlyingCodeInfo underlyingCodeInfo = new UnderlyingCodeInfo();
                                    underlyingCodeInfo.UnderlyingType = (UnderlyingType)underlyingCodeInfoRec.GetItem(20116).GetInt32(0);
                                    underlyingCodeInfo.Underlying = underlyingCodeInfoRec.GetItem(20101).GetString(0);
                                    underlyingCodeInfo.HqTypeCode = underlyingCodeInfoRec.GetItem(167).GetString(0);
                                    underlyingCodeInfo.ProName = underlyingCodeInfoRec.GetItem(55).GetString(0);
                                    underlyingCodeInfo.ExerciseDate = (int)underlyingCodeInfoRec.GetItem(20102).GetInt32(0);
                                    // The 64-bit integer is converted to decimal as is, with no
                                    // scaling. For example, a raw value of 12500 becomes 12500m.
                                    underlyingCodeInfo.ExercisePrice = Convert.ToDecimal((long)underlyingCodeInfoRec.GetItem(20103).GetInt64(0));
                                    underlyingCodeInfo.ExerciseType = underlyingCodeInfoRec.GetItem(20106).GetString(0);
                                    underlyingCodeInfo.CallPut = underlyingCodeInfoRec.GetItem(20107).GetString(0);
                                    underlyingCodeInfo.EndTradeDate = (int)underlyingCodeInfoRec.GetItem(20109).GetInt32(0);
                                    underlyingCodeInfo.ExpireDate = (int)underlyingCodeInfoRec.GetItem(20110).GetInt32(0);
                                    underlyingCodeGroup.UnderlyingCodeArray.Add(underlyingCodeInfo);
                                }
                            }

                            // Adding happens inside the nested-group check, so a product record
                            // whose reply has no group 20117 is left out of the result entirely.
                            underlyingCodeGroupArray.Add(underlyingCodeGroup);
                        }
                    }
                }
            }
            finally
            {
                outMsg.Dispose();
                outMsg = null;
                msg.Dispose();
                msg = null;
            }
            return underlyingCodeGroupArray;
        }

        /// <summary>
        /// Fetches ex-right records for a batch of quote codes using the same request shape as
        /// GetUnderlyingCode. Each product record in the reply becomes an ExeRightGroup whose
        /// ExeRightInfoArray is filled from nested group 20118. Null or empty input, or a reply
        /// without group 20030, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取除权信息
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        public override IList<ExeRightGroup> GetExeRights(List<QuoteCode> quoteCodes)
        {
            if (quoteCodes == null || quoteCodes.Count <= 0)
            {
                return null;
            }
            IList<ExeRightGroup> exerightGroupArray = null;
            ISession session = FindSession("", "3513");
            IHsCommMessage msg = session.CreateMessage(3, 2005, 0);
            IGroup prodGroup = msg.SetGroup(20030);
            // One record per QuoteCode is added, with the product code and the market code as the
            // type code.
            quoteCodes.ForEach((q) => { IRecord spotsRec = prodGroup.AddRecord(); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_PROD_CODE).SetString(q.ProdCode); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_HQ_TYPE_CODE).SetString(q.MarketCode); });


            IHsCommMessage outMsg = null;
            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                msg.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {

                IGroup responseInfoGp = outMsg.GetGroup(20030);
                if (responseInfoGp == null)
                {
                    return null;
                }
                exerightGroupArray = new List<ExeRightGroup>();

                IRecord responseInfoRec = null;
                for (int i = 0; i < responseInfoGp.RecordCount; i++)
                {
                    responseInfoRec = responseInfoGp.GetRecord(i);
                    if (responseInfoRec != null)
                    {
                        ExeRightGroup exerightGroup = new ExeRightGroup();
                        exerightGroup.HqTypeCode = responseInfoRec.GetItem(167).GetString(0);
                        exerightGroup.ProdCode = responseInfoRec.GetItem(48).GetString(0);

                        // A product record without group 20118 is not added, so the result can
                        // hold fewer groups than codes requested.
                        IGroup exeRightInfoGp = responseInfoRec.GetGroup(20118);
                        if (exeRightInfoGp != null)
                        {
                            IRecord exerightinfoRec = null;
                            for (int j = 0; j < exeRightInfoGp.RecordCount; j++)
                            {
                                exerightinfoRec = exeRightInfoGp.GetRecord(j);
                                if (exerightinfoRec != null)
                                {
                                    ExeRightInfo exerightinfo = new ExeRightInfo();
                                    exerightinfo.Date = (int)exerightinfoRec.GetItem(20041).GetInt32(0);
                                    exerightinfo.AllottedPS = (int)exerightinfoRec.GetItem(51).GetInt32(0);
                                    exerightinfo.RationedPS = (int)exerightinfoRec.GetItem(52).GetInt32(0);
                                    // The price and both B factors are raw 64-bit integers widened
                                    // to decimal without scaling, while the A factors are kept as
                                    // strings.
                                    exerightinfo.RationedPX = Convert.ToDecimal((long)exerightinfoRec.GetItem(53).GetInt64(0));
                                    exerightinfo.BonusPS = (int)exerightinfoRec.GetItem(54).GetInt32(0);
                                    exerightinfo.ExerForwardA = exerightinfoRec.GetItem(20294).GetString(0);
                                    exerightinfo.ExerForwardB = Convert.ToDecimal((long)exerightinfoRec.GetItem(20295).GetInt64(0));
                                    exerightinfo.ExerBackwardA = exerightinfoRec.GetItem(20296).GetString(0);
                                    exerightinfo.ExerBackwardB = Convert.ToDecimal((long)exerightinfoRec.GetItem(20297).GetInt64(0));
                                    exerightGroup.ExeRightInfoArray.Add(exerightinfo);
                                }
                            }

                            exerightGroupArray.Add(exerightGroup);
                        }
                    }
                }
            }
            finally
            {
                outMsg.Dispose();
                outMsg = null;
                msg.Dispose();
                msg = null;
            }
            return exerightGroupArray;
        }

        /// <summary>
        /// Requests the F10 index list for one product and returns its header fields, the CRC, and
        /// one F10IndexInfo per record of group 20137. It returns null when either code is empty or
        /// the reply has no body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取资讯索引
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="hqTypeCode"></param>
        /// <param name="fileType"></param>
        /// <param name="crc"></param>
        /// <returns></returns>
        public override F10IndexGroup GetF10Index(string prodCode, string hqTypeCode, FileType fileType, int crc = -1)
        {
            if (String.IsNullOrEmpty(prodCode) || String.IsNullOrEmpty(hqTypeCode))
            {
                return null;
            }

            F10IndexGroup resultF10IndexGroup = null;
            ISession session = FindSession("", "3514");
            IHsCommMessage msg = session.CreateMessage(3, 2006, 0);
            msg.GetItem(48).SetString(prodCode);
            msg.GetItem(167).SetString(hqTypeCode);
            msg.GetItem(20149).SetInt32((uint)fileType);
            // A crc of -1 omits item 20015, and 0 or above is sent as an unsigned value.
            if (crc > -1)
            {
                msg.GetItem(20015).SetInt32((uint)crc);
            }


            IHsCommMessage outMsg = null;
            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                msg.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {

                IRecord responseInfoRec = outMsg.GetBody();
                if (responseInfoRec == null)
                {
                    return null;
                }
                resultF10IndexGroup = new F10IndexGroup();
                resultF10IndexGroup.ProdCode = responseInfoRec.GetItem(48).GetString(0);
                resultF10IndexGroup.HqTypeCode = responseInfoRec.GetItem(167).GetString(0);
                resultF10IndexGroup.CRC = (int)responseInfoRec.GetItem(20015).GetInt32(0);

                // Without the index group the header-only result is returned with an empty
                // F10IndexArray, not null. The finally block still disposes both messages.
                IGroup responseInfoGp = responseInfoRec.GetGroup(20137);
                if (responseInfoGp == null)
                {
                    return resultF10IndexGroup;
                }

                IRecord record = null;
                for (int i = 0; i < responseInfoGp.RecordCount; i++)
                {
                    record = responseInfoGp.GetRecord(i);
                    if (record != null)
                    {
                        F10IndexInfo f10IndexInfo = new F10IndexInfo();
                        f10IndexInfo.F10FilePK = (long)record.GetItem(20145).GetInt64(0);
                        f10IndexInfo.F10Title = record.GetItem(20144).GetString(0);
                        // The group is read as an 8-bit item and widened to int.
                        f10IndexInfo.F10Group = Convert.ToInt32(record.GetItem(20138).GetInt8(0));
                        resultF10IndexGroup.F10IndexArray.Add(f10IndexInfo);
                    }
                }
            }
            finally
            {
                outMsg.Dispose();
                outMsg = null;
                msg.Dispose();
                msg = null;
            }
            return resultF10IndexGroup;
        }

        /// <summary>
        /// Requests F10 text for one product. When f10group is given, only the listed entries are
        /// requested, identified by the F10FilePK values that GetF10Index produces. It returns null
        /// for empty codes or a missing body, and returns a header-only result when group 20148 is
        /// absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取资讯数据
        /// </summary>
        /// <param name="prodCode"></param>
        /// <param name="hqType"></param>
        /// <param name="fileType"></param>
        /// <param name="f10group"></param>
        /// <returns></returns>
        public override F10TXTGroup GetF10Txt(string prodCode, string hqType, FileType fileType, List<F10IndexInfo> f10group = null)
        {
            if (String.IsNullOrEmpty(prodCode) || string.IsNullOrEmpty(hqType))
            {
                return null;
            }

            F10TXTGroup resultF10TXTGroup = null;
            ISession session = FindSession("", "3515");
            IHsCommMessage msg = session.CreateMessage(3, 2007, 0);
            msg.GetItem(48).SetString(prodCode);
            msg.GetItem(167).SetString(hqType);
            msg.GetItem(20149).SetInt32((uint)fileType);

            // With a null or empty list, group 20147 is not sent at all, so the server receives
            // only the product, type code and file type.
            if (f10group != null && f10group.Count > 0)
            {
                IGroup requstGroup = msg.SetGroup(20147);
                f10group.ForEach((f) => { IRecord record = requstGroup.AddRecord(); record.GetItem(FieldType.FIELD_TYPE_SL_ID).SetInt64((ulong)f.F10FilePK); });
            }

            IHsCommMessage outMsg = null;
            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                msg.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {

                IRecord responseInfoRec = outMsg.GetBody();
                if (responseInfoRec == null)
                {
                    return null;
                }
                resultF10TXTGroup = new F10TXTGroup();
                resultF10TXTGroup.ProdCode = responseInfoRec.GetItem(48).GetString(0);
                resultF10TXTGroup.HqTypeCode = responseInfoRec.GetItem(167).GetString(0);

                // A missing text group returns the header with an empty F10TXTArray.
                IGroup responseInfoGp = responseInfoRec.GetGroup(20148);
                if (responseInfoGp == null)
                {
                    return resultF10TXTGroup;
                }

                IRecord record = null;
                for (int i = 0; i < responseInfoGp.RecordCount; i++)
                {
                    record = responseInfoGp.GetRecord(i);
                    if (record != null)
                    {
                        F10TXT f10txt = new F10TXT();
                        f10txt.Date = (int)record.GetItem(20145).GetInt32(0);
                        f10txt.Time = (int)record.GetItem(20146).GetInt32(0);
                        f10txt.F10FilePK = (long)record.GetItem(20145).GetInt64(0);
                        f10txt.F10Title = record.GetItem(20144).GetString(0);
                        f10txt.F10Market = Convert.ToInt32(record.GetItem(20139).GetInt8(0));
                        f10txt.F10Group = Convert.ToInt32(record.GetItem(20138).GetInt8(0));
                        f10txt.ErrorNo = (int)record.GetItem(20016).GetInt32(0);
                        f10txt.OriginalData = record.GetItem(96).GetString(0);
                        resultF10TXTGroup.F10TXTArray.Add(f10txt);
                    }
                }
            }
            finally
            {
                outMsg.Dispose();
                outMsg = null;
                msg.Dispose();
                msg = null;
            }
            return resultF10TXTGroup;
        }

        /// <summary>
        /// Fetches the full property record for each quote code in one batch request. Each record
        /// of response group 20030 is mapped to a CodeProperty. Null or empty input, or a reply
        /// without that group, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 获取品种属性
        /// </summary>
        /// <param name="quoteCodes"></param>
        /// <returns></returns>
        public override IList<CodeProperty> GetCodeProperty(List<QuoteCode> quoteCodes)
        {
            if (quoteCodes == null || quoteCodes.Count <= 0)
            {
                return null;
            }
            IList<CodeProperty> codePropertyArray = null;
            ISession session = FindSession("", "3516");
            IHsCommMessage msg = session.CreateMessage(3, 2008, 0);
            IGroup prodGroup = msg.SetGroup(20030);
            // Each code adds one request record with the product code and the market code as the
            // type code.
            quoteCodes.ForEach((q) => { IRecord spotsRec = prodGroup.AddRecord(); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_PROD_CODE).SetString(q.ProdCode); spotsRec.GetItem(FieldType.FIELD_TYPE_SC_HQ_TYPE_CODE).SetString(q.MarketCode); });

            IHsCommMessage outMsg = null;
            try
            {
                outMsg = session.SyncCall(msg, 15000);
            }
            catch (H5SessionException e)
            {
                msg.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(e.ErrorNo, e.ErrorInfo, e);
            }

            try
            {
                IGroup responseInfoGp = outMsg.GetGroup(20030);
                IRecord responseInfoRec = outMsg.GetBody();
                // Only the group decides between null and a list. The body read just above does
                // not affect the result.
                if (responseInfoGp == null)
                {
                    return null;
                }
                codePropertyArray = new List<CodeProperty>();

                IRecord record = null;
                for (int i = 0; i < responseInfoGp.RecordCount; i++)
                {
                    record = responseInfoGp.GetRecord(i);
                    if (record != null)
                    {
                        CodeProperty codeProperty = new CodeProperty();
                        codeProperty.ProdCode = record.GetItem(48).GetString(0);
                        codeProperty.ProdName = record.GetItem(55).GetString(0);
                        codeProperty.HqTypeCode = record.GetItem(167).GetString(0);
                        codeProperty.SymbolDetail = record.GetItem(20177).GetString(0);
                        codeProperty.Enable = (int)record.GetItem(20159).GetInt32(0);
                        codeProperty.CanTrade = (int)record.GetItem(20160).GetInt32(0);
                        codeProperty.MoneyType = record.GetItem(20032).GetString(0);
                        codeProperty.PriceScaleUnit = record.GetItem(20173).GetString(0);
                        codeProperty.MinMove = (int)record.GetItem(20174).GetInt32(0);
                        codeProperty.BigPointValue = (int)record.GetItem(20175).GetInt32(0);
                        codeProperty.BidAskDepth = (int)record.GetItem(20176).GetInt32(0);
                        codeProperty.SharesPerHand = (int)record.GetItem(72).GetInt32(0);
                        codeProperty.MaxMarketOrderVolume = (int)record.GetItem(20161).GetInt32(0);
                        codeProperty.LimitMarketOrderVolume = (int)record.GetItem(20162).GetInt32(0);
                        codeProperty.MaxLimitShares = (int)record.GetItem(20163).GetInt32(0);
                        codeProperty.MarginRate = record.GetItem(20164).GetString(0);
                        codeProperty.MarginModel = (int)record.GetItem(20165).GetInt32(0);
                        codeProperty.CodeType = (int)record.GetItem(20166).GetInt32(0);
                        codeProperty.RelativeCode = record.GetItem(20156).GetString(0);
                        codeProperty.ContractYear = (int)record.GetItem(20167).GetInt32(0);
                        codeProperty.ContractMonth = (int)record.GetItem(20168).GetInt32(0);
                        codeProperty.ExpireDate = (int)record.GetItem(20110).GetInt32(0);
                        codeProperty.IsSeries = (int)record.GetItem(20169).GetInt32(0);
                        codeProperty.OpType = (int)record.GetItem(20170).GetInt32(0);
                        codeProperty.OpStyle = (int)record.GetItem(20171).GetInt32(0);
                        // As in the other methods, the exercise price is the raw 64-bit integer
                        // converted to decimal with no scaling.
                        codeProperty.ExercisePrice = Convert.ToDecimal((long)record.GetItem(20103).GetInt64(0));
                        codeProperty.BrokerCode = record.GetItem(20172).GetString(0);
                        codeProperty.ExerciseDate = (int)record.GetItem(20102).GetInt32(0);
                        codeProperty.Underlying = record.GetItem(20101).GetString(0);
                        codeProperty.StockCreateDate = (int)record.GetItem(20332).GetInt32(0);
                        codeProperty.StockListDate = (int)record.GetItem(20334).GetInt32(0);
                        codePropertyArray.Add(codeProperty);
                    }
                }
            }
            finally
            {
                // Disposal runs in finally, so both messages are released even when the group is
                // missing or mapping throws.
                outMsg.Dispose();
                outMsg = null;
                msg.Dispose();
                msg = null;
            }
            return codePropertyArray;
        }


        #endregion"http行情获取方法"

        #endregion"SdkQuoteAdapter的方法"
    }
    #endregion"SdkQuoteAdapter的代码"
}
