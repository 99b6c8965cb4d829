/*
 * Builds request messages for the quote service and sends them over SDK sessions. There is one
 * blocking count query and a family of non-blocking subscription requests. A subscription message
 * is created as (3, function number), gets the subscribe type in item 13, and gets one record per
 * product in group 20030, holding the product code in item 48 and the market code in item 167. The
 * list overloads first put the keys into buckets by the session that FindSession returns for each
 * key's Mic, then pass each bucket to a batch method, so one message goes out per session (or per
 * market, when a custom-data flag is set). SDK send failures are always logged. Plain quote
 * subscriptions also report them back through RaiseOnReceiveSubscribeResult, and QueryCount
 * rethrows them as QuoteAdapterException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    public partial class SdkQuoteAdapter : QUABERIX.Adapter.Quote.VirtualQuoteBase
    {
        /// <summary>
        /// Sends message 5001 with a blocking SyncCall, waits for the reply and returns the Int32
        /// in item 501 of the response. The caller gets the count directly, not through an event.
        /// The request can carry product records in group 20070, market records in group 20071, an
        /// optional keyword in item 20066, a sort value in item 102 and a scope in item 504.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int QueryCount(QuoteRequests.QuoteQueryRequest request)
        {
            // Only the first market code picks the session. A null or empty MarketCodes list gives
            // "", which takes the ResolveSession branch below. When MarketCodes is null, the
            // lifted comparison null > 0 is false, so no exception is thrown.
            string mic = request.MarketCodes?.Count > 0 ? request.MarketCodes[0] : "";
            Alnonex.H5.SDK.ISession session;
            if (!string.IsNullOrEmpty(mic))
            {
                // FindSession can give null for a market it does not know. The ?? then falls back
                // to ResolveSession with the same service key, so a query on an unmapped market
                // still goes out on a general session.
                session = (FindSession(mic, ResourceStrings.ResourceTable.GetString(13352)) ?? ResolveSession(ResourceStrings.ResourceTable.GetString(13352)));
            }
            else
            {
                session = ResolveSession(ResourceStrings.ResourceTable.GetString(13352));
            }
            Alnonex.H5.SDK.ISession querySession = session;
            Alnonex.H5.SDK.IHsCommMessage message = querySession.CreateMessage(3, 5001, 0);
            if (request.ProdCode != null)
            {
                // Group 20070 is created whenever ProdCode is non-null, so an empty list still
                // sends an empty group. Each QuoteCode becomes one record with product code 48 and
                // market code 167.
                Alnonex.H5.SDK.IGroup codeGroup = message.SetGroup(20070);
                foreach (QUABERIX.Common.Models.QuoteCode code in request.ProdCode)
                {
                    Alnonex.H5.SDK.IRecord rec = codeGroup.AddRecord();
                    rec.GetItem(48).SetString(code.ProdCode, 0);
                    rec.GetItem(167).SetString(code.MarketCode, 0);
                }
            }
            if (request.MarketCodes != null)
            {
                // Every market code in the list is sent here, including the first one that was
                // used above to choose the session.
                Alnonex.H5.SDK.IGroup marketGroup = message.SetGroup(20071);
                foreach (string marketCode in request.MarketCodes)
                {
                    marketGroup.AddRecord().GetItem(167).SetString(marketCode, 0);
                }
            }
            if (!string.IsNullOrEmpty(request.Keyword))
            {
                // The keyword is passed through SortFieldHelper.FormatFieldName before it is
                // written, so item 20066 carries the formatted field name and not the raw text. An
                // empty or null keyword leaves the item unset.
                message.GetItem(20066).SetString(QUABERIX.QuoteAdapter.H5SdkImpl.Common.SortFieldHelper.FormatFieldName(request.Keyword), 0);
            }
            // Sort is cast to int and then to byte in an unchecked context. Only the low 8 bits
            // reach item 102, so for example 256 would be sent as 0 and 300 as 44.
            message.GetItem(102).SetInt8((byte)(int)request.Sort, 0);
            message.GetItem(504).SetInt8((byte)request.Scope, 0);
            Alnonex.H5.SDK.IHsCommMessage response = null;
            try
            {
                // SyncCall blocks until a reply arrives or the 10000 timeout argument is reached.
                // Only H5SessionException is turned into an adapter exception here.
                response = querySession.SyncCall(message, 10000);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                // On a session error the failure is logged and the request message is disposed,
                // because the response is still null and the success path below never runs. The
                // error is then rethrown as QuoteAdapterException carrying the same ErrorNo and
                // ErrorInfo, with the SDK exception as its inner exception.
                string source = ResourceStrings.ResourceTable.GetString(14118);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14238), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
                message.Dispose();
                throw new QUABERIX.Adapter.Quote.QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
            }
            // Both messages are released only after the count has been read, because item 501
            // belongs to the response object.
            int count = System.Convert.ToInt32(response.GetItem(501).GetInt32(0));
            message.Dispose();
            response.Dispose();
            message = null;
            response = null;
            return count;
        }

        /// <summary>
        /// Subscribes one product given as separate product and market strings, with the session
        /// chosen by typeCode. Sending is non-blocking, so a server reply arrives later through
        /// other handlers. Only a send failure is reported at once, by raising a
        /// SubscribeResultInfo that carries targetObj so the caller can match it to this request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(string prodCode, string typeCode, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Alnonex.H5.SDK.ISession session = FindSession(typeCode, ResourceStrings.ResourceTable.GetString(9154));
            new QUABERIX.Common.Models.QuoteCode(prodCode, typeCode);
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4001, 0);
            // The SubscribeType enum value is written as an unsigned number into item 13. Every
            // subscription message in this class uses the same item, so the server tells Add apart
            // from other types only by this number.
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            Alnonex.H5.SDK.IRecord record = group.AddRecord();
            record.GetItem(48).SetString(prodCode, 0);
            record.GetItem(167).SetString(typeCode, 0);
            // The info log records the product, the market, the subscribe type and function number
            // 4001 before sending, so the attempt is logged even if the send fails.
            QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14300), prodCode, typeCode, subType, 4001), null);
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(14370);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14456), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
                // The failure is reported as one ProdInfo for this product, with the SDK error
                // number. SubscribeType and targetObj are echoed back, so listeners can see which
                // request failed.
                RaiseOnReceiveSubscribeResult(this, new QUABERIX.Common.Models.SubscribeResultInfo
                {
                    ProdGroups = new List<QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo>
                    {
                        new QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo
                        {
                            ProdCode = prodCode,
                            MarketCode = typeCode,
                            ErrorNo = ex.ErrorNo
                        }
                    },
                    SubscribeType = subType,
                    TargetObj = targetObj
                });
            }
            // The message is disposed on both the success path and the handled-failure path, once
            // AsyncSend has returned.
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Same request as the string overload, but it reads both codes from a QuoteCode. It
        /// chooses the session by MarketCode, while the list overload below chooses it by Mic, so
        /// the same key may be routed differently depending on which overload is called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(QUABERIX.Common.Models.QuoteCode productKey, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Alnonex.H5.SDK.ISession session = FindSession(productKey.MarketCode, ResourceStrings.ResourceTable.GetString(9154));
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4001, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            Alnonex.H5.SDK.IRecord record = group.AddRecord();
            record.GetItem(48).SetString(productKey.ProdCode, 0);
            record.GetItem(167).SetString(productKey.MarketCode, 0);
            QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14300), productKey.ProdCode, productKey.MarketCode, subType, 4001), null);
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(14370);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14456), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
                RaiseOnReceiveSubscribeResult(this, new QUABERIX.Common.Models.SubscribeResultInfo
                {
                    ProdGroups = new List<QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo>
                    {
                        new QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo
                        {
                            ProdCode = productKey.ProdCode,
                            MarketCode = productKey.MarketCode,
                            ErrorNo = ex.ErrorNo
                        }
                    },
                    SubscribeType = subType,
                    TargetObj = targetObj
                });
            }
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Subscribes many products with as few messages as possible. For example, keys A and B
        /// whose Mic maps to session S1 and key C mapping to S2 produce two messages: S1 with [A,
        /// B] and S2 with [C]. Within a bucket the keys keep their input order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Subscribe(IList<QUABERIX.Common.Models.QuoteCode> productKeys, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> bySession = new Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>>();
            foreach (QUABERIX.Common.Models.QuoteCode key in productKeys)
            {
                // If FindSession returns null for some Mic, the ContainsKey call below throws
                // ArgumentNullException, because Dictionary does not accept null keys.
                Alnonex.H5.SDK.ISession session = FindSession(key.Mic, ResourceStrings.ResourceTable.GetString(9154));
                // Sessions are compared with the session type's own equality, so keys that resolve
                // to the same session object share one bucket and one message.
                if (!bySession.ContainsKey(session))
                {
                    bySession.Add(session, new List<QUABERIX.Common.Models.QuoteCode>());
                }
                bySession[session].Add(key);
            }
            foreach (KeyValuePair<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> kvp in bySession)
            {
                // When the adapter's CustomData holds the given section and that section maps the
                // given key to the expected value, each session's keys are split by MarketCode and
                // sent as one message per market. For example, S1 with markets M1, M1, M2 sends
                // two messages: [M1, M1] and [M2]. Otherwise the whole bucket goes out in one
                // message.
                if (quoteAdapter.CustomData.TryGetValue(ResourceStrings.ResourceTable.GetString(14508), out var dictionary) && dictionary.TryGetValue(ResourceStrings.ResourceTable.GetString(14552), out var value) && value == ResourceStrings.ResourceTable.GetString(14566))
                {
                    foreach (IGrouping<string, QUABERIX.Common.Models.QuoteCode> marketGroup in from k in kvp.Value
                                                                                           group k by k.MarketCode)
                    {
                        BatchSubscribe(marketGroup.ToList(), subType, kvp.Key, targetObj);
                    }
                    // The continue skips the single-message send below, so keys in the split case
                    // are not subscribed twice.
                    continue;
                }
                BatchSubscribe(kvp.Value, subType, kvp.Key, targetObj);
            }
            // Clearing only drops this local grouping. The messages have already been handed to
            // the sessions by BatchSubscribe.
            bySession.Clear();
            bySession = null;
        }

        /// <summary>
        /// Forwards to the list Subscribe. Casting to the base type does not change virtual
        /// dispatch, so the call reaches the most derived override of that method, with the same
        /// session grouping and failure reporting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeEx(IList<QUABERIX.Common.Models.QuoteCode> productKeys, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            ((QUABERIX.Adapter.Quote.VirtualQuoteBase)this).Subscribe(productKeys, targetObj, subType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelSubscribe(object targetObj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelSubscribe(string prodCode, string typeCode, object targetObj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelSubscribe(QUABERIX.Common.Models.QuoteCode productKey, object targetObj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelSubscribe(IList<QUABERIX.Common.Models.QuoteCode> productKeys, object targetObj)
        {
        }

        /// <summary>
        /// Builds one 4001 message that holds all the given keys as records in group 20030, logs
        /// each key, and sends the message without waiting. An empty list still sends a message
        /// with an empty group. On an SDK failure every key is reported in a single
        /// SubscribeResultInfo, and all of them share the same error number, because the whole
        /// batch failed together.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BatchSubscribe(List<QUABERIX.Common.Models.QuoteCode> productKeys, QUABERIX.Common.Models.SubscribeType subType, Alnonex.H5.SDK.ISession session, object targetObj)
        {
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4001, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            foreach (QUABERIX.Common.Models.QuoteCode code in productKeys)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14578), code.ProdCode, code.MarketCode, subType, 4001), null);
                Alnonex.H5.SDK.IRecord record = group.AddRecord();
                record.GetItem(48).SetString(code.ProdCode, 0);
                record.GetItem(167).SetString(code.MarketCode, 0);
            }
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(14370);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14652), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
                // The failure list is rebuilt from productKeys and not from the message, so its
                // order matches the input order of the batch.
                List<QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo> list = new List<QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo>();
                foreach (QUABERIX.Common.Models.QuoteCode key in productKeys)
                {
                    list.Add(new QUABERIX.Common.Models.SubscribeResultInfo.ProdInfo
                    {
                        ProdCode = key.ProdCode,
                        MarketCode = key.MarketCode,
                        ErrorNo = ex.ErrorNo
                    });
                }
                RaiseOnReceiveSubscribeResult(this, new QUABERIX.Common.Models.SubscribeResultInfo
                {
                    ProdGroups = list,
                    SubscribeType = subType,
                    TargetObj = targetObj
                });
            }
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Takes the part of code before the first '.' and compares it with a configured prefix. If
        /// they match, it adds group 20057 with one record per field name from
        /// SortFieldHelper.GetXHKG_IFields, each in item 20058. For example, "ABC.XY" is tested as
        /// "ABC". The code must contain a '.', because IndexOf then returns -1 and Substring(0, -1)
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddXhkgFields(Alnonex.H5.SDK.IHsCommMessage message, string code)
        {
            int dotIndex = code.IndexOf('.');
            if (code.Substring(0, dotIndex) == ResourceStrings.ResourceTable.GetString(14704))
            {
                Alnonex.H5.SDK.IGroup fieldGroup = message.SetGroup(20057);
                // SetGroup can return null, and in that case the message is left without the field
                // list and no exception is thrown.
                if (fieldGroup != null)
                {
                    foreach (string field in QUABERIX.QuoteAdapter.H5SdkImpl.Common.SortFieldHelper.GetXHKG_IFields())
                    {
                        fieldGroup.AddRecord().GetItem(20058).SetString(field, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes one product with function 4019 on the session that a separate service key
        /// selects for this market. There is no catch here, so an H5SessionException from AsyncSend
        /// reaches the caller and no subscribe-result event is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L1TranscationSubscribe(QUABERIX.Common.Models.QuoteCode productKey, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Alnonex.H5.SDK.ISession session = FindSession(productKey.MarketCode, ResourceStrings.ResourceTable.GetString(14720));
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4019, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            // If the SDK gives no group 20030, the method returns before logging and sending, so
            // nothing is sent for this product.
            if (group == null)
            {
                return;
            }
            Alnonex.H5.SDK.IRecord record = group.AddRecord();
            record.GetItem(48).SetString(productKey.ProdCode, 0);
            record.GetItem(167).SetString(productKey.MarketCode, 0);
            QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14768), productKey.ProdCode, productKey.MarketCode, subType, 4019), null);
            session.AsyncSend(message);
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Same flow as L1TranscationSubscribe, but it uses function 4020 and its own service key
        /// to find the session. Send errors also propagate to the caller here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void L1OrderSubscribe(QUABERIX.Common.Models.QuoteCode productKey, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Alnonex.H5.SDK.ISession session = FindSession(productKey.MarketCode, ResourceStrings.ResourceTable.GetString(14850));
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4020, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            if (group == null)
            {
                return;
            }
            Alnonex.H5.SDK.IRecord record = group.AddRecord();
            record.GetItem(48).SetString(productKey.ProdCode, 0);
            record.GetItem(167).SetString(productKey.MarketCode, 0);
            QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14886), productKey.ProdCode, productKey.MarketCode, subType, 4020), null);
            session.AsyncSend(message);
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Subscribes one product with function 4021 on the quote session for marketCode. Unlike
        /// Subscribe, a send failure is only logged: no SubscribeResultInfo is raised and targetObj
        /// is not used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribePrePostHQ(string prodCode, string marketCode, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Alnonex.H5.SDK.ISession session = FindSession(marketCode, ResourceStrings.ResourceTable.GetString(9154));
            new QUABERIX.Common.Models.QuoteCode(prodCode, marketCode);
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4021, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            // A null group ends the call before anything is logged or sent.
            if (group == null)
            {
                return;
            }
            Alnonex.H5.SDK.IRecord record = group.AddRecord();
            record.GetItem(48).SetString(prodCode, 0);
            record.GetItem(167).SetString(marketCode, 0);
            QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(14968), prodCode, marketCode, subType, 4020), null);
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(15054);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14456), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
            }
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Puts the keys into buckets by the session for each key's Mic, as the list Subscribe
        /// does, but never splits them by market. It sends one 4021 message per session through
        /// BatchSubscribePrePostHQ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribePrePostHQ(IList<QUABERIX.Common.Models.QuoteCode> productKeys, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> bySession = new Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>>();
            foreach (QUABERIX.Common.Models.QuoteCode key in productKeys)
            {
                Alnonex.H5.SDK.ISession session = FindSession(key.Mic, ResourceStrings.ResourceTable.GetString(9154));
                if (!bySession.ContainsKey(session))
                {
                    bySession.Add(session, new List<QUABERIX.Common.Models.QuoteCode>());
                }
                bySession[session].Add(key);
            }
            foreach (KeyValuePair<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> kvp in bySession)
            {
                BatchSubscribePrePostHQ(kvp.Value, subType, kvp.Key);
            }
            bySession.Clear();
            bySession = null;
        }

        /// <summary>
        /// One 4021 message with a record per key in group 20030, sent without waiting. A failure
        /// is logged once for the whole batch and is not reported back to callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BatchSubscribePrePostHQ(List<QUABERIX.Common.Models.QuoteCode> productKeys, QUABERIX.Common.Models.SubscribeType subType, Alnonex.H5.SDK.ISession session)
        {
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4021, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            if (group == null)
            {
                return;
            }
            foreach (QUABERIX.Common.Models.QuoteCode code in productKeys)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(15158), code.ProdCode, code.MarketCode, subType, 4021), null);
                Alnonex.H5.SDK.IRecord record = group.AddRecord();
                record.GetItem(48).SetString(code.ProdCode, 0);
                record.GetItem(167).SetString(code.MarketCode, 0);
            }
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(15054);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14652), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
            }
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Wraps the single key in a list, so single and batch requests take the same path: the
        /// session is chosen by Mic and one 4006 message is sent per session.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeHKVCM(QUABERIX.Common.Models.QuoteCode productKey, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            SubscribeHKVCM(new List<QUABERIX.Common.Models.QuoteCode>
            {
                productKey
            }, targetObj, subType);
        }

        /// <summary>
        /// Puts the products into buckets by session for their Mic and hands each bucket to
        /// BatchSubscribeHkvcm. A send failure in one bucket is only logged and does not stop the
        /// buckets after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeHKVCM(IList<QUABERIX.Common.Models.QuoteCode> products, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> bySession = new Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>>();
            foreach (QUABERIX.Common.Models.QuoteCode key in products)
            {
                Alnonex.H5.SDK.ISession session = FindSession(key.Mic, ResourceStrings.ResourceTable.GetString(9154));
                if (!bySession.ContainsKey(session))
                {
                    bySession.Add(session, new List<QUABERIX.Common.Models.QuoteCode>());
                }
                bySession[session].Add(key);
            }
            foreach (KeyValuePair<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> kvp in bySession)
            {
                BatchSubscribeHkvcm(kvp.Value, subType, kvp.Key);
            }
            bySession.Clear();
            bySession = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BatchSubscribeHkvcm(List<QUABERIX.Common.Models.QuoteCode> codes, QUABERIX.Common.Models.SubscribeType subType, Alnonex.H5.SDK.ISession session)
        {
            // Function 4006 sets this request apart from the other subscription kinds. The rest of
            // the layout (item 13 plus records in group 20030) matches every batch method in this
            // class.
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4006, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            if (group == null)
            {
                return;
            }
            foreach (QUABERIX.Common.Models.QuoteCode code in codes)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(15248), code.ProdCode, code.MarketCode, subType, 4006), null);
                Alnonex.H5.SDK.IRecord record = group.AddRecord();
                record.GetItem(48).SetString(code.ProdCode, 0);
                record.GetItem(167).SetString(code.MarketCode, 0);
            }
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(15334);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14652), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
            }
            message.Dispose();
            message = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeHKCAS(QUABERIX.Common.Models.QuoteCode productKey, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            // Wraps the single key in a list, so it goes through the same grouping by Mic and the
            // same 4007 batch path as the list overload.
            SubscribeHKCAS(new List<QUABERIX.Common.Models.QuoteCode>
            {
                productKey
            }, targetObj, subType);
        }

        /// <summary>
        /// Puts the products into buckets by session and sends each bucket with
        /// BatchSubscribeHkcas. With an empty input, nothing is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SubscribeHKCAS(IList<QUABERIX.Common.Models.QuoteCode> products, object targetObj, QUABERIX.Common.Models.SubscribeType subType = QUABERIX.Common.Models.SubscribeType.Add)
        {
            Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> bySession = new Dictionary<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>>();
            foreach (QUABERIX.Common.Models.QuoteCode key in products)
            {
                Alnonex.H5.SDK.ISession session = FindSession(key.Mic, ResourceStrings.ResourceTable.GetString(9154));
                if (!bySession.ContainsKey(session))
                {
                    bySession.Add(session, new List<QUABERIX.Common.Models.QuoteCode>());
                }
                bySession[session].Add(key);
            }
            foreach (KeyValuePair<Alnonex.H5.SDK.ISession, List<QUABERIX.Common.Models.QuoteCode>> kvp in bySession)
            {
                BatchSubscribeHkcas(kvp.Value, subType, kvp.Key);
            }
            bySession.Clear();
            bySession = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BatchSubscribeHkcas(List<QUABERIX.Common.Models.QuoteCode> codes, QUABERIX.Common.Models.SubscribeType subType, Alnonex.H5.SDK.ISession session)
        {
            // Function 4007 marks this request kind. A send error is logged with its own source
            // string and is not raised as a subscribe result.
            Alnonex.H5.SDK.IHsCommMessage message = session.CreateMessage(3, 4007, 0);
            message.GetItem(13).SetInt32((uint)subType, 0);
            Alnonex.H5.SDK.IGroup group = message.SetGroup(20030);
            if (group == null)
            {
                return;
            }
            foreach (QUABERIX.Common.Models.QuoteCode code in codes)
            {
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogInfo(string.Format(ResourceStrings.ResourceTable.GetString(15430), code.ProdCode, code.MarketCode, subType, 4007), null);
                Alnonex.H5.SDK.IRecord record = group.AddRecord();
                record.GetItem(48).SetString(code.ProdCode, 0);
                record.GetItem(167).SetString(code.MarketCode, 0);
            }
            try
            {
                session.AsyncSend(message);
            }
            catch (Alnonex.H5.SDK.H5SessionException ex)
            {
                string source = ResourceStrings.ResourceTable.GetString(15520);
                string error = string.Format(ResourceStrings.ResourceTable.GetString(14652), ex.ErrorNo, ex.ErrorInfo);
                QUABERIX.Adapter.Quote.QuoteAdapterLogger.Logger.LogError(error, source);
            }
            message.Dispose();
            message = null;
        }

        /// <summary>
        /// Gets and sets the currentMic field. The setter is private, so only this class can change
        /// the value that callers read through Version.
        /// </summary>
        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentMic;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                currentMic = value;
            }
        }

        public IList<QUABERIX.Common.Models.ServerInfo> AllSevers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public IList<QUABERIX.Common.Models.ServerInfo> AliveServers
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
    }
}
