/*
 * Turns quote pushes from the h5apiCharp adapter into this adapter's snapshot events, and issues
 * the subscriptions that produce those pushes. PublishSpotSnapshot and PublishSpotSnapshots first
 * check that the market is initialized. For Add or default requests on any market type except
 * 1547, they publish a current snapshot, then route by numeric market type through
 * DispatchSubscribe to a per-category Subscribe method. Each of these registers a Recv*SubMessage
 * callback with h5Adapter, using SubStockEx for several codes and SubStock for one. The callbacks
 * build a snapshot through SnapshotExtensions and raise the matching Published event; bond themes
 * and products are subscribed through subscription objects run on background tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5ApiImpl.Common;
using Alnonex.Framework.Communication;
using h5apiCharp;
using MarketCatalog;
using ModelConverters;
using FormatStrings;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
	public partial class ApiQuoteAdapter : VirtualQuoteBase
	{
		/// <summary>
		/// Handles bank theme pushes. a is a numeric market id turned into a market code, and b is
		/// cast to BankSubscribeThemeType to choose which getter on o and which SnapshotExtensions
		/// converter apply. Each listed theme raises one BankHQRecvModel carrying the converted
		/// object and the theme. A b value outside the listed cases falls through the switch and
		/// publishes nothing. The method returns 0 in every case.
		/// </summary>
		private int PublishBankQuote(int a, int b, CUhqYhjStockInfo o)
		{
			string marketCode = MarketRegistry.GetInstrumentCode(a, 0);
			switch ((BankSubscribeThemeType)b)
			{
				case BankSubscribeThemeType.RESULT_CBT_MarketMaking:
					{
						var hQCBTMarketMaking = o.GetHQCBTMarketMaking();
						var bankHQCBTMarketMaking = SnapshotExtensions.ToBankMarketMaking(hQCBTMarketMaking, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTMarketMaking,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode,
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_MarketOrder:
					{
						var hQCBTMarketOrder = o.GetHQCBTMarketOrder();
						var bankHQCBTMarketOrder = SnapshotExtensions.ToBankMarketOrder(hQCBTMarketOrder, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTMarketOrder,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode,
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_ProductStatics:
					{
						var hQCBTProductStatics = o.GetHQCBTProductStatics();
						var bankHQCBTProductStaticsSnapshot = SnapshotExtensions.ToBankProductStaticsSnapshot(hQCBTProductStatics, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTProductStaticsSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_TopofBook:
					{
						var hQCBTTopofBook = o.GetHQCBTTopofBook();
						var bankHQCBTTopofBookSnapshot = SnapshotExtensions.ToBankTopOfBookSnapshot(hQCBTTopofBook, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTTopofBookSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_DepthofBook:
					{
						var hQCBTDepthofBook = o.GetHQCBTDepthofBook();
						var bankHQCBTDepthofBookSnapshot = SnapshotExtensions.ToBankDepthOfBookSnapshot(hQCBTDepthofBook, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTDepthofBookSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_NewMarketMaking:
					{
						var hQCBTNewMarketMaking = o.GetHQCBTNewMarketMaking();
						var bankHQCBTNewMarketMakingSnapshot = SnapshotExtensions.ToBankNewMarketMakingSnapshot(hQCBTNewMarketMaking, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTNewMarketMakingSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_SumscopeTwoWayQuote:
					{
						var hQCBTSumscopeTwoWayQuote = o.GetHQCBTSumscopeTwoWayQuote();
						// The security id is read null-safely so the event's ProdCode is null when
						// the quote object is null.
						var prodCode = hQCBTSumscopeTwoWayQuote?.GetSecurityID();
						var bankHQCBTSumscopeTwoWayQuoteSnapshot = SnapshotExtensions.ToBankTwoWayQuoteSnapshot(hQCBTSumscopeTwoWayQuote, marketCode);
						// The ProdCode of the converted snapshot is used to fetch an extra
						// Sumscope record for market a. When one exists,
						// FillBankTwoWayQuoteSnapshot returns the snapshot that is published in
						// place of the plain conversion; otherwise the plain conversion is
						// published.
						var uhqYhjSumscopeHq = CH5Interface.UhqGetYhjSumscopeHq(a, bankHQCBTSumscopeTwoWayQuoteSnapshot.ProdCode);
						if (uhqYhjSumscopeHq != null)
						{
							bankHQCBTSumscopeTwoWayQuoteSnapshot = SnapshotExtensions.FillBankTwoWayQuoteSnapshot(uhqYhjSumscopeHq, bankHQCBTSumscopeTwoWayQuoteSnapshot);
						}
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTSumscopeTwoWayQuoteSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode,
							ProdCode = prodCode,
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_WDHB:
					{
						var hQCBTWDHB = o.GetHQCBTWDHB();
						var bankHQCBTWDHBSnapshot = SnapshotExtensions.ToBankWdhbSnapshot(hQCBTWDHB, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTWDHBSnapshot,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode
						});
						break;
					}
				case BankSubscribeThemeType.RESULT_CBT_BrokerOrder:
					{
						// Only this theme and the Sumscope two-way quote set ProdCode on the
						// event; every other case leaves it unset.
						var prodCode = o.GetHQCBTBrokerOrder().GetSecurityID();
						var hQCBTBrokerOrder = o.GetHQCBTBrokerOrder();
						var bankHQCBTBrokerOrder = SnapshotExtensions.ToBankBrokerOrder(hQCBTBrokerOrder, marketCode);
						RaiseOnBankHQPublished(this, new BankHQRecvModel()
						{
							ObjSnapshot = bankHQCBTBrokerOrder,
							ThemeType = (BankSubscribeThemeType)b,
							MarketCode = marketCode,
							ProdCode = prodCode,
						});
						break;
					}
			}
			return 0;
		}

		/// <summary>
		/// Picks the update mode from resultId. An empty array keeps All, a first element of 5
		/// gives OnlyBidOff, and any other first element gives OnlySimpleQuote. For example,
		/// resultId {5, 3} gives OnlyBidOff and {3} gives OnlySimpleQuote. regID, results and
		/// connectID are not read.
		/// </summary>
		public int RecvSpotSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			SnapUpdatingMode dataStatus = SnapUpdatingMode.All;
			if (Enumerable.Count(resultId) > 0)
			{
				if (resultId[0] == 5)
				{
					dataStatus = SnapUpdatingMode.OnlyBidOff;
				}
				else
				{
					dataStatus = SnapUpdatingMode.OnlySimpleQuote;
				}
			}
            var snapshot = SnapshotExtensions.BuildStockQuoteSnapshot(stockinfo, dataStatus);
            // A null result from the builder is dropped instead of being published.
            if (snapshot != null)
            {
				RaiseOnPublished(this, snapshot);
			}
			return 0;
		}

		/// <summary>
		/// Uses the same resultId-to-mode mapping as RecvSpotSubMessage but builds with
		/// BuildQuoteSnapshot and raises the result without a null check.
		/// </summary>
		public int RecvFutureSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			SnapUpdatingMode dataStatus = SnapUpdatingMode.All;
			if (Enumerable.Count(resultId) > 0)
			{
				if (resultId[0] == 5)
				{
					dataStatus = SnapUpdatingMode.OnlyBidOff;
				}
				else
				{
					dataStatus = SnapUpdatingMode.OnlySimpleQuote;
				}
			}
			RaiseOnPublished(this, SnapshotExtensions.BuildQuoteSnapshot(stockinfo, dataStatus));
			return 0;
		}

		/// <summary>
		/// Registered by SubscribeIndexStocks; its mode mapping and builder are the same as
		/// RecvFutureSubMessage.
		/// </summary>
		public int RecvXSHOSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			SnapUpdatingMode dataStatus = SnapUpdatingMode.All;
			if (Enumerable.Count(resultId) > 0)
			{
				if (resultId[0] == 5)
				{
					dataStatus = SnapUpdatingMode.OnlyBidOff;
				}
				else
				{
					dataStatus = SnapUpdatingMode.OnlySimpleQuote;
				}
			}
			RaiseOnPublished(this, SnapshotExtensions.BuildQuoteSnapshot(stockinfo, dataStatus));
			return 0;
		}

		/// <summary>
		/// Ignores resultId entirely and always builds a full snapshot with the flag set to false.
		/// </summary>
		public int RecvNEEQSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			var iNeeqHQSnapshot = SnapshotExtensions.BuildFullQuoteSnapshot(stockinfo, false);
			RaiseOnPublished(this, iNeeqHQSnapshot);
			return 0;
		}

		/// <summary>
		/// Registered by SubscribeFutureOptionStocks; uses the same mode mapping but builds through
		/// BuildAuctionQuoteSnapshotLogged.
		/// </summary>
		public int RecvFutureOptionSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			SnapUpdatingMode dataStatus = SnapUpdatingMode.All;
			if (Enumerable.Count(resultId) > 0)
			{
				if (resultId[0] == 5)
				{
					dataStatus = SnapUpdatingMode.OnlyBidOff;
				}
				else
				{
					dataStatus = SnapUpdatingMode.OnlySimpleQuote;
				}
			}
			RaiseOnPublished(this, SnapshotExtensions.BuildAuctionQuoteSnapshotLogged(stockinfo, dataStatus));
			return 0;
		}

		/// <summary>
		/// Builds the bond snapshot from connectID rather than from resultId, and raises
		/// RaiseOnGSQDBJPublished only when the builder returns a non-null value.
		/// </summary>
		public int RecvGDSYSubMessage(IStockInfo stockinfo, int regID, int results, ref int[] resultId, int connectID)
		{
			var bondQDBJSnapshot = SnapshotExtensions.BuildBondQdbjSnapshot(stockinfo, connectID);
			if (bondQDBJSnapshot != null)
			{
				RaiseOnGSQDBJPublished(this, bondQDBJSnapshot);
			}
			return 0;
		}

		/// <summary>
		/// Returns -99 after logging, without subscribing, when the market code is not in
		/// MKT_INITIALIZED. For Add, or the enum's default value, it raises the current snapshot
		/// from GetSnapshot before registering, except for market type 1547. Other sub types go
		/// straight to SubscribeSingleKey, and the method returns whatever the subscribe call
		/// returns.
		/// </summary>
		private int PublishSpotSnapshot(string prodCode, string marketCode, SubscribeType subType)
		{
			if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
			{
				QuoteAdapterLogger.Logger.LogInfo(StringTable.Get(3756) + marketCode + StringTable.Get(3784) + prodCode + StringTable.Get(3804), null);
				return -99;
			}
			int marketType = MarketRegistry.GetInstrumentId(marketCode);
			if (marketType != 1547)
			{
				if (subType == SubscribeType.Add || subType == default(SubscribeType))
				{
					var snapshot = GetSnapshot(prodCode, marketCode, null, null);
					base.RaiseOnPublished(this, snapshot);
				}
			}
			return SubscribeSingleKey(subType, marketType, prodCode);
		}

		/// <summary>
		/// Batch form of PublishSpotSnapshot. The log joins all codes with a separator, and
		/// snapshots are fetched with one GetSnapshot call over QuoteCode pairs that share
		/// marketCode. Each returned snapshot is raised, and then every code is dispatched in a
		/// single subscribe call.
		/// </summary>
		private int PublishSpotSnapshots(IList<string> prodCodes, string marketCode, SubscribeType subType)
		{
			if (!MarketRegistry.IsCodeInStatus(marketCode, MarketStatus.MKT_INITIALIZED))
			{
				QuoteAdapterLogger.Logger.LogInfo(StringTable.Get(3756) + marketCode + StringTable.Get(3784) + string.Join(StringTable.Get(474), prodCodes) + StringTable.Get(3804), null);
				return -99;
			}
			int marketType = MarketRegistry.GetInstrumentId(marketCode);
			if (marketType != 1547)
			{
				if (subType == SubscribeType.Add || subType == default(SubscribeType))
				{
					var quoteCodes = prodCodes.Select(code => new QuoteCode { ProdCode = code, MarketCode = marketCode }).ToList();
					foreach (var snapshot in GetSnapshot(quoteCodes, null, null))
					{
						base.RaiseOnPublished(this, snapshot);
					}
				}
			}
			return DispatchSubscribe(subType, marketType, prodCodes.ToArray());
		}

		/// <summary>
		/// Wraps the single code in a one-element array so both the single and batch paths share
		/// DispatchSubscribe.
		/// </summary>
		private int SubscribeSingleKey(SubscribeType subType, int marketType, string prodCode)
		{
			return DispatchSubscribe(subType, marketType, new string[] { prodCode });
		}

		/// <summary>
		/// Routes by numeric market type to the subscription method whose callback and result ids
		/// fit that category. Any type not listed falls to SubscribeFutureStocks; for example, 4356
		/// goes to SubscribeFutureOptionStocks, while an unlisted 300 goes to the futures path.
		/// </summary>
		private int DispatchSubscribe(SubscribeType subType, int marketType, string[] prodCodes)
		{
			switch (marketType)
			{
				case 257:
				case 258:
				case 261:
				case 262:
				case 513:
				case 514:
				case 1286:
				case 1287:
					return SubscribeSpotStocks(subType, marketType, prodCodes);
				case 3329:
					return SubscribeIndexStocks(subType, marketType, prodCodes);
				case 4355:
				case 4356:
				case 4357:
				case 4358:
					return SubscribeFutureOptionStocks(subType, marketType, prodCodes);
				case 267:
					return SubscribeNeeqStocks(subType, marketType, prodCodes);
				case 1547:
					return SubscribeBankStocks(subType, marketType, prodCodes);
				default:
					return SubscribeFutureStocks(subType, marketType, prodCodes);
			}
		}

		/// <summary>
		/// Passes result ids 5 and 3 by ref with a count of 2, the same pattern the index, futures
		/// and option methods use. More than one code uses SubStockEx with the whole array;
		/// otherwise SubStock gets the first code, which is null for an empty array because of
		/// FirstOrDefault.
		/// </summary>
		private int SubscribeSpotStocks(SubscribeType subType, int marketType, string[] prodCodes)
		{
			int[] resultIds = new int[] { 5, 3 };
			if (prodCodes.Length > 1)
			{
				return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, 2, ref resultIds, RecvSpotSubMessage, true);
			}
			return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), 2, ref resultIds, RecvSpotSubMessage, true);
		}

		private int SubscribeFutureStocks(SubscribeType subType, int marketType, string[] prodCodes)
		{
			int[] resultIds = new int[] { 5, 3 };
			if (prodCodes.Length > 1)
			{
				return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, 2, ref resultIds, RecvFutureSubMessage, true);
			}
			return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), 2, ref resultIds, RecvFutureSubMessage, true);
		}

		private int SubscribeIndexStocks(SubscribeType subType, int marketType, string[] prodCodes)
		{
			int[] resultIds = new int[] { 5, 3 };
			if (prodCodes.Length > 1)
			{
				return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, 2, ref resultIds, RecvXSHOSubMessage, true);
			}
			return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), 2, ref resultIds, RecvXSHOSubMessage, true);
		}

		private int SubscribeNeeqStocks(SubscribeType subType, int marketType, string[] prodCodes)
		{
			// Requests six result ids and passes resultIds.Length (6) as the count instead of the
			// fixed 2 used elsewhere.
			int[] resultIds = new int[] { 5, 3, 12, 6, 7, 8 };
			if (prodCodes.Length > 1)
			{
				return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, resultIds.Length, ref resultIds, RecvNEEQSubMessage, true);
			}
			return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), resultIds.Length, ref resultIds, RecvNEEQSubMessage, true);
		}

		private int SubscribeFutureOptionStocks(SubscribeType subType, int marketType, string[] prodCodes)
		{
			int[] resultIds = new int[] { 5, 3 };
			if (prodCodes.Length > 1)
			{
				return h5Adapter.SubStockEx(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes, 2, ref resultIds, RecvFutureOptionSubMessage, true);
			}
			return h5Adapter.SubStock(default(SubAttribute), ApiSubTypeHelper.ToSubAction(subType), marketType, marketType, prodCodes.FirstOrDefault(), 2, ref resultIds, RecvFutureOptionSubMessage, true);
		}

		/// <summary>
		/// Copies the arguments into a BondQdbjSubscription and runs its SubscribeTheme on a task.
		/// The method therefore returns before the subscription finishes and reports no result to
		/// the caller.
		/// </summary>
		public override void SubscribeBondBJHQ(string marketCode, BondSubscribeThemeType themeType, object targetObj, SubscribeType subType = SubscribeType.Add)
		{
			var subscription = new BondQdbjSubscription();
			subscription.marketCode = marketCode;
			subscription.themeType = themeType;
			subscription.Adapter = this;
			subscription.subType = subType;
			subscription.targetObj = targetObj;
			Task.Factory.StartNew(subscription.SubscribeTheme);
		}

		/// <summary>
		/// Registers OnBondQdbjReceived as the push handler for the given theme on the given market
		/// type.
		/// </summary>
		private int SubscribeBondQdbj(SubscribeType subType, int marketType, int themeType)
		{
			return h5Adapter.SubBondQDBJHq(ApiSubTypeHelper.ToSubAction(subType), marketType, themeType, OnBondQdbjReceived);
		}

		/// <summary>
		/// Converts the push, stamps it with the theme cast from b, and raises
		/// RaiseOnBondQDBJPublished. This is a different event from the RaiseOnGSQDBJPublished
		/// raised by RecvGDSYSubMessage. Returns 0.
		/// </summary>
		private int OnBondQdbjReceived(int a, int b, H5BondQdbjSnapshot o)
		{
			string marketCode = MarketRegistry.GetInstrumentCode(a, 0);
			BondSubscribeThemeType themeType = (BondSubscribeThemeType)b;
			var item = SnapshotExtensions.ToBondQdbjSnapshot(o, marketCode);
			item.ThemeType = themeType;
			RaiseOnBondQDBJPublished(this, item);
			return 0;
		}

		/// <summary>
		/// Follows the same background-task pattern as SubscribeBondBJHQ, but hands over a product
		/// list and runs SubscribeProducts.
		/// </summary>
		public override void SubscribeBondGSCJHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
		{
			var subscription = new BondGscjSubscription();
			subscription.products = products;
			subscription.Adapter = this;
			subscription.subType = subType;
			subscription.targetObj = targetObj;
			Task.Factory.StartNew(subscription.SubscribeProducts);
		}

		private int SubscribeBondGscj(SubscribeType subType, int marketType, IList<string> prodCodes)
		{
			// The codes are copied to an array for the h5Adapter call, and OnBondGscjReceived is
			// registered as the handler.
			return h5Adapter.SubBondGSCJHq(ApiSubTypeHelper.ToSubAction(subType), marketType, prodCodes.ToArray(), OnBondGscjReceived);
		}

		/// <summary>
		/// Only a is used, to resolve the market code; the theme argument b is ignored, and the
		/// converted item is raised through RaiseOnBondGSCJPublished.
		/// </summary>
		private int OnBondGscjReceived(int a, int b, H5BondGscjSnapshot o)
		{
			string marketCode = MarketRegistry.GetInstrumentCode(a, 0);
			var item = SnapshotExtensions.ToBondGscjSnapshot(o, marketCode);
			RaiseOnBondGSCJPublished(this, item);
			return 0;
		}
	}
}
