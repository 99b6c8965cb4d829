/*
 * Loads and maintains a T-type option board for one underlying. InitializeData fetches the
 * quotation list on a background thread, wraps it in a FixedQuoteTBoardDataProvider, reads expiry
 * months and price precision, resets the viewport, fills the rows, and then selects the first row
 * and raises the underlying-changed event. Filling the viewport copies provider rows into the
 * reused ProductDetail row objects and blanks the rest. It then compares the codes now shown with
 * _subscribedQuoteCodes to decide what to unsubscribe and subscribe. One CancellationTokenSource,
 * shared across calls, lets a newer InitializeData make an older one stop after its fetch or its
 * unsubscribe.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteTTypeBoard : ComponentBase, IDisposable,
        IHandle<ThemeChangedMessage>
    {
        /// <summary>
        /// Reads every record from the provider (start 0, count TotalRecordCount) and registers the
        /// put legs for a P_Quote board, or the call legs otherwise. The market name gets the
        /// matching suffix. It needs _quoteTBoardDataProvider to exist, so it can only run after
        /// InitializeData has built one.
        /// </summary>
        public async void RefreshBoard()
        {
            List<TQuotationModel> qs = await _quoteTBoardDataProvider.GetData(0, _quoteTBoardDataProvider.TotalRecordCount);
            ClearAllProductQuote();
            if (this.QuoteType == QuoteTBoardType.P_Quote)
            {
                UserContext.CurrentQuoteListProvider.Register(qs.Select(d => new QuoteCode(d.POptionCode.ProdCode, d.POptionCode.MarketCode)).ToList());
                this.CurrentMarketName = this.UnderlyingStockName + Str_Quote_Put_QuoteBoard_Prefix;
            }
            else
            {
                UserContext.CurrentQuoteListProvider.Register(qs.Select(d => new QuoteCode(d.COptionCode.ProdCode, d.COptionCode.MarketCode)).ToList());
                this.CurrentMarketName = this.UnderlyingStockName + Str_Quote_Call_QuoteBoard_Prefix;
            }
        }


        /// <summary>
        /// Does nothing unless both ProdCode and MarketCode are non-blank.
        /// </summary>
        public async void InitializeData(QuoteCode underlyinQuoteCode)
        {
            if (!string.IsNullOrWhiteSpace(underlyinQuoteCode.ProdCode) &&
                !string.IsNullOrWhiteSpace(underlyinQuoteCode.MarketCode))
            {
                // Cancels the previous call's token and creates a new source for this call. An
                // older call still awaiting its fetch will then see cancellation and return before
                // replacing the provider.
                _refreshSubjectCancelTokenSource?.Cancel();
                _refreshSubjectCancelTokenSource?.Dispose();
                _refreshSubjectCancelTokenSource = new CancellationTokenSource();
                var getchaintoken = _refreshSubjectCancelTokenSource.Token;

                var param = new List<TTypeQuotationFilterParam>();
                param.Add(new TTypeQuotationFilterParam()
                {
                    Underlying = underlyinQuoteCode.ProdCode,
                    UnderlyingHqTypeCode = underlyinQuoteCode.MarketCode
                });
                List<TTypeQuotation> result = null;
                // Cleared before the fetch, so the old name is not shown while the new underlying
                // loads.
                this.UnderlyingStockName = null;
                try
                {
                    // Task.Run moves the adapter call off the calling thread, so the UI does not
                    // wait on it.
                    result = await Task.Run(() =>
                       UserContext.HSProtoAdapter.GetTTypeQuotationList(param)
                    );
                }
                catch (Exception ex4)
                {
                    // On failure the quotes are cleared and the method returns, leaving the
                    // previous provider and viewport settings as they were.
                    QuoteLogger.Logger.LogException(ex4, "UserContext.HSProtoAdapter.GetTTypeQuotationList");
                    ClearAllProductQuote();
                    return;
                }
                // Set when a newer InitializeData call has already replaced the token source.
                if (getchaintoken.IsCancellationRequested)
                {
                    return;
                }
                if (_quoteTBoardDataProvider != null)
                {
                    // The previous provider is cleared before the field is pointed at the new one.
                    await _quoteTBoardDataProvider.ClearAll();
                }
                _quoteTBoardDataProvider = await Task.Run(() =>
                    new FixedQuoteTBoardDataProvider(result));
                // 数据源在 SetData 之后才有行：先取全部到期月份
                await _quoteTBoardDataProvider.SetData(null);
                 
                // Read only after SetData(null), because the provider has no rows before that
                // call.
                this.ExerciseMonth = _quoteTBoardDataProvider.GetExpireMonth();

                // A precision of 2 is the default when no snapshot with MarketInfo is found for
                // the first row.
                this._pricePrecision = 2;
                // Precision comes from the call leg of the first row only. The cache is tried
                // first, then a direct fetch whose exception is swallowed, which leaves the
                // snapshot null.
                var underlyings = await _quoteTBoardDataProvider.GetData(0, 1);
                if (underlyings.Count == 1)
                {
                    var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(underlyings[0].COptionCode.ProdCode, underlyings[0].COptionCode.MarketCode);
                    if (snapshot == null)
                    {
                        try
                        {
                            snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(underlyings[0].COptionCode.ProdCode, underlyings[0].COptionCode.MarketCode);

                        }
                        catch
                        {
                            snapshot = null;
                        }
                    }
                    if (snapshot != null && snapshot.MarketInfo != null)
                    {
                        this._pricePrecision = snapshot.MarketInfo.PricePrecision;
                    }
                }
                // Scrolls back to the top and sizes the scroll range to the new row count.
                this.ViewManager.Value = 0;
                this.ViewManager.TotalCount = _quoteTBoardDataProvider.TotalRecordCount;
                // Fills the rows and then subscribes; passing the token lets a newer call stop the
                // subscribe step.
                await this.RefreshTViewportSourceAsync(getchaintoken);

                //目前標的物
                this._yValueLockDataGrid.SelectionChanged -= new SelectionChangedEventHandler(dgPut_SelectionChanged);
                // The handler is detached while SelectedIndex is set in code, so the selection
                // does not fire dgPut_SelectionChanged; it is attached again after the block.
                if (this._yValueLockDataGrid != null && this.ProductDetail.Count > 0 && this._quoteTBoardDataProvider.TotalRecordCount > 0)
                {
                    this._yValueLockDataGrid.SelectedIndex = 0;
                    this._hierarchyLockDataGrid.SelectedIndex = -1;
                    this._xValueLockDataGrid.SelectedIndex = -1;
                    // Announces the first row's call and put codes as the new underlying
                    // selection, with Call as the option type.
                    var args = new QuaberixQuoteTBoardEventArgs(
                                new QuoteCode(this.ProductDetail[0].COptionCode.ProdCode, this.ProductDetail[0].COptionCode.MarketCode),
                                new QuoteCode(this.ProductDetail[0].POptionCode.ProdCode, this.ProductDetail[0].POptionCode.MarketCode),
                                TOptionType.Call,
                                QuaberixQuoteTTypeBoard.UnderlyingChangedEvent);
                    OnUnderlyingChanged(args);
                }
                this._yValueLockDataGrid.SelectionChanged += new SelectionChangedEventHandler(dgPut_SelectionChanged);
            }
        }

        /// <summary>
        /// 重新填入目前可視範圍的資料，並更新行情訂閱
        /// </summary>
        /// <param name="token"></param>
        private async Task RefreshTViewportSourceAsync(CancellationToken? token)
        {
            await RefreshTViewportSourceAsync();
            await SubscribeTViewportAsync(token);
        }

        /// <summary>
        /// DetailViewportSource更換時呼叫，填入ProductDetail
        /// </summary>
        private async Task RefreshTViewportSourceAsync()
        {
            // ViewManager.Value is the start index and ViewportSize is the row count requested.
            var models = await _quoteTBoardDataProvider.GetData(this.ViewManager.Value, this.ViewManager.ViewportSize);

            // ProductDetail rows are reused, never recreated. For example, with 10 rows and 6
            // models, rows 0–5 are filled by the first loop and rows 6–9 are blanked by the
            // second.
            var _count = Math.Min(models.Count, this.ProductDetail.Count);

            for (int i = 0; i < _count; i++)
            {
                var me = this.ProductDetail[i];
                var src = models[i];

                #region 備援直接清空

                // Gives each leg an OptionVM if it is null, so the assignments below cannot hit a
                // null leg.
                if (me.COptionCode == null)
                {
                    me.COptionCode = new OptionVM();
                }
                if (me.POptionCode == null)
                {
                    me.POptionCode = new OptionVM();
                }

                #endregion


                me.COptionCode.ProdCode = src.COptionCode.ProdCode;
                me.COptionCode.MarketCode = src.COptionCode.MarketCode;
                // The individual-stock flag is looked up per leg from the code just copied.
                me.COptionCode.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(src.COptionCode.ProdCode, src.COptionCode.MarketCode, "");
                me.POptionCode.ProdCode = src.POptionCode.ProdCode;
                me.POptionCode.MarketCode = src.POptionCode.MarketCode;
                me.POptionCode.IsIndividualStock = UserContext.IndividualManager.ExistIndividualStock(src.POptionCode.ProdCode, src.POptionCode.MarketCode, "");
                me.ExercisePrice = src.ExercisePrice;
                // Uses _pricePrecision, so InitializeData sets the precision before the first
                // refresh.
                me.StrExercisePrice = QuoteUtil.ToString(src.ExercisePrice, this._pricePrecision);

                // Filled rows show NullDisplayString in their quote columns until a snapshot
                // arrives; unused rows get an empty string instead.
                this.EmptyAllColumns(me, this.NullDisplayString);
            }
            for (int i = _count; i < this.ProductDetail.Count; i++)
            {
                var me = this.ProductDetail[i];

                #region 備援直接清空

                if (me.COptionCode == null)
                {
                    me.COptionCode = new OptionVM();
                }
                if (me.POptionCode == null)
                {
                    me.POptionCode = new OptionVM();
                }

                #endregion

                me.COptionCode.ProdCode = string.Empty;
                me.COptionCode.MarketCode = string.Empty;
                me.POptionCode.ProdCode = string.Empty;
                me.POptionCode.MarketCode = string.Empty;
                me.ExercisePrice = 0;
                me.StrExercisePrice = string.Empty;

                this.EmptyAllColumns(me, string.Empty);
            }

        }
        /// <summary>
        /// 訂閱目前表格中的合約行情
        /// </summary>
        /// <param name="token"></param>
        private async Task SubscribeTViewportAsync(CancellationToken? token)
        {
            // Each non-empty leg adds two codes: its own code, and the same ProdCode with a "G"
            // prefix under market "HKF".
            var newSubscriptedQuoteCodeList = new List<QuoteCode>();

            foreach (var t in ProductDetail)
            {
                #region 重大bug--訂閱索引值null

                // Rows blanked by the refresh have an empty ProdCode, so they add nothing.
                if (!string.IsNullOrEmpty(t.COptionCode.ProdCode) &&
                       t.COptionCode.ProdCode != NullDisplayString)
                {
                    newSubscriptedQuoteCodeList.Add(new QuoteCode(t.COptionCode.ProdCode, t.COptionCode.MarketCode));
                    newSubscriptedQuoteCodeList.Add(new QuoteCode("G" + t.COptionCode.ProdCode, "HKF"));
                }
                if (!string.IsNullOrEmpty(t.POptionCode.ProdCode) &&
                    t.POptionCode.ProdCode != NullDisplayString)
                {
                    newSubscriptedQuoteCodeList.Add(new QuoteCode(t.POptionCode.ProdCode, t.POptionCode.MarketCode));
                    newSubscriptedQuoteCodeList.Add(new QuoteCode("G" + t.POptionCode.ProdCode, "HKF"));
                }
                #endregion
            }

            //決定繼續保留訂閱的清單
            var unSubscribeList = _subscribedQuoteCodes.Intersect(newSubscriptedQuoteCodeList).ToList();
            //決定需要退訂閱的清單
            var unSubscribeList2 = _subscribedQuoteCodes.Except(unSubscribeList).ToList().FindAll(quoteCode =>
                quoteCode.MarketCode != "I002" && quoteCode.MarketCode != "I003" && quoteCode.MarketCode != "I004");

            // Codes in both the old and new lists are kept. The old codes minus the kept ones are
            // unsubscribed, except markets I002, I003 and I004, which this code never unsubscribes
            // or records. For example, old {A,B} and new {B,C} keep {B}, unsubscribe {A} and
            // subscribe {B,C}.
            _subscribedQuoteCodes = newSubscriptedQuoteCodeList.FindAll(quoteCode =>
                quoteCode.MarketCode != "I002" && quoteCode.MarketCode != "I003" && quoteCode.MarketCode != "I004");

            //先退訂閱不需要的
            await QuoteUtil.UnSubscribeQuoteAsync(this, unSubscribeList2.ToList());

            // If a newer InitializeData has cancelled this token, subscribing stops here, after
            // the unsubscribe has run.
            if (token.HasValue && token.Value.IsCancellationRequested)
            {
                return;
            }

            //訂閱需要訂閱的
            QuoteUtil.SubscribeQuote(this, _subscribedQuoteCodes);

            //繼續保留訂閱的合約，以快取行情更新數值
            foreach (var quoteCode in unSubscribeList)
            {
                // The refresh has just emptied the quote columns, so cached snapshots for kept
                // codes are applied through OnSnapshotPublished; codes with no cached snapshot are
                // skipped.
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(quoteCode.ProdCode, quoteCode.MarketCode);
                if (snapshot == null)
                {
                    continue;
                }
                OnSnapshotPublished(snapshot, this.ProductDetail, true);
            }
        }
    }
}
