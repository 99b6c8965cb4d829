/*
 * Fetches pre/post-market, VCM and CAS snapshots over SDK sessions, and offers two Sort overloads
 * that delegate to QueryProductSnapshots. Each single-product fetch runs in the same order: it
 * makes sure a base snapshot is cached, picks the session by market code, and sends a request with
 * one product record. It then calls the server synchronously, checks that the product group exists
 * and parses the first record. Batch fetches group QuoteCodes by the session mapped to their Mic
 * in sessionsByMarket and send one request per session. Public overloads with a callback run the
 * work on a thread-pool task and return null at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUABERIX.Adapter.Quote;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;
using System.Collections.Concurrent;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;
using QUABERIX.QuoteAdapter.Common;
using QuoteRequests;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
	/// <summary>
	/// Hs SDK 行情适配器实现
	/// </summary>
	public partial class SdkQuoteAdapter : VirtualQuoteBase
	{
		#region | 变量 |

		/// <summary>
		/// Reads price scale and precision from the cached MarketInfo for market code c, looked up
		/// with an empty second argument.
		/// </summary>
		private IntPair GetPriceScale(string c)
		{
			MarketInfo marketInfo = base.CachedData.GetMarketTypes(c, string.Empty);

			if (marketInfo == null)
			{
				// With no cached market info the pair (1000, 2) is returned instead, so callers
				// always get a value and never null.
				return new IntPair(1000, 2);
			}

			return new IntPair(marketInfo.PriceScale, marketInfo.PricePrecision);
		}

		#endregion        

		#region | 函数 |

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetPrePostSnapshot(string, string, IList{string}, Action{QuotePrePostSnapshot})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>
		/// <param name="returnFieldNames">返回的字段列表</param>
		/// <param name="callback">异步回调函数</param>
		public override QuotePrePostSnapshot GetPrePostSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null, Action<QuotePrePostSnapshot> callback = null)
		{
			// With a callback the fetch runs on TaskScheduler.Default and the method returns null.
			// The caller must read the result in the callback. If the fetch throws, the callback
			// is not invoked and the exception stays on a Task that nobody holds.
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					// prodCode, marketCode and returnFieldNames are captured by the lambda, so the
					// caller should not change the field list until the callback has run.
					callback(FetchPrePostSnapshot(prodCode, marketCode, returnFieldNames));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}
			else
			{
				// 同步执行
				return FetchPrePostSnapshot(prodCode, marketCode, returnFieldNames);
			}
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetPrePostSnapshot(IList{QuoteCode}, IList{string}, Action{IList{QuotePrePostSnapshot}})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>        
		/// <param name="returnFieldNames">返回的字段列表</param>
		/// <param name="callback">异步回调函数</param> 
		public override IList<QuotePrePostSnapshot> GetPrePostSnapshot(IList<QuoteCode> productKeys, IList<string> returnFieldNames = null, Action<IList<QuotePrePostSnapshot>> callback = null)
		{
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					// The call omits the callback, so it takes the synchronous path below. The
					// whole batch result is then handed to the callback in one call.
					callback(GetPrePostSnapshot(productKeys, returnFieldNames));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}

			List<QuotePrePostSnapshot> result = new List<QuotePrePostSnapshot>();

			// 根据session进行分组
			Dictionary<ISession, List<QuoteCode>> group_productKeys = new Dictionary<ISession, List<QuoteCode>>();
			foreach (var product in productKeys)
			{
				// Sessions are the dictionary keys, so products whose Mic values map to the same
				// session share one request. For example, Mics A and B on session S1 plus Mic C on
				// S2 give two requests: one with two records and one with one record.
				if (sessionsByMarket.ContainsKey(product.Mic))
				{
					if (!group_productKeys.ContainsKey(sessionsByMarket[product.Mic]))
					{
						group_productKeys.Add(sessionsByMarket[product.Mic], new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket[product.Mic]].Add(product);
				}
				else
				{
					// A Mic missing from sessionsByMarket falls back to the first session in the
					// map. If the map is empty, FirstOrDefault yields null and Dictionary.Add
					// throws ArgumentNullException, so at least one session must be registered.
					if (!group_productKeys.ContainsKey(sessionsByMarket.Values.FirstOrDefault()))
					{
						group_productKeys.Add(sessionsByMarket.Values.FirstOrDefault(), new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket.Values.FirstOrDefault()].Add(product);
				}
			}

			// 按照session分别进行查询
			foreach (var item in group_productKeys)
			{
				// Results are appended one session group after another. When products from
				// different sessions are interleaved, the output order differs from the order of
				// productKeys.
				result.AddRange(FetchPrePostSnapshots(item.Value, item.Key, returnFieldNames));
			}

			return result;
		}

		/// <summary>
		/// Builds one request for every product sent on this session, with a record holding
		/// ProdCode and MarketCode per product. It parses every record in the response.
		/// </summary>
		private IList<QuotePrePostSnapshot> FetchPrePostSnapshots(IList<QuoteCode> productKeys, ISession session, IList<string> returnFieldNames = null)
		{
			List<QuotePrePostSnapshot> result = new List<QuotePrePostSnapshot>();

			IHsCommMessage requestMessage = session.CreateMessage(3, 3017);
			IGroup requestMsgProductGroup = requestMessage.SetGroup(20030);

			// If the product group cannot be created, an empty list is returned and no call is
			// made.
			if (requestMsgProductGroup == null)
			{
				return result;
			}

			foreach (var productKey in productKeys)
			{
				// 组装产品
				IRecord requestProvRecord = requestMsgProductGroup.AddRecord();
				requestProvRecord.GetItem(48).SetString(productKey.ProdCode);
				requestProvRecord.GetItem(167).SetString(productKey.MarketCode);
			}

			// Return field names are sent as strings here. The single-product path below parses
			// them as unsigned integers instead.
			if (returnFieldNames != null)
			{
				IGroup requestReturnFieldGroup = requestMessage.SetGroup(20057);
				foreach (var fieldName in returnFieldNames)
				{
					requestReturnFieldGroup.AddRecord().GetItem(20058).SetString(fieldName);
				}
			}

			IHsCommMessage responseMessage;

			try
			{
				// Blocks the calling thread until the session answers or the 10000 timeout passes.
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				// Session failures are logged and the request is released. They are then rethrown
				// as QuoteAdapterException, which keeps the SDK error number and text and has the
				// original as inner exception.
				string logMessage = QuoteConst.LogMessage.GetHkVCMSnapshot;
				string tipMessage = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tipMessage, logMessage);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// 获取返回的行情信息
			IGroup responseProductGroup = responseMessage.GetGroup(20030);
			// Unlike the single-product path, there is no IsExist check here. A response without
			// the product group simply yields an empty list.
			if (responseProductGroup != null)
			{
				int count = responseProductGroup.RecordCount;

				for (int i = 0; i < count; i++)
				{
					IRecord irecord = responseProductGroup.GetRecord(i);

					string marketCode;
					// When a record carries no market info, the market list for the code returned
					// through the out parameter is requested before the record is parsed.
					if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCode))
					{
						GetMarketList(marketCode);
					}

					QuotePrePostSnapshot quote = IRecordParseHelper.ParseToPrePostSnapshot(irecord);

					result.Add(quote);
				}

				// The messages are released only after every record has been parsed, because the
				// IRecord objects are read from responseMessage.
				requestMessage.Dispose();
				responseMessage.Dispose();
			}

			return result;
		}

		/// <summary>
		/// 内部实现getPrePostSnapshot
		/// </summary>
		/// <returns></returns>
		private QuotePrePostSnapshot FetchPrePostSnapshot(string prodCode, string marketCode, IList<string> returnFieldNames = null)
		{
			// 查询行情首先确保基础数据更新
			if (GetSnapshotByCache(prodCode, marketCode) == null)
			{
				// When the cache has no snapshot for this product, GetSnapshot is called first so
				// the base data is loaded. Its return value is not used.
				GetSnapshot(prodCode, marketCode);
			}

			// The session is chosen by marketCode here, while the batch overloads use the
			// QuoteCode's Mic.
			ISession session = FindSession(marketCode, QuoteConst.LogMessage.GetHkVCMSnapshot);

			IHsCommMessage requestMessage = session.CreateMessage(3, 3017);
			IGroup requestMsgGroup = requestMessage.SetGroup(20030);

			QuotePrePostSnapshot result = null;

			if (requestMsgGroup == null)
			{
				return result;
			}

			IRecord requestMsgRecord = requestMsgGroup.AddRecord();
			requestMsgRecord.GetItem(48).SetString(prodCode);
			requestMsgRecord.GetItem(167).SetString(marketCode);

			if (returnFieldNames != null)
			{
				foreach (var item in returnFieldNames)
				{
					// Each field name must parse as an unsigned integer. A name like "abc" makes
					// uint.Parse throw FormatException before any request is sent.
					requestMessage.SetGroup(20057).AddRecord().GetItem(20069).SetInt32(uint.Parse(item));
				}
			}

			IHsCommMessage responseMessage = null;

			try
			{
				// The response is left null until SyncCall returns, so nothing after the catch
				// block runs when the call fails.
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				string log = QuoteConst.LogMessage.GetPrePostSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// A response without the product group is treated as a server error. Its ErrorNo is
			// cast to int, it is logged with ErrorInfo, both messages are released, and
			// QuoteAdapterException is thrown.
			if (!responseMessage.IsExist(20030))
			{
				uint errorNo = responseMessage.ErrorNo;
				string errorInfo = responseMessage.ErrorInfo;

				string log = QuoteConst.LogMessage.GetPrePostSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, errorNo, errorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();
				responseMessage.Dispose();

				throw new QuoteAdapterException((int)errorNo, errorInfo);
			}

			IGroup responseMsgGroup = responseMessage.GetGroup(20030);

			if (responseMsgGroup != null)
			{
				// Only one product was requested, so only record 0 is read. Any further records
				// are ignored.
				IRecord irecord = responseMsgGroup.GetRecord(0);

				// 如果返回的行情对象中不包含市场代码信息时，表示无此市场信息
				// 补充查询市场信息
				string marketCodeValue = string.Empty;
				if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCodeValue))
				{
					GetMarketList(marketCodeValue);
				}

				// If the group is present but empty, nothing guards GetRecord(0), so what happens
				// depends on the SDK's handling of an out-of-range index.
				result = IRecordParseHelper.ParseToPrePostSnapshot(irecord);
			}

			// Both messages are released on the success path, and the locals are cleared so
			// neither can be used again.
			requestMessage.Dispose();
			responseMessage.Dispose();
			requestMessage = null;
			responseMessage = null;

			return result;
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetHKVCMSnapshot(QuoteCode, Action{HkvcmSnap})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>
		/// <param name="productKey">产品(ProdCode,MarketCode)</param>
		/// <param name="callback">异步回调函数</param>
		public override HkvcmSnap GetHKVCMSnapshot(QuoteCode productKey, Action<HkvcmSnap> callback = null)
		{
			// In the async case productKey is dereferenced inside the task. A null productKey
			// therefore surfaces on the discarded task rather than at the call site.
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					callback(FetchHkvcmSnapshot(productKey.ProdCode, productKey.MarketCode));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}
			else
			{
				// 同步执行
				return FetchHkvcmSnapshot(productKey.ProdCode, productKey.MarketCode);
			}
		}

		/// <summary>
		/// 内部实现GetSnapshot
		/// </summary>        
		private HkvcmSnap FetchHkvcmSnapshot(string prodCode, string marketCode)
		{
			// 查询行情首先确保基础数据更新
			if (GetSnapshotByCache(prodCode, marketCode) == null)
			{
				// Same precondition as the pre/post path: a base snapshot is fetched when the
				// cache has none.
				GetSnapshot(prodCode, marketCode);
			}

			ISession session = FindSession(marketCode, QuoteConst.LogMessage.GetHKVCMSnapshot);

			// Uses request function 3007 with the same product group layout as the pre/post
			// request, but sends no return field list.
			IHsCommMessage requestMessage = session.CreateMessage(3, 3007);
			IGroup requestMsgGroup = requestMessage.SetGroup(20030);

			HkvcmSnap result = null;

			if (requestMsgGroup == null)
			{
				return result;
			}

			IRecord requestMsgRecord = requestMsgGroup.AddRecord();
			requestMsgRecord.GetItem(48).SetString(prodCode);
			requestMsgRecord.GetItem(167).SetString(marketCode);

			IHsCommMessage responseMessage = null;

			try
			{
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				string log = QuoteConst.LogMessage.GetHKVCMSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// A missing product group is reported with the error number and text from the response
			// itself and raised as QuoteAdapterException.
			if (!responseMessage.IsExist(20030))
			{
				uint errorNo = responseMessage.ErrorNo;
				string errorInfo = responseMessage.ErrorInfo;

				string log = QuoteConst.LogMessage.GetHKVCMSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, errorNo, errorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();
				responseMessage.Dispose();

				throw new QuoteAdapterException((int)errorNo, errorInfo);
			}

			IGroup responseMsgGroup = responseMessage.GetGroup(20030);

			if (responseMsgGroup != null)
			{
				IRecord irecord = responseMsgGroup.GetRecord(0);

				// 如果返回的行情对象中不包含市场代码信息时，表示无此市场信息
				// 补充查询市场信息
				string marketCodeValue = string.Empty;
				if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCodeValue))
				{
					GetMarketList(marketCodeValue);
				}

				// The first record is parsed into an HkvcmSnap once any missing market info has
				// been requested.
				result = IRecordParseHelper.ParseToHkvcmSnapshot(irecord);
			}

			requestMessage.Dispose();
			responseMessage.Dispose();
			requestMessage = null;
			responseMessage = null;

			return result;
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetHKVCMSnapshot(IList{QuoteCode}, Action{IList{HkvcmSnap}})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>
		/// <param name="productKeys">产品数组</param>
		/// <param name="callback">异步回调函数</param>
		public override IList<HkvcmSnap> GetHKVCMSnapshot(IList<QuoteCode> productKeys, Action<IList<HkvcmSnap>> callback = null)
		{
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					// Runs the synchronous batch overload inside the task and passes the combined
					// list to the callback.
					callback(GetHKVCMSnapshot(productKeys));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}

			List<HkvcmSnap> result = new List<HkvcmSnap>();

			// 根据session进行分组
			Dictionary<ISession, List<QuoteCode>> group_productKeys = new Dictionary<ISession, List<QuoteCode>>();
			foreach (var product in productKeys)
			{
				// This is the same session grouping as the pre/post batch. Unknown Mics go to the
				// first session in sessionsByMarket.
				if (sessionsByMarket.ContainsKey(product.Mic))
				{
					if (!group_productKeys.ContainsKey(sessionsByMarket[product.Mic]))
					{
						group_productKeys.Add(sessionsByMarket[product.Mic], new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket[product.Mic]].Add(product);
				}
				else
				{
					if (!group_productKeys.ContainsKey(sessionsByMarket.Values.FirstOrDefault()))
					{
						group_productKeys.Add(sessionsByMarket.Values.FirstOrDefault(), new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket.Values.FirstOrDefault()].Add(product);
				}
			}

			// 按照session分别进行查询
			foreach (var item in group_productKeys)
			{
				// Each session group is fetched separately, and the lists are concatenated in
				// dictionary enumeration order.
				result.AddRange(FetchHkvcmSnapshots(item.Value, item.Key));
			}

			return result;
		}

		/// <summary>
		/// Sends one 3007 request containing a record for every product in this session's group,
		/// and parses every record that comes back.
		/// </summary>
		private IList<HkvcmSnap> FetchHkvcmSnapshots(IList<QuoteCode> productKeys, ISession session)
		{
			List<HkvcmSnap> result = new List<HkvcmSnap>();

			IHsCommMessage requestMessage = session.CreateMessage(3, 3007);
			IGroup requestMsgProductGroup = requestMessage.SetGroup(20030);

			// An empty list is returned when the product group cannot be created on the request.
			if (requestMsgProductGroup == null)
			{
				return result;
			}

			foreach (var productKey in productKeys)
			{
				// 组装产品
				IRecord requestProvRecord = requestMsgProductGroup.AddRecord();
				requestProvRecord.GetItem(48).SetString(productKey.ProdCode);
				requestProvRecord.GetItem(167).SetString(productKey.MarketCode);
			}

			IHsCommMessage responseMessage;

			try
			{
				// A failure here aborts the whole batch. Results already gathered for other
				// sessions in the caller are not returned.
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				string logMessage = QuoteConst.LogMessage.GetHKVCMSnapshot;
				string tipMessage = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tipMessage, logMessage);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// 获取返回的行情信息
			IGroup responseProductGroup = responseMessage.GetGroup(20030);
			if (responseProductGroup != null)
			{
				int count = responseProductGroup.RecordCount;

				for (int i = 0; i < count; i++)
				{
					IRecord irecord = responseProductGroup.GetRecord(i);

					string marketCode;
					// Market info is requested per record before parsing, so one batch can trigger
					// several GetMarketList calls.
					if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCode))
					{
						GetMarketList(marketCode);
					}

					HkvcmSnap quote = IRecordParseHelper.ParseToHkvcmSnapshot(irecord);

					result.Add(quote);
				}

				// Messages are released after the loop because the parsed records belong to
				// responseMessage.
				requestMessage.Dispose();
				responseMessage.Dispose();
			}

			return result;
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetHKCASSnapshot(QuoteCode, Action{HkcasSnap})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>
		/// <param name="productKey"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override HkcasSnap GetHKCASSnapshot(QuoteCode productKey, Action<HkcasSnap> callback = null)
		{
			// Like the other callback overloads, this returns null at once and delivers the
			// HkcasSnap only through the callback.
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					callback(FetchHkcasSnapshot(productKey.ProdCode, productKey.MarketCode));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}
			else
			{
				// 同步执行
				return FetchHkcasSnapshot(productKey.ProdCode, productKey.MarketCode);
			}
		}

		/// <summary>
		/// 内部实现GetHKCASSnapshot
		/// </summary>
		/// <param name="prodCode"></param>
		/// <param name="marketCode"></param>
		/// <returns></returns>
		private HkcasSnap FetchHkcasSnapshot(string prodCode, string marketCode)
		{
			// 查询行情首先确保基础数据更新
			if (GetSnapshotByCache(prodCode, marketCode) == null)
			{
				// A base snapshot is loaded first when the cache has none for this product.
				GetSnapshot(prodCode, marketCode);
			}

			ISession session = FindSession(marketCode, QuoteConst.LogMessage.GetHKCASSnapshot);

			// Uses request function 3008. Apart from the parser used on the result, the steps
			// match the VCM single fetch.
			IHsCommMessage requestMessage = session.CreateMessage(3, 3008);
			IGroup requestMsgGroup = requestMessage.SetGroup(20030);

			HkcasSnap result = null;

			if (requestMsgGroup == null)
			{
				return result;
			}

			IRecord requestMsgRecord = requestMsgGroup.AddRecord();
			requestMsgRecord.GetItem(48).SetString(prodCode);
			requestMsgRecord.GetItem(167).SetString(marketCode);

			IHsCommMessage responseMessage = null;

			try
			{
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				string log = QuoteConst.LogMessage.GetHKCASSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// When the product group is absent, the response's ErrorNo and ErrorInfo become the
			// thrown QuoteAdapterException, after both messages are released.
			if (!responseMessage.IsExist(20030))
			{
				uint errorNo = responseMessage.ErrorNo;
				string errorInfo = responseMessage.ErrorInfo;

				string log = QuoteConst.LogMessage.GetHKCASSnapshot;
				string tip = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, errorNo, errorInfo);
				QuoteAdapterLogger.Logger.LogError(tip, log);

				requestMessage.Dispose();
				responseMessage.Dispose();

				throw new QuoteAdapterException((int)errorNo, errorInfo);
			}

			IGroup responseMsgGroup = responseMessage.GetGroup(20030);

			if (responseMsgGroup != null)
			{
				IRecord irecord = responseMsgGroup.GetRecord(0);

				// 如果返回的行情对象中不包含市场代码信息时，表示无此市场信息
				// 补充查询市场信息
				string marketCodeValue = string.Empty;
				if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCodeValue))
				{
					GetMarketList(marketCodeValue);
				}

				// The first record is parsed with the CAS parser.
				result = IRecordParseHelper.ParseToHkcasSnapshot(irecord);
			}

			requestMessage.Dispose();
			responseMessage.Dispose();
			requestMessage = null;
			responseMessage = null;

			return result;
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.GetHKCASSnapshot(IList{QuoteCode}, Action{IList{HkcasSnap}})"/>
		/// <para> 同步Session（根据 QuoteCode 的 Mic 设置 Session）</para>
		/// </summary>
		/// <param name="productKeys"></param>
		/// <param name="callback"></param>
		/// <returns></returns>
		public override IList<HkcasSnap> GetHKCASSnapshot(IList<QuoteCode> productKeys, Action<IList<HkcasSnap>> callback = null)
		{
			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					// Delegates to the synchronous overload inside the task, so grouping and
					// fetching run off the caller's thread.
					callback(GetHKCASSnapshot(productKeys));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}

			List<HkcasSnap> result = new List<HkcasSnap>();

			// 根据session进行分组
			Dictionary<ISession, List<QuoteCode>> group_productKeys = new Dictionary<ISession, List<QuoteCode>>();
			foreach (var product in productKeys)
			{
				// Products are bucketed by the session mapped to their Mic, falling back to the
				// first registered session.
				if (sessionsByMarket.ContainsKey(product.Mic))
				{
					if (!group_productKeys.ContainsKey(sessionsByMarket[product.Mic]))
					{
						group_productKeys.Add(sessionsByMarket[product.Mic], new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket[product.Mic]].Add(product);
				}
				else
				{
					if (!group_productKeys.ContainsKey(sessionsByMarket.Values.FirstOrDefault()))
					{
						group_productKeys.Add(sessionsByMarket.Values.FirstOrDefault(), new List<QuoteCode>());
					}

					group_productKeys[sessionsByMarket.Values.FirstOrDefault()].Add(product);
				}
			}

			// 按照session分别进行查询
			foreach (var item in group_productKeys)
			{
				result.AddRange(FetchHkcasSnapshots(item.Value, item.Key));
			}

			return result;
		}

		/// <summary>
		/// Sends one 3008 request for all products that share this session, and collects a parsed
		/// HkcasSnap for each response record.
		/// </summary>
		private IList<HkcasSnap> FetchHkcasSnapshots(IList<QuoteCode> productKeys, ISession session)
		{
			List<HkcasSnap> result = new List<HkcasSnap>();

			IHsCommMessage requestMessage = session.CreateMessage(3, 3008);
			IGroup requestMsgProductGroup = requestMessage.SetGroup(20030);

			if (requestMsgProductGroup == null)
			{
				return result;
			}

			foreach (var productKey in productKeys)
			{
				// 组装产品
				IRecord requestProvRecord = requestMsgProductGroup.AddRecord();
				requestProvRecord.GetItem(48).SetString(productKey.ProdCode);
				requestProvRecord.GetItem(167).SetString(productKey.MarketCode);
			}

			IHsCommMessage responseMessage;

			try
			{
				// The call blocks with a 10000 timeout. Any H5SessionException is logged and
				// rethrown, which ends the batch.
				responseMessage = session.SyncCall(requestMessage, 10000);
			}
			catch (H5SessionException ex)
			{
				string logMessage = QuoteConst.LogMessage.GetHKCASSnapshot;
				string tipMessage = string.Format(QuoteConst.TipMessage.GetHKVCMSnapshotFail, ex.ErrorNo, ex.ErrorInfo);
				QuoteAdapterLogger.Logger.LogError(tipMessage, logMessage);

				requestMessage.Dispose();

				throw new QuoteAdapterException(ex.ErrorNo, ex.ErrorInfo, ex);
			}

			// 获取返回的行情信息
			IGroup responseProductGroup = responseMessage.GetGroup(20030);
			if (responseProductGroup != null)
			{
				int count = responseProductGroup.RecordCount;

				for (int i = 0; i < count; i++)
				{
					IRecord irecord = responseProductGroup.GetRecord(i);

					string marketCode;
					// Missing market info on a record triggers a market list query for its code
					// before that record is parsed.
					if (!IRecordParseHelper.HasMarketInfo(irecord, out marketCode))
					{
						GetMarketList(marketCode);
					}

					HkcasSnap quote = IRecordParseHelper.ParseToHkcasSnapshot(irecord);

					result.Add(quote);
				}

				requestMessage.Dispose();
				responseMessage.Dispose();
			}

			return result;
		}

		/// <summary>
		/// <see cref="VirtualQuoteBase.Sort(string, string, string, int, int, SortType, IList{string}, Action{string, string, IList{QuoteSnapshot}})"/>
		/// </summary>
		/// <param name="prodCode">初始指数代码</param>
		/// <param name="typeCode">初始指数代码的市场Code</param>
		/// <param name="sortFieldName">字段名</param>
		/// <param name="startIndex">排序起始位置</param>
		/// <param name="count">表示取的个数</param>
		/// <param name="sortType">排序方式</param>   
		/// <param name="returnFieldNames">返回的字段名列表</param>
		/// <param name="callback">异步回调函数</param>
		public override IList<QuoteSnapshot> Sort(string prodCode, string typeCode, string sortFieldName, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, IList<string> returnFieldNames = null, Action<string, string, IList<QuoteSnapshot>> callback = null)
		{
			// Maps the sort arguments onto a QuoteQueryRequest. prodCode and typeCode form the
			// single QuoteCode, and sortFieldName becomes Keyword. startIndex and count become
			// PageIndex and PageSize, so the defaults ask for page index 0 with size 100 in
			// descending order. MarketCodes is set to an empty list.
			QuoteQueryRequest sortParam = new QuoteQueryRequest();
			sortParam.ProdCode = new List<QuoteCode>() { new QuoteCode(prodCode, typeCode) };
			sortParam.MarketCodes = new List<string>();
			sortParam.Keyword = sortFieldName;
			sortParam.FieldNames = returnFieldNames;
			sortParam.PageIndex = startIndex;
			sortParam.PageSize = count;
			sortParam.Sort = sortType;

			if (callback != null)
			{
				// 异步执行
				Task.Factory.StartNew(() =>
				{
					// The callback gets prodCode and typeCode back along with the result, so one
					// handler can tell concurrent sort requests apart.
					callback(prodCode, typeCode, QueryProductSnapshots(sortParam));
				}, System.Threading.CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);
				return null;
			}
			else
			{
				// 同步执行
				return QueryProductSnapshots(sortParam);
			}
		}

		/// <summary>
		/// Synchronous overload that builds the same request as above and passes parseToProductMode
		/// through to QueryProductSnapshots. It has no callback variant.
		/// </summary>
		public override IList<QuoteSnapshot> Sort(string prodCode, string typeCode, string sortFieldName, IList<string> returnFieldNames, ParseToProductMode parseToProductMode, int startIndex = 0, int count = 100, SortType sortType = SortType.DESC)
		{
			QuoteQueryRequest sortParam = new QuoteQueryRequest();
			sortParam.ProdCode = new List<QuoteCode>() { new QuoteCode(prodCode, typeCode) };
			sortParam.MarketCodes = new List<string>();
			sortParam.Keyword = sortFieldName;
			sortParam.FieldNames = returnFieldNames;
			sortParam.PageIndex = startIndex;
			sortParam.PageSize = count;
			sortParam.Sort = sortType;

			return QueryProductSnapshots(sortParam, parseToProductMode);
		}

		#endregion
	}
}
