/*
 * Builds requests to the quote server through H5 SDK sessions and maps the nested response groups
 * into adapter model objects: underlying lists per market, option T-type quotations, underlying
 * code groups per market, and latest snapshots. Each request follows the same sequence: pick a
 * session, create a message, fill its groups or items, call SyncCall, copy the response records,
 * then dispose both messages. A session exception from SyncCall becomes a QuoteAdapterException
 * after the request is disposed. Snapshots can be fetched on a background task when a callback is
 * given. The multi-product overload splits codes across the sessions in sessionsByMarket and loads
 * each batch in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using H5 = Alnonex.H5;
using MarketCodeConstant = QUABERIX.Common.Models.MarketCodeConstant;
using UnderlyingInfo = QUABERIX.Common.Models.UnderlyingInfo;
using OptionInfo = QUABERIX.Common.Models.OptionInfo;
using QuoteSnapshot = QUABERIX.Common.Models.QuoteSnapshot;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : VirtualQuoteBase
    {
        #region 接口实现

        /// <summary>
        /// 获取服务器的基础产品代码缓存信息
        /// </summary>
        /// <param name="micList">市场mic列表</param>
        /// <returns>获取成功的基础产品市场信息</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Dictionary<string, List<UnderlyingInfo>> GetUnderlyingInfo(List<string> micList)
        {
            // Results are keyed by market MIC. The request carries one record per entry of
            // micList, and each record holds only that MIC string.
            var session = ResolveSession("610");
            var _result = new Dictionary<string, List<UnderlyingInfo>>();
            H5.SDK.IHsCommMessage request = session.CreateMessage(3, 2015, 0);

            H5.SDK.IGroup requestGroup = request.SetGroup(30065);
            foreach (var item in micList)
            {
                H5.SDK.IRecord requestRecord = requestGroup.AddRecord();
                requestRecord.GetItem(20018).SetString(item, 0);
            }

            H5.SDK.IHsCommMessage response = null;
            try
            {
                // Only H5SessionException is caught here. The request is disposed before the
                // exception is rethrown as QuoteAdapterException, because on this path the later
                // finally block, which disposes both messages, is never reached.
                response = session.SyncCall(request, 15000);
            }
            catch (H5.SDK.H5SessionException ex)
            {
                request.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                H5.SDK.IGroup responseGroup = response.GetBody().GetGroup(30065);
                H5.SDK.IRecord responseRecord = null;

                // A missing top-level group yields an empty dictionary, not null.
                if (responseGroup != null)
                {
                    for (Int32 i = 0; i < responseGroup.RecordCount; i++)
                    {
                        String _micCode = String.Empty;

                        List<UnderlyingInfo> _underlyingList = new List<UnderlyingInfo>();

                        responseRecord = responseGroup.GetRecord(i);

                        if (responseRecord != null)
                        {
                            _micCode = responseRecord.GetItem(20018).GetString(0);

                            // An empty MIC, or one already in the result, is skipped. When the
                            // server repeats a market, only its first record is kept; without this
                            // check Dictionary.Add would throw ArgumentException on the duplicate.
                            if (String.IsNullOrEmpty(_micCode) || _result.ContainsKey(_micCode))
                            {
                                continue;
                            }

                            // Each underlying record carries its own nested option group.
                            H5.SDK.IGroup _underlyingGroup = responseRecord.GetGroup(20030);

                            if (_underlyingGroup != null)
                            {
                                for (Int32 j = 0; j < _underlyingGroup.RecordCount; j++)
                                {
                                    var _underlyingInfo = new UnderlyingInfo();

                                    H5.SDK.IRecord _underlyingRecord = _underlyingGroup.GetRecord(j);

                                    _underlyingInfo.Underlying = _underlyingRecord.GetItem(20101).GetString(0);


                                    _underlyingInfo.UnderlyingHqTypeCode = _underlyingRecord.GetItem(22033).GetString(0);

                                    List<OptionInfo> _optionList = new List<OptionInfo>();
                                    // A missing option group leaves the underlying with an empty
                                    // list rather than null, so callers can enumerate OptionGroup
                                    // without a null check.
                                    H5.SDK.IGroup _optionGroup = _underlyingRecord.GetGroup(22031);
                                    if (_optionGroup != null)
                                    {
                                        for (Int32 k = 0; k < _optionGroup.RecordCount; k++)
                                        {
                                            H5.SDK.IRecord _optionRecord = _optionGroup.GetRecord(k);
                                            // Option records for which GetRecord returns null are
                                            // dropped. Each kept record copies the exercise date,
                                            // the exercise flag, the remaining days and the option
                                            // quote type code.
                                            if (_optionRecord != null)
                                            {
                                                OptionInfo _optionInfo = new OptionInfo();
                                                _optionInfo.ExerciseDate = Convert.ToInt32(_optionRecord.GetItem(20102).GetInt32(0));
                                                _optionInfo.OptionIsExrights = Convert.ToInt32(_optionRecord.GetItem(21006).GetInt32(0));
                                                _optionInfo.RemainDays = Convert.ToInt32(_optionRecord.GetItem(22036).GetInt32(0));
                                                _optionInfo.OptionHqTypeCode = _optionRecord.GetItem(22032).GetString(0);

                                                _optionList.Add(_optionInfo);
                                            }
                                        }
                                    }

                                    _underlyingInfo.OptionGroup = _optionList;

                                    _underlyingList.Add(_underlyingInfo);
                                }
                            }
                        }

                        // A market whose underlying group is absent is still added, mapped to an
                        // empty list.
                        _result.Add(_micCode, _underlyingList);
                    }
                }
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                // Both messages are disposed whether mapping succeeds or throws. The null
                // assignments only clear the locals.
                response.Dispose();
                request.Dispose();
                response = null;
                request = null;
            }
            return _result;
        }

        /// <summary>
        /// 获取期权T型报价
        /// </summary>
        /// <param name="filterParam">T型报价过滤参数集合</param>
        /// <returns>T型报价集合</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<TTypeQuotation> GetTTypeQuotation(List<TTypeQuotationFilterParam> filterParam)
        {
            // One request record is built per filter entry. Only Underlying and
            // UnderlyingHqTypeCode are always written. The other filters are written only when
            // present, so an absent value leaves that field unset instead of sending zero or an
            // empty string.
            var session = ResolveSession("620");
            var _result = new List<TTypeQuotation>();
            H5.SDK.IHsCommMessage request = session.CreateMessage(3, 2016, 0);

            var requestGroup = request.SetGroup(20030);
            foreach (var param in filterParam)
            {
                H5.SDK.IRecord record = requestGroup.AddRecord();

                record.GetItem(20101).SetString(param.Underlying, 0);
                record.GetItem(22033).SetString(param.UnderlyingHqTypeCode, 0);
                if (!string.IsNullOrEmpty(param.OptionHqTypeCode))
                    record.GetItem(22032).SetString(param.OptionHqTypeCode, 0);
                if (param.ExerciseDate.HasValue)
                    record.GetItem(20102).SetInt32(param.ExerciseDate.Value, 0);
                if (param.OptionIsExrights.HasValue)
                    record.GetItem(21006).SetInt32(unchecked((uint)param.OptionIsExrights.Value), 0);
                // CallPut is forwarded only when it equals one of the two constants. Any other
                // value, including null, omits the field.
                if (param.CallPut == OPTION_CALL_PUT_CALL || param.CallPut == OPTION_CALL_PUT_PUT)
                    record.GetItem(20107).SetString(param.CallPut, 0);
            }

            H5.SDK.IHsCommMessage response = null;
            try
            {
                response = session.SyncCall(request, 15000);
            }
            catch (H5.SDK.H5SessionException ex)
            {
                request.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                // Response records are read from the same group number the request used. A missing
                // group gives an empty list.
                H5.SDK.IGroup responseGroup = response.GetBody().GetGroup(20030);
                H5.SDK.IRecord responseRecord = null;

                if (responseGroup != null)
                {
                    for (Int32 i = 0; i < responseGroup.RecordCount; i++)
                    {
                        responseRecord = responseGroup.GetRecord(i);

                        if (responseRecord != null)
                        {
                            var tType = new TTypeQuotation();

                            tType.Underlying = responseRecord.GetItem(20101).GetString(0); //标的证券代码

                            tType.UnderlyingHqTypeCode = responseRecord.GetItem(22033).GetString(0); //标的证券产品行情类型

                            int multiplier = 1; //因海外的标的市场是一定比例的，借此字段区分
                            // For these three underlying codes the exercise price integer is
                            // divided by 10000 instead of 1, so a wire value of 27500 becomes
                            // 2.75. All other underlyings keep the integer as the price.
                            if (tType.Underlying == "510050" || tType.Underlying == "10001169" || tType.Underlying == "10001170")
                            {
                                multiplier = 10000;
                            }

                            var optionGroups = new List<OptionGroup>();
                            H5.SDK.IGroup optionGroup = responseRecord.GetGroup(22031);
                            if (optionGroup != null)
                            {
                                //期权组
                                for (Int32 j = 0; j < optionGroup.RecordCount; j++)
                                {
                                    H5.SDK.IRecord optionRecord = optionGroup.GetRecord(j);
                                    if (optionRecord != null)
                                    {
                                        // Each option group holds one expiry, exercise flag,
                                        // market and CallPut value, with its strike rows in a
                                        // nested group. A null strike record is skipped, and an
                                        // absent strike group leaves an empty detail list.
                                        var optionBook = new OptionGroup();
                                        optionBook.ExerciseDate = Convert.ToInt32(optionRecord.GetItem(20102).GetInt32(0)); //行权日
                                        optionBook.OptionIsExrights = Convert.ToInt32(optionRecord.GetItem(21006).GetInt32(0)); //是否行权
                                        optionBook.OptionMic = optionRecord.GetItem(22032).GetString(0); //期权合约市场
                                        optionBook.CallPut = optionRecord.GetItem(20107).GetString(0); //CallPut
                                        var optionDetails = new List<OptionDetail>();
                                        H5.SDK.IGroup detailGroup = optionRecord.GetGroup(22040);
                                        if (detailGroup != null)
                                        {
                                            for (Int32 k = 0; k < detailGroup.RecordCount; k++)
                                            {
                                                H5.SDK.IRecord detailRecord = detailGroup.GetRecord(k);
                                                if (detailRecord != null)
                                                {
                                                    var optionDetail = new OptionDetail();
                                                    // The value is converted to decimal before dividing
                                                    // so the scaled price keeps its fraction. Integer
                                                    // division would truncate 27500/10000 to 2.
                                                    optionDetail.ExercisePrice = Convert.ToDecimal(detailRecord.GetItem(20103).GetInt64(0)) /
                                                                                 multiplier; //行权价
                                                    // Each strike row pairs the call contract code and
                                                    // the put contract code at one exercise price.
                                                    optionDetail.CallOptionProdCode =
                                                        detailRecord.GetItem(22034)
                                                            .GetString(0); //认购合约hq
                                                    optionDetail.PutOptionProdCode =
                                                        detailRecord.GetItem(22035).GetString(0); //认沽合约hq
                                                    optionDetails.Add(optionDetail);
                                                }
                                            }
                                        }
                                        optionBook.OptionDetailGroup = optionDetails;
                                        optionGroups.Add(optionBook);
                                    }
                                }
                            }
                            tType.OptionGroups = optionGroups;
                            _result.Add(tType);
                        }

                    }
                }
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                response.Dispose();
                request.Dispose();
                response = null;
                request = null;
            }
            return _result;
        }

        /// <summary>
        /// 按市场取证券基础代码集合
        /// </summary>
        /// <param name="marketCode">市场代码</param>
        /// <param name="underlyingType">标的物类型</param>
        /// <returns>请求接口返回的结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<UnderlyingCodeGroup> GetUnderlyingCodesByMarket(String marketCode, UnderlyingType underlyingType)
        {
            List<UnderlyingCodeGroup> resultList = null;
            // Unlike the two methods above, this one chooses the session from marketCode. The
            // request sets two top-level items instead of a record group, and the enum's numeric
            // value is sent as the underlying type.
            var session = FindSession(marketCode, "580");

            H5.SDK.IHsCommMessage request = session.CreateMessage(3, 2026, 0);
            request.GetItem(20018).SetString(marketCode, 0);
            request.GetItem(20116).SetInt32((UInt32)underlyingType, 0);

            H5.SDK.IHsCommMessage response = null;

            try
            {
                response = session.SyncCall(request, 15000);
            }
            catch (H5.SDK.H5SessionException ex)
            {
                // On a session failure, the error number and text are logged under this label
                // before the request is disposed and the exception is wrapped.
                String logFilePath = "GetUnderlyingCodes()";
                String requestInfo = String.Format("error_code:{0},error_info:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(requestInfo, logFilePath);
                request.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            try
            {
                // The group is read directly from the response, not through GetBody() as in the
                // two methods above. When the group is missing, the method returns null rather
                // than an empty list, and the finally block still disposes both messages.
                H5.SDK.IGroup result = response.GetGroup(20030);

                if (result == null)
                    return null;

                resultList = new List<UnderlyingCodeGroup>();

                H5.SDK.IRecord record = null;

                // The record count is read once before the loop. Each non-null record becomes one
                // group holding a quote type code and a product code, plus its underlying codes.
                for (Int32 i = 0, icount = result.RecordCount; i < icount; ++i)
                {
                    record = result.GetRecord(i);

                    if (record != null)
                    {
                        UnderlyingCodeGroup underlyingCodeGroup = new UnderlyingCodeGroup();
                        underlyingCodeGroup.HqTypeCode = record.GetItem(167).GetString(0);
                        underlyingCodeGroup.ProdCode = record.GetItem(48).GetString(0);

                        H5.SDK.IGroup resultGroup = record.GetGroup(20117);

                        // A group is added to the result only when its nested code group exists,
                        // so records without that group are left out entirely. A group whose
                        // nested records are all null is still kept, with an empty
                        // UnderlyingCodeArray.
                        if (resultGroup != null)
                        {
                            H5.SDK.IRecord resultRecord = null;

                            for (Int32 j = 0, jcount = resultGroup.RecordCount; j < jcount; ++j)
                            {
                                resultRecord = resultGroup.GetRecord(j);

                                if (resultRecord != null)
                                {
                                    UnderlyingCodeInfo underlyingCodeInfo = new UnderlyingCodeInfo();
                                    underlyingCodeInfo.Underlying = resultRecord.GetItem(20101).GetString(0);
                                    underlyingCodeInfo.HqTypeCode = resultRecord.GetItem(167).GetString(0);
                                    underlyingCodeInfo.ProName = resultRecord.GetItem(55).GetString(0);
                                    // UnderlyingCodeArray is never assigned here, so
                                    // UnderlyingCodeGroup must supply a non-null list itself.
                                    underlyingCodeGroup.UnderlyingCodeArray.Add(underlyingCodeInfo);
                                }
                            }

                            resultList.Add(underlyingCodeGroup);
                        }
                    }
                }
            }
            finally
            {
                // There is no catch block, so mapping exceptions reach the caller unchanged after
                // both messages are disposed.
                response.Dispose();
                response = null;
                request.Dispose();
                request = null;
            }
            return resultList;
        }

        #region 获取快照和暗盘

        /// <summary> 获取指定产品的最新基础行情快照数据
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="typeCode">类型代码</param>
        /// <param name="returnFieldNames">快照返回字段集合</param>
        /// <param name="callback">快照回调方法</param>
        /// <returns>产品的最新快照</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override QuoteSnapshot GetSnapshot(string prodCode, string typeCode, IList<string> returnFieldNames = null, Action<QuoteSnapshot> callback = null)
        {
            // The anonymous object captures the arguments for the task lambda. Both branches read
            // from it, so the synchronous path fetches the same thing the background path would.
            var taskParam = new { prodCode = prodCode, typeCode = typeCode, returnFieldNames = returnFieldNames, callback = callback };

            // With a callback, the fetch runs on a background task, the result goes only to the
            // callback, and this call returns null at once. Exceptions thrown inside the task
            // are logged, and the callback then receives null.
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    QuoteSnapshot snapshot = null;
                    try
                    {
                        snapshot = FetchSnapshot(taskParam.prodCode, taskParam.typeCode, taskParam.returnFieldNames);
                    }
                    catch (Exception ex)
                    {
                        QuoteAdapterLogger.Logger.LogError(ex.ToString(), "GetSnapshot()");
                    }
                    // The callback is invoked outside the try block and on the task's thread, so
                    // an exception thrown by the callback itself is not logged here.
                    taskParam.callback(snapshot);
                });
                return null;
            }
            else
            {
                // Without a callback, session and server errors from FetchSnapshot reach the
                // caller as QuoteAdapterException.
                return FetchSnapshot(taskParam.prodCode, taskParam.typeCode, taskParam.returnFieldNames);
            }
        }

        /// <summary>
        /// 获取单个产品的快照
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="typeCode">类型代码</param>
        /// <param name="returnFieldNames">快照返回字段集合</param>
        /// <returns>行情快照</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private QuoteSnapshot FetchSnapshot(string prodCode, string typeCode, IList<string> returnFieldNames = null)
        {
            // The session is found from the type code. The request holds a single record with the
            // product code and the type code.
            var session = FindSession(typeCode, "600");
            H5.SDK.IHsCommMessage request = session.CreateMessage(3, 3001, 0);

            H5.SDK.IGroup requestGroup = request.SetGroup(20030);
            H5.SDK.IRecord requestRecord = null;
            QuoteSnapshot quoteSnapshot = null;

            requestRecord = requestGroup.AddRecord();
            requestRecord.GetItem(48).SetString(prodCode, 0);
            requestRecord.GetItem(167).SetString(typeCode, 0);

            H5.SDK.IHsCommMessage response = null;
            // Each requested field name must be an unsigned decimal number. UInt32.Parse throws
            // FormatException for text such as "Price" and OverflowException for "-1", before any
            // network call is made. The name "20025" is sent as the value 20025.
            if (returnFieldNames != null)
            {
                foreach (var fieldIndex in returnFieldNames)
                {
                    H5.SDK.IGroup item = request.SetGroup(20057);
                    item.AddRecord().GetItem(20069).SetInt32(UInt32.Parse(fieldIndex), 0);
                }
            }
            try
            {
                response = session.SyncCall(request, 10000);
            }
            catch (H5.SDK.H5SessionException ex)
            {
                // The error number and text are logged under this label before the request is
                // disposed and the exception is wrapped.
                String logFilePath = "GetQuoteSnapshotImpl()";
                String requestInfo = String.Format("error_code:{0},error_info:{1}", ex.ErrorNo, ex.ErrorInfo);
                QuoteAdapterLogger.Logger.LogError(requestInfo, logFilePath);
                request.Dispose();
                throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            // A reply without the result group is treated as a server-side error. Its error number
            // and text are logged, and both messages are disposed here because this method has no
            // finally block. The unsigned error number is cast to Int32 for the exception.
            if (!response.IsExist(20030))
            {
                UInt32 errorNo = response.ErrorNo;
                String errorInfo = response.ErrorInfo;
                String logFilePath = "GetQuoteSnapshotImpl()";
                String requestInfo = String.Format("error_code:{0},error_info:{1}", errorNo, errorInfo);
                QuoteAdapterLogger.Logger.LogError(requestInfo, logFilePath);
                request.Dispose();
                response.Dispose();
                throw new QuoteAdapterException((Int32)errorNo, errorInfo);
            }
            else
            {
                // Only the first record is read. A null group leaves quoteSnapshot null, and that
                // null is returned.
                H5.SDK.IGroup result = response.GetGroup(20030);
                if (result != null)
                {
                    H5.SDK.IRecord resultRecord = result.GetRecord(0);
                    var marketCode = String.Empty;
                    // When HasMarketInfo reports false, GetMarketList is called with the market
                    // code it produced, before the record is parsed.
                    if (!IRecordParseHelper.HasMarketInfo(resultRecord, out marketCode))
                        GetMarketList(marketCode);

                    //如果是获取自定义快照
                    //特殊指出是交易段
                    if (returnFieldNames != null && returnFieldNames.Count == 1 && returnFieldNames.FirstOrDefault() == 20025.ToString())
                    {
                        var marketCodePara = resultRecord.GetItem(167).GetString(0);
                        // A snapshot held by QuoteDataStore for this market and product is reused.
                        // Otherwise a snapshot holding only the product code, market code and name
                        // is created and passed to UpdateMarketInfo.
                        quoteSnapshot = IRecordParseHelper.QuoteDataStore.GetQuoteSnapshot(marketCodePara, prodCode);
                        if (quoteSnapshot == null)
                        {
                            quoteSnapshot = new QuoteSnapshot()
                            {
                                ProdCode = prodCode,
                                MarketCode = marketCodePara,
                                Name = resultRecord.GetItem(55).GetString(0),
                            };
                            IRecordParseHelper.UpdateMarketInfo(quoteSnapshot);
                        }

                        // MarketInfo is created if it is still null, so the section list can be
                        // assigned below.
                        if (quoteSnapshot.MarketInfo == null)
                            quoteSnapshot.MarketInfo = new MarketInfo();
                        var sectionGroup = resultRecord.GetGroup(20025);
                        if (sectionGroup != null)
                        {
                            var sections = new List<TradeSection>();
                            H5.SDK.IRecord sectionRecord = null;
                            TradeSection section = null;
                            // Each section record gives two time values and two minute counts. If
                            // the section group is absent, TradeSections keeps whatever value it
                            // already had.
                            for (int k = 0, length = sectionGroup.RecordCount; k < length; ++k)
                            {
                                sectionRecord = sectionGroup.GetRecord(k);
                                section = new TradeSection();
                                section.OpenTime = Convert.ToInt32(sectionRecord.GetItem(20026).GetInt32(0));
                                section.CloseTime = Convert.ToInt32(sectionRecord.GetItem(20027).GetInt32(0));
                                section.OpenMinutes = (int)sectionRecord.GetItem(74).GetInt32(0);
                                section.CloseMinutes = (int)sectionRecord.GetItem(76).GetInt32(0);
                                sections.Add(section);
                            }

                            quoteSnapshot.MarketInfo.TradeSections = sections;
                        }
                    }
                    else
                    {
                        // Any other field selection, including none, parses the whole record in
                        // AllData mode.
                        quoteSnapshot = IRecordParseHelper.ParseToProduct(resultRecord, ParseToProductMode.AllData);
                    }

                    // For MICs that IsFutureData accepts, the expiry date is looked up through
                    // GetCodeProperty with the snapshot's own product and market codes. A null
                    // result or an empty list leaves ExpireDate unchanged.
                    if (MarketCodeConstant.IsFutureData(quoteSnapshot.Mic))
                    {
                        var codeProperty = GetCodeProperty(new List<QuoteCode>() { new QuoteCode() { ProdCode = quoteSnapshot.ProdCode, MarketCode = quoteSnapshot.MarketCode } })?.FirstOrDefault();

                        if (codeProperty != null)
                            quoteSnapshot.ExpireDate = codeProperty.ExpireDate;
                    }
                }
            }
            // On the success path, both messages are disposed only after the snapshot is fully
            // built.
            request.Dispose();
            response.Dispose();
            request = null;
            response = null;
            return quoteSnapshot;
        }

        /// <summary> 获取多个标的的最新基础行情快照数据
        /// </summary>
        /// <param name="productKeys">产品信息键值对集合</param>
        /// <param name="returnFieldNames">快照返回字段集合</param>
        /// <param name="callback">快照回调方法</param>
        /// <returns>标的的最新快照</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            // Codes are grouped by session so that each session gets one batch. A MIC found in
            // sessionsByMarket maps to its own session; any other MIC falls back to the first
            // session the dictionary enumerates. For example, two codes on the same mapped session
            // share one list.
            List<QuoteSnapshot> result = new List<QuoteSnapshot>();
            Dictionary<H5.SDK.ISession, List<QuoteCode>> key2Session = new Dictionary<H5.SDK.ISession, List<QuoteCode>>();
            foreach (QuoteCode item in productKeys)
            {
                if (sessionsByMarket.ContainsKey(item.Mic))
                {
                    if (!key2Session.ContainsKey(sessionsByMarket[item.Mic]))
                        key2Session.Add(sessionsByMarket[item.Mic], new List<QuoteCode>());

                    key2Session[sessionsByMarket[item.Mic]].Add(item);
                }
                else
                {
                    if (!key2Session.ContainsKey(sessionsByMarket.Values.FirstOrDefault()))
                        key2Session.Add(sessionsByMarket.Values.FirstOrDefault(), new List<QuoteCode>());

                    key2Session[sessionsByMarket.Values.FirstOrDefault()].Add(item);
                }
            }

            foreach (var item in key2Session)
            {
                // Each batch is loaded in turn through LoadProductsFromSync with the same field
                // list and callback. The returned snapshots are concatenated, so the result is
                // grouped by session rather than kept in the order of productKeys.
                result.AddRange(LoadProductsFromSync(item.Value, item.Key, returnFieldNames, callback, false));
            }

            // An empty productKeys gives an empty list without any session call.
            return result;
        }
        #endregion
        #endregion
    }
}
