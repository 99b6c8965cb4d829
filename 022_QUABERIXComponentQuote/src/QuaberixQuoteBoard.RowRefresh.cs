/*
 * Turns quote data into display strings on the board's row view models and keeps the visible rows
 * matched to the scroll position. RefreshProductDetailAsync walks ProductDetail in step with the
 * data returned for ViewManager.Value. A row whose market and product codes already match keeps
 * its values. A row that now shows another product gets its identity fields set and its quote
 * values cleared, and rows past the data are blanked. With a DynamicQuoteBoardDataProvider, rows
 * are first filled from the provider's cache and then refetched after a short pause, unless
 * scrolling repeats or the update is cancelled. The other methods fill pre/post-market, stock,
 * fund and bank bond fields, writing NullDisplayString wherever a value is absent.
 */
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Component.Quote
{
	public partial class QuaberixQuoteBoard : ComponentBase, IHandle<ThemeChangedMessage>, IDisposable
	{
		/// <summary>
		/// Formats each pre-market and post-market field through FormatFieldValue with its own
		/// field key, all at one shared precision; the method contains no await, so it completes
		/// synchronously.
		/// </summary>
		private async Task UpdatePrePostDataAsync(QuoteBoardDetailVM vm, QuotePrePostSnapshot product)
		{
			QuoteSnapshot snapshot = ((IQuoteBase)QuaberixContext.QuoteAdapter).GetSnapshotByCache(product.ProdCode, product.MarketCode);
			// Falls back to 3 decimals when the product has no cached snapshot or the snapshot has
			// no MarketInfo.
			int pricePrecision = ((snapshot?.MarketInfo == null) ? 3 : snapshot.MarketInfo.PricePrecision);
			vm.PreLastPrice = FormatFieldValue("motion:PreLastPrice", snapshot, product.PreLastPrice, pricePrecision);
			vm.PrePrevClosePrice = FormatFieldValue("motion:PrePrevClosePrice", snapshot, product.PrePrevClosePrice, pricePrecision);
			vm.PreAvgPrice = FormatFieldValue("motion:PreAveragePrice", snapshot, product.PreAvgPrice, pricePrecision);
			vm.PreHighPrice = FormatFieldValue("motion:PreHighPrice", snapshot, product.PreHighPrice, pricePrecision);
			vm.PreLowPrice = FormatFieldValue("motion:PreLowPrice", snapshot, product.PreLowPrice, pricePrecision);
			vm.PreChange = FormatFieldValue("motion:PreChange", snapshot, product.PreChange, pricePrecision);
			vm.PreChangePct = FormatFieldValue("motion:PreChangePct", snapshot, product.PreChangePct, pricePrecision);
			vm.PreAmount = FormatFieldValue("motion:PreAmount", snapshot, product.PreAmount, pricePrecision);
			vm.PreBalance = FormatFieldValue("motion:PreBalance", snapshot, product.PreBalance, pricePrecision);
			vm.PostLastPrice = FormatFieldValue("motion:PostLastPrice", snapshot, product.PostLastPrice, pricePrecision);
			vm.PostPrevClosePrice = FormatFieldValue("motion:PostPrevClosePrice", snapshot, product.PostPrevClosePrice, pricePrecision);
			vm.PostAvgPrice = FormatFieldValue("motion:PostAveragePrice", snapshot, product.PostAvgPrice, pricePrecision);
			vm.PostHighPrice = FormatFieldValue("motion:PostHighPrice", snapshot, product.PostHighPrice, pricePrecision);
			vm.PostLowPrice = FormatFieldValue("motion:PostLowPrice", snapshot, product.PostLowPrice, pricePrecision);
			vm.PostChange = FormatFieldValue("motion:PostChange", snapshot, product.PostChange, pricePrecision);
			vm.PostChangePct = FormatFieldValue("motion:PostChangePct", snapshot, product.PostChangePct, pricePrecision);
			vm.PostAmount = FormatFieldValue("motion:PostAmount", snapshot, product.PostAmount, pricePrecision);
			vm.PostBalance = FormatFieldValue("motion:PostBalance", snapshot, product.PostBalance, pricePrecision);
		}

		/// <summary>
		/// Copies the industry name and formats the margin balances and two growth rates,
		/// substituting NullDisplayString for each missing value.
		/// </summary>
		private async Task UpdateStockBasicDataAsync(QuoteBoardDetailVM vm, IStockBasicData basicData)
		{
			// Precision comes from the cached snapshot and defaults to 2; it sets the decimals
			// passed to ConvertToChineseUnitNumber for both balances.
			int pricePrecision = (QuaberixContext.QuoteAdapter.GetSnapshotByCache(basicData.ProdCode, basicData.MarketCode)?.MarketInfo?.PricePrecision ?? 2);
			vm.IndustryNameSW2 = basicData.IndustryNameSW;
			vm.FinanceBalance = (basicData.FinanceBalance.HasValue ? QuoteUtil.ConvertToChineseUnitNumber(basicData.FinanceBalance.Value, pricePrecision) : NullDisplayString);
			vm.SecurityBalance = (basicData.SecurityBalance.HasValue ? QuoteUtil.ConvertToChineseUnitNumber(basicData.SecurityBalance.Value, pricePrecision) : NullDisplayString);
			// Growth rates show four decimals whatever the precision, so 12.3 becomes "12.3000".
			vm.MainInComeGrowthRate = (basicData.HsFaYoyGopcost.HasValue ? basicData.HsFaYoyGopcost.Value.ToString("0.0000") : NullDisplayString);
			vm.NIAShareholdersGrowthRate = (basicData.HsFaYoyNetprofitofsh.HasValue ? basicData.HsFaYoyNetprofitofsh.Value.ToString("0.0000") : NullDisplayString);
		}

		private async Task UpdateFundBasicDataAsync(QuoteBoardDetailVM vm, IFundBasicData basicData)
		{
			// Fixed decimal count for most fund figures: with F4, 1.23456 displays as "1.2346";
			// the same value is passed to ConvertToChineseUnitNumber for LatestShare.
			int index = 4;
			vm.LastNetValue = ((!basicData.LastNetValue.HasValue) ? NullDisplayString : basicData.LastNetValue.Value.ToString($"F{index}"));
			vm.TotalNetValue = ((!basicData.TotalNetValue.HasValue) ? NullDisplayString : basicData.TotalNetValue.Value.ToString($"F{index}"));
			// Null and empty text fields both display as NullDisplayString.
			vm.LastNetDate = (string.IsNullOrEmpty(basicData.LastNetDate) ? NullDisplayString : basicData.LastNetDate);
			vm.NearlyAWeek = (basicData.NearlyAWeek.HasValue ? basicData.NearlyAWeek.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlyAMonth = (basicData.NearlyAMonth.HasValue ? basicData.NearlyAMonth.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlyThreeMonth = (basicData.NearlyThreeMonth.HasValue ? basicData.NearlyThreeMonth.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlySixMonth = (basicData.NearlySixMonth.HasValue ? basicData.NearlySixMonth.Value.ToString($"F{index}") : NullDisplayString);
			vm.YearToDate = (basicData.YearToDate.HasValue ? basicData.YearToDate.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlyAYear = (basicData.NearlyAYear.HasValue ? basicData.NearlyAYear.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlyThreeYear = (basicData.NearlyThreeYear.HasValue ? basicData.NearlyThreeYear.Value.ToString($"F{index}") : NullDisplayString);
			vm.NearlyFiveYear = (basicData.NearlyFiveYear.HasValue ? basicData.NearlyFiveYear.Value.ToString($"F{index}") : NullDisplayString);
			vm.SinceEstablish = (basicData.SinceEstablish.HasValue ? basicData.SinceEstablish.Value.ToString($"F{index}") : NullDisplayString);
			vm.AnnualizedYield = (basicData.AnnualizedYield.HasValue ? basicData.AnnualizedYield.Value.ToString("0.0000") : NullDisplayString);
			vm.InceptionDate = (string.IsNullOrEmpty(basicData.InceptionDate) ? NullDisplayString : basicData.InceptionDate);
			vm.DateOfExpiry = (string.IsNullOrEmpty(basicData.DateOfExpiry) ? NullDisplayString : basicData.DateOfExpiry);
			vm.InvestmentType = (string.IsNullOrEmpty(basicData.InvestmentType) ? NullDisplayString : basicData.InvestmentType);
			vm.InvestmentTypePos = (string.IsNullOrEmpty(basicData.InvestmentTypePos) ? NullDisplayString : basicData.InvestmentTypePos);
			vm.LatestShare = (basicData.LatestShare.HasValue ? QuoteUtil.ConvertToChineseUnitNumber(basicData.LatestShare.Value, index) : NullDisplayString);
			vm.RedemptionStatus = (string.IsNullOrEmpty(basicData.RedemptionStatus) ? NullDisplayString : basicData.RedemptionStatus);
			vm.FundManager = (string.IsNullOrEmpty(basicData.FundManager) ? NullDisplayString : basicData.FundManager);
			vm.FundCompany = (string.IsNullOrEmpty(basicData.FundCompany) ? NullDisplayString : basicData.FundCompany);
			vm.FundCustodian = (string.IsNullOrEmpty(basicData.FundCustodian) ? NullDisplayString : basicData.FundCustodian);
			vm.MillionFundIncome = (basicData.MillionFundIncome.HasValue ? basicData.MillionFundIncome.Value.ToString("0.0000") : NullDisplayString);
			vm.SevenDayAnnualization = (basicData.SevenDayAnnualization.HasValue ? basicData.SevenDayAnnualization.Value.ToString("0.0000") : NullDisplayString);
		}

		private async Task UpdateBankBondBasicDataAsync(QuoteBoardDetailVM vm, IBankBondBasicData basicData)
		{
			// Coupon precision defaults to 4 when there is no cached snapshot or market info, so
			// 3.25 shows as "3.2500".
			int pricePrecision = (QuaberixContext.QuoteAdapter.GetSnapshotByCache(basicData.ProdCode, basicData.MarketCode)?.MarketInfo?.PricePrecision ?? 4);
			vm.Coupon = ((!basicData.IntersestThisCurrent.HasValue) ? NullDisplayString : basicData.IntersestThisCurrent.Value.ToString($"F{pricePrecision}"));
			vm.BondIssuer = (string.IsNullOrEmpty(basicData.AbbrChiName) ? NullDisplayString : basicData.AbbrChiName);
			vm.MainGrade = (string.IsNullOrEmpty(basicData.MainRating) ? NullDisplayString : basicData.MainRating);
			vm.BondGrade = (string.IsNullOrEmpty(basicData.Rating) ? NullDisplayString : basicData.Rating);
			// MaturityDay is shown as given, without conversion.
			vm.RemainingMaturity = (string.IsNullOrEmpty(basicData.MaturityDay) ? NullDisplayString : basicData.MaturityDay);
		}

		/// <summary>
		/// Brings ProductDetail in line with the rows at ViewManager.Value, rewriting only rows
		/// whose product changed so that unchanged rows keep their live quote values.
		/// </summary>
		private async Task RefreshProductDetailAsync()
		{
			// The token is read once, before any await; if updateCancellation is null,
			// GetValueOrDefault yields a default token that never reports cancellation, so the
			// refresh runs to the end.
			CancellationToken? cancellationToken = updateCancellation?.Token;
			// Dynamic providers get an immediate pass from cached data, so the grid updates before
			// the fetch below completes.
			if (DataProvider is DynamicQuoteBoardDataProvider dynamicProvider)
			{
				// The cache is read for the current offset and then skipped by the offset's
				// position inside its page: with Value 45 and PageSize 20, the first 5 cached
				// snapshots are dropped, and at most ProductDetail.Count are kept.
				List<QuoteSnapshot> cacheResult = dynamicProvider.GetCacheData(ViewManager.Value).Skip(ViewManager.Value % dynamicProvider.PageSize).Take(ProductDetail.Count).ToList();
				int rowIndex = 0;
				for (; rowIndex < cacheResult.Count; rowIndex++)
				{
					QuoteBoardDetailVM vm = ProductDetail[rowIndex];
					QuoteSnapshot item = cacheResult[rowIndex];
					// Rows already showing this product are skipped, leaving their current prices
					// in place.
					if (vm.MarketCode != item.MarketCode || vm.ProdCode != item.ProdCode)
					{
						// Index is the 1-based position in the full list: offset 45 at row 0 shows
						// "46".
						vm.Index = $"{ViewManager.Value + rowIndex + 1}";
						vm.MarketCode = item.MarketCode;
						vm.ProdCode = item.ProdCode;
						vm.DisplayProdCode = item.DisplayProdCode;
						vm.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(item.ProdCode, item.MarketCode);
						vm.Name = item.Name;
						vm.PinYinSpelling = item.PinYinSpelling;
						vm.SetLastPriceValue(decimal.Zero);
						vm.SetChangePctValue(decimal.Zero);
						// BlockType is computed only when the layout has that field; otherwise the
						// row keeps its previous value.
						if (FindLayoutField("BlockType") != null)
						{
							vm.BlockType = BlockDisplayContext.GetBlockType(vm.MarketCode);
						}
						ClearQuoteValues(vm, null);
					}
				}
				// Rows past the cached slice but still within TotalRecordCount get their number
				// and NullDisplayString placeholders, since records exist there but were not in
				// the cached data.
				for (; rowIndex < Math.Min(ProductDetail.Count, DataProvider.TotalRecordCount); rowIndex++)
				{
					QuoteBoardDetailVM vm = ProductDetail[rowIndex];
					vm.Index = $"{ViewManager.Value + rowIndex + 1}";
					vm.MarketCode = string.Empty;
					vm.ProdCode = string.Empty;
					vm.DisplayProdCode = NullDisplayString;
					vm.IsIndividualStock = false;
					vm.Name = NullDisplayString;
					vm.PinYinSpelling = null;
					vm.SetLastPriceValue(decimal.Zero);
					vm.SetChangePctValue(decimal.Zero);
					vm.BlockType = NullDisplayString;
					ClearQuoteValues(vm, null);
				}
				// Rows beyond the total record count are blanked with empty strings and no index
				// number.
				for (; rowIndex < ProductDetail.Count; rowIndex++)
				{
					QuoteBoardDetailVM vm = ProductDetail[rowIndex];
					vm.Index = string.Empty;
					vm.MarketCode = string.Empty;
					vm.ProdCode = string.Empty;
					vm.DisplayProdCode = string.Empty;
					vm.Name = string.Empty;
					vm.SetLastPriceValue(decimal.Zero);
					vm.SetChangePctValue(decimal.Zero);
					vm.BlockType = string.Empty;
					ClearQuoteValues(vm, string.Empty);
				}
				// While scrolling repeats, only the cached pass runs and the fetch is skipped.
				if (isRepeatScrolling)
				{
					return;
				}
				// The 50 ms pause lets a cancellation of this token arriving in that window stop
				// the fetch before it starts.
				await Task.Delay(50);
				if (cancellationToken.GetValueOrDefault().IsCancellationRequested)
				{
					return;
				}
			}
			// Fetches the viewport's rows; every provider reaches this point, dynamic ones after
			// the cached pass.
			List<QuoteSnapshot> result = await DataProvider.GetData(ViewManager.Value, ViewManager.ViewportSize);
			// On cancellation or null data, the rows keep whatever the cached pass or an earlier
			// refresh left in them.
			if (cancellationToken.GetValueOrDefault().IsCancellationRequested || result == null)
			{
				return;
			}
			int minLength = Math.Min(result.Count, ProductDetail.Count);
			for (int index = 0; index < minLength; index++)
			{
				QuoteBoardDetailVM vm = ProductDetail[index];
				QuoteSnapshot item = result[index];
				// A theme change forces every row with data to be rebuilt even when its product is
				// unchanged.
				if (IsThemeChanged || vm.MarketCode != item.MarketCode || vm.ProdCode != item.ProdCode)
				{
					vm.Index = $"{ViewManager.Value + index + 1}";
					vm.MarketCode = item.MarketCode;
					vm.ProdCode = item.ProdCode;
					vm.DisplayProdCode = item.DisplayProdCode;
					vm.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(item.ProdCode, item.MarketCode);
					vm.Name = item.Name;
					vm.PinYinSpelling = item.PinYinSpelling;
					vm.SetLastPriceValue(decimal.Zero);
					vm.SetChangePctValue(decimal.Zero);
					if (FindLayoutField("BlockType") != null)
					{
						vm.BlockType = BlockDisplayContext.GetBlockType(vm.MarketCode);
					}
					ClearQuoteValues(vm, null);
				}
			}
			// Rows past the fetched data are blanked, which also replaces any placeholders the
			// cached pass set on those rows.
			for (int index = minLength; index < ProductDetail.Count; index++)
			{
				QuoteBoardDetailVM vm = ProductDetail[index];
				vm.Index = string.Empty;
				vm.MarketCode = string.Empty;
				vm.ProdCode = string.Empty;
				vm.DisplayProdCode = string.Empty;
				vm.Name = string.Empty;
				vm.SetLastPriceValue(decimal.Zero);
				vm.SetChangePctValue(decimal.Zero);
				vm.BlockType = string.Empty;
				ClearQuoteValues(vm, string.Empty);
			}
		}
	}
}
