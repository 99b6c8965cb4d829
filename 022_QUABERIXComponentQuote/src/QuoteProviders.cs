/*
 * Declares the interfaces the host implements to feed quote controls: menus, history trades, the
 * user's own stock groups, and paged data for quote boards, comparisons and T-boards. The board
 * providers share one shape: TotalRecordCount reports the size, and GetData asynchronously returns
 * the window given by start and count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Media;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public interface ICustomMarketMenuProvoder
    {
        List<MarketMenuItemKey> GetCustomMarketMenus(string configKey);

        bool SaveCustomMarketMenus(List<MarketMenuItemKey> customMarketMenus, string configKey);

        /// <summary>
        /// ref lets the implementation replace the caller's list, not only change its contents; the
        /// bool result is the only other output.
        /// </summary>
        bool EditCustomMarketMenus(ref List<MarketMenuItemKey> customMarketMenus);
    }

    public interface IHistoryTradeProvider
    {
        /// <summary>
        /// The brushes, null text, period and precision are all settable, so the control can set
        /// them on the provider.
        /// </summary>
        SolidColorBrush BalanceBrush { get; set; }

        SolidColorBrush ValueNormalBrush { get; set; }

        SolidColorBrush ValueUpBrush { get; set; }

        SolidColorBrush ValueDownBrush { get; set; }

        string NullDisplayString { get; set; }

        KLinePeriod TradePeriod { get; set; }

        int PricePrecision { get; set; }

        HistoryTradeProviderType ProviderType { get; }

        ObservableCollection<CommonHistoryTradeVM> InitTitle();

        /// <summary>
        /// Writes into a collection the caller already holds, whereas GetHistoryTradeByKline and
        /// GetCurrentTrade return a collection.
        /// </summary>
        void UpdateDataByKline(KLineInfo kLineInfo, ObservableCollection<CommonHistoryTradeVM> historyTrades);

        ObservableCollection<CommonHistoryTradeVM> GetHistoryTradeByKline(KLineInfo kLineInfo);

        ObservableCollection<CommonHistoryTradeVM> GetCurrentTrade(DateTime dateTime);

        SolidColorBrush GetBrush(decimal value, decimal baseValue);
    }

    /// <summary>
    /// Every change method returns bool, and groups are addressed by name, so a rename needs both
    /// the old and the new name.
    /// </summary>
    public interface IIndividualProvider
    {
        bool RemoveIndividualStock(List<QuoteCode> items, string groupName);

        bool AddIndividualStock(List<QuoteCode> items, string groupName);

        bool MoveIndividualStock(List<QuoteCode> items, int targetIndex, string groupName);

        bool MoveIndividualGroup(List<string> items, int targetIndex);

        bool ExistIndividualStock(QuoteCode quoteCode, string groupName);

        bool RemoveIndividualGroup(string groupName);

        bool AddIndividualGroup(string groupName);

        bool RenameIndividualGroup(string oldGroupName, string newGroupName);

        List<QuoteCode> GetIndividualStock(string groupName);

        List<string> GetIndividualGroup();

        IndividualAddMode IndividualAddMode { get; set; }
    }

    public interface IQuoteBoardDataProvider
    {
        int TotalRecordCount { get; }

        Task<List<QuoteSnapshot>> GetData(int start, int count);

        void Add(QuoteSnapshot snapshot);

        void Remove(QuoteCode quoteCode);
    }

    public interface IQuoteComparisonDataProvider
    {
        int TotalRecordCount { get; }

        /// <summary>
        /// Each row is a pair of snapshots, and Remove takes the matching pair of codes.
        /// </summary>
        Task<List<Tuple<QuoteSnapshot, QuoteSnapshot>>> GetData(int start, int count);

        void Add(Tuple<QuoteSnapshot, QuoteSnapshot> snapshot);

        void Remove(Tuple<QuoteCode, QuoteCode> quoteCode);
    }

    public interface IQuoteTBoardDataProvider
    {
        int TotalRecordCount { get; }

        Task<List<TQuotationModel>> GetData(int start, int count);

        /// <summary>
        /// SetData takes exercise months as strings, while GetExpireMonth returns its month list
        /// synchronously and ClearAll runs as a Task.
        /// </summary>
        Task SetData(List<string> exerciseMonth);

        List<string> GetExpireMonth();

        Task ClearAll();
    }
}
