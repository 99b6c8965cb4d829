using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUABERIX.Common.Models;
using QUABERIX.Engine.QFormula;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The indicators chosen for the intraday charts' sub panel: kept as the menu value
    /// 当前分时图指标列表项 (shared by all charts) and read back from it.
    /// </summary>
    internal sealed class TrendIndicatorPropertyManager
    {
        private readonly QuaberixQuoteTrendChart _chart;
        private List<string> _selected = new List<string>();

        public TrendIndicatorPropertyManager(QuaberixQuoteTrendChart chart)
        {
            _chart = chart;
        }

        /// <summary>The chosen indicator names, the one shown first.</summary>
        public IList<string> SelectedIndicatorCollection => _selected;

        /// <summary>Reads the chosen indicators back from the chart menu settings.</summary>
        public Task UpdateSelectedIndicatorCollectionAsync()
        {
            var stored = UserContext.MenuManager.GetMenuItemValue(StockChartProperties.GetMenuGroupName(_chart), MenuItemType.当前分时图指标列表项) as IEnumerable<string>;
            _selected = stored?.ToList() ?? new List<string>();
            return Task.CompletedTask;
        }

        /// <summary>Takes the indicator out of the choice (save: the settings keep the new choice).</summary>
        public void DelSelectedIndicators(string indicatorName, bool save)
        {
            _selected.Remove(indicatorName);
            if (save)
            {
                UserContext.MenuManager.AddOrUpdateMenuItemValue(StockChartProperties.GetMenuGroupName(_chart), MenuItemType.当前分时图指标列表项, _selected.ToList());
            }
        }

        /// <summary>The formula of the indicator shown first (null when none is chosen or known).</summary>
        public IndexItem GetSelectedIndicatorInfo()
        {
            string name = _selected.FirstOrDefault();
            return name == null ? null : StockChartHelper.FormulaIndexRoot?.Index?.Items?.FirstOrDefault(i => i.Name == name);
        }
    }

    /// <summary>
    /// State of the quote data the charts draw from.
    /// </summary>
    internal sealed class StaticDataCache
    {
        public static StaticDataCache Instance { get; } = new StaticDataCache();

        /// <summary>No quote server is connected: the charts show what they last loaded.</summary>
        public bool OfflineModeFlag
        {
            get
            {
                var servers = QUABERIX.Core.QuaberixContext.QuoteAdapter?.AliveServers;
                return servers == null || servers.Count == 0;
            }
        }
    }
}
