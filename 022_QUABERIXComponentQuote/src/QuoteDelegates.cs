/*
 * Declares the delegate types that quote controls use to raise events and to ask the host for
 * data. Handlers shaped (object sender, args) back events; the others are hooks whose results flow
 * back to the control. Query and Refresh delegates return record lists for a product code, market
 * and date, convert delegates turn a field's raw value into the one displayed, and the Spreads and
 * template delegates carry published values and template edits. Several of these types are the
 * field types of the static holders in QuoteHandlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common.Model;

namespace QUABERIX.Component.Quote
{
    public delegate void BackSpaceEventHandler(object sender, BackSpaceEventArgs e);

    /// <summary>
    /// Add, remove and update pass the template object itself; the rename delegate passes only
    /// oldName and newName, so its listener gets no template to work with.
    /// </summary>
    public delegate void ClaculateTemplateAddEventHandle(SpreadsCalculateTemplate template);

    public delegate void ClaculateTemplateRemoveEventHandle(SpreadsCalculateTemplate template);

    public delegate void ClaculateTemplateRenameEventHandle(string oldName, string newName);

    public delegate void ClaculateTemplateUpdateEventHandle(SpreadsCalculateTemplate template);

    public delegate void CorrelationAnalyzePulicConfigChangedEventHandle(CorrelationPublicConfig config);

    public delegate void CorrelationAnalyzeTemplateAddEventHandle(CorrelationAnalyzeTemplate template);

    public delegate void CorrelationAnalyzeTemplateRemoveEventHandle(CorrelationAnalyzeTemplate template);

    /// <summary>
    /// Like the calculate-template rename delegate, this one passes only the old and new names.
    /// </summary>
    public delegate void CorrelationAnalyzeTemplateRenameEventHandle(string oldName, string newName);

    public delegate void CorrelationAnalyzeTemplateUpdateEventHandle(CorrelationAnalyzeTemplate template);

    /// <summary>
    /// Unlike the event delegates, this one returns a value: a CorrelationVarietyResult computed
    /// from separate row and column code lists, with a DependencyObject passed alongside.
    /// </summary>
    public delegate CorrelationVarietyResult CorrelationVarietySelect(DependencyObject dependencyObject, List<QuoteCode> rowProducts, List<QuoteCode> columnProducts);

    /// <summary>
    /// Gets the view model and the snapshot as arguments, so the handler needs no stored reference
    /// to either.
    /// </summary>
    public delegate void DataUpdateVM(QuoteBoardDetailVM vm, QuoteSnapshot product);

    /// <summary>
    /// Returns one object from the field parameters and an object[] of values, in the manner of a
    /// multi-value converter.
    /// </summary>
    public delegate object ForegroundCustomConvertHandler(QuoteBoardFieldParam param, object[] values);

    public delegate void IndividualGroupChangedEventHandler(string name);

    /// <summary>
    /// targetIndex is where the listed group names are to go; IndividualStockMoveEventHandler adds
    /// the group name when moving stocks.
    /// </summary>
    public delegate void IndividualGroupMoveEventHandler(int targetIndex, List<string> items);

    public delegate void IndividualGroupNameChangedEventHandler(string oldName, string newName);

    public delegate void IndividualStockChangedEventHandler(string name, List<QuoteCode> items);

    public delegate void IndividualStockMoveEventHandler(string name, int targetIndex, List<QuoteCode> items);

    public delegate void QuaberixBusinessDetailExportEventHandler(object sender, QuaberixQuoteBusinessDetailExportEventArgs e);

    public delegate void QuaberixPopupSelectEventHandler(object sender, QuaberixPopupSelectArgs args);

    public delegate void QuaberixPricePositionSelectEventHandler(object sender, QuaberixPricePositionSelectArgs args);

    public delegate void QuaberixQuoteAHHandler(object sender, QuaberixQuoteAHArgs e);

    public delegate void QuaberixQuoteBidOfferEventHandler(object sender, QuaberixQuoteBidOfferEventArgs e);

    public delegate void QuaberixQuoteComparisonStockEventHandler(object sender, QuaberixQuoteComparisonMultiStockEventArgs e);

    public delegate void QuaberixQuoteEventHandler(object sender, QuaberixQuoteEventArgs e);

    public delegate void QuaberixQuoteMarketIndexDoubleClickEventHandler(object sender, QuaberixQuoteMarketIndexDoubleClickArgs args);

    public delegate void QuaberixQuoteMatrixEventHandler(object sender, QuaberixQuoteCorrelationEventArgs e);

    public delegate void QuaberixQuoteMultiStockEventHandler(object sender, QuaberixQuoteMultiStockEventArgs e);

    public delegate void QuaberixQuoteStockBlockWindowEventHandler(object sender, StockBlockWindowClickedEventArgs e);

    public delegate void QuaberixQuoteTBoardEventHandler(object sender, QuaberixQuoteTBoardEventArgs e);

    public delegate void QuaberixQuoteTypeSelectorEventHandler(object sender, QuaberixQuoteTypeSelectorEventArgs e);

    public delegate void QuaberixQuoteTypeWidthChangedEventHandler(object sender, QuaberixQuoteTypeWidthChangedEventArgs e);

    public delegate void KeyboardWizardTriggerEventHandler(object sender, KeyboardWizardTriggerEventArgs e);

    public delegate void MenuItemSelectedEventHandler(object sender, MenuItemSelectedEventArgs e);

    /// <summary>
    /// Passes the uncalculated inputs and the spreads values as two separate lists in one call.
    /// </summary>
    public delegate void MoreSpreadsValuesInitHandleEvent(List<QUABERIX.Common.Models.Quote.Model.UnCalculateData> unCalculateDatas, List<QUABERIX.Common.Models.Quote.Model.SpreadsValue> spreadsValues);

    public delegate void PriceSelectedCompleteHandler(object sender, PriceSelectedEventArgs args);

    /// <summary>
    /// Shares its signature with QuerySelfDefinedSnapShotHandler: a field list and a snapshot go
    /// in, and a field list comes out.
    /// </summary>
    public delegate List<QuoteSnapShotModel> QueryAddedSnapShotHandler(List<QuoteSnapShotModel> fields, QuoteSnapshot snapShot);

    public delegate List<YTMModel> QueryQuotTickYTMHandler(List<QuaberixQuoteTickVM> tickList, QuoteCode quoteCode);

    /// <summary>
    /// Defaults on a delegate come from its Invoke signature, so a caller may omit count (500) and
    /// type (InformationType.All), and the target method's own defaults are not used.
    /// </summary>
    public delegate List<AnnouncementModel> QueryQuoteAnnouncementHandler(string prodCode, string marketCode, DateTime date, int count = 500, InformationType type = InformationType.All);

    public delegate List<QuoteBoardColumnDataModel> QueryQuoteBoardColumnDataHandler(IList<QuoteSnapshot> products, List<QuoteBoardFieldParam> fieldList, bool isFirstUsed);

    public delegate List<QuoteBoardCustomFieldParam> QueryQuoteBoardColumnHandler();

    public delegate List<YTMModel> QueryQuoteDetialYTMHandler(List<TickInfoVM> tickList, QuoteCode quoteCode);

    /// <summary>
    /// Here count has no default, as in the transactions query.
    /// </summary>
    public delegate List<PayoutModel> QueryQuotePayoutHandler(string prodCode, string marketCode, DateTime date, int count);

    public delegate List<HoldPositionModel> QueryQuotePositonHandler(string prodCode, string marketCode);

    /// <summary>
    /// Defaults match the announcement query: 500 records and SentimentType.All.
    /// </summary>
    public delegate List<PublicSentimentModel> QueryQuotePublicSentimentHandler(string prodCode, string marketCode, DateTime date, int count = 500, SentimentType type = SentimentType.All);

    public delegate List<TransactionModel> QueryQuoteTransactionsHandler(string prodCode, string marketCode, DateTime date, int count);

    /// <summary>
    /// Selects by a count and a snapshot instead of by code, market and date.
    /// </summary>
    public delegate List<YTMModel> QueryQuoteYTMHandler(int count, QuoteSnapshot snapShot);

    public delegate List<QuoteSnapShotModel> QuerySelfDefinedSnapShotHandler(List<QuoteSnapShotModel> fields, QuoteSnapshot snapShot);

    public delegate void QuoteBoradF5EventHandle(object sender, QuoteBoradF5EventArgs e);

    /// <summary>
    /// Gets the original value with its field and product and returns the value to use in its
    /// place, typed object so that any kind may come back.
    /// </summary>
    public delegate object QuoteTableConvertFieldValueHandler(QuoteBoardFieldParam param, QuoteSnapshot product, object origValue);

    /// <summary>
    /// The Refresh variants select by a startTime to endTime range in place of a date and a count.
    /// </summary>
    public delegate List<AnnouncementModel> RefreshQuoteAnnouncementHandler(string prodCode, string marketCode, DateTime startTime, DateTime endTime, InformationType type = InformationType.All);

    public delegate List<PublicSentimentModel> RefreshQuotePublicSentimentHandler(string prodCode, string marketCode, DateTime startTime, DateTime endTime, SentimentType type = SentimentType.All);

    public delegate void SetPublicSentimentConfigHandler(object sender, EventArgs e);

    public delegate void ShowPublicSentimentHandler(object sender, EventArgs e);

    public delegate void SpreadsDataPublishHandleEvent(QUABERIX.Common.Models.Quote.Model.SpreadsDataInfo spreadsData);

    /// <summary>
    /// Carries the new spreads value and the previous one, so a listener can compare them without
    /// keeping its own copy.
    /// </summary>
    public delegate void SpreadsValuePublishHandleEvent(QUABERIX.Common.Models.Quote.Model.UnCalculateData unCalculateData, QUABERIX.Common.Models.Quote.Model.SpreadsValue spreadsValue, QUABERIX.Common.Models.Quote.Model.SpreadsValue oldSpreadsValue);

    public delegate void SpreadsValuesSectionHandleEvent(List<QUABERIX.Common.Models.Quote.Model.SpreadsValue> spreadsValues);

    public delegate void StockBlockWindowCloseEventHandler();

    /// <summary>
    /// Passes the block and the code directly rather than wrapped in an event-args object.
    /// </summary>
    public delegate void StockBlockWindowDoubleClickEventHandler(object sender, BlockInfo blockInfo, QuoteCode quoteCode);

    public delegate void StockBlockWindowEventHandler(object sender, StockBlockWindowClickedEventArgs e);

    public delegate void StockEventHandler(object sender, StockEventArgs e);

    public delegate void TickDoubleClickEventHandler(object sender, TickDoubleClickEventArgs e);

    public delegate void TickSelectEventHandler(object sender, TickSelectEventArgs e);

    public delegate void UserCustomShortcutUpdatedEventHandler(object sender, UserCustomShortcutUpdatedEventArgs e);
}
