using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.XSSF.UserModel;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QuoteSorting;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    public class BoardsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "BoardsTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static QuoteSnapshot Quote(string prodCode, string marketCode)
        {
            return new QuoteSnapshot { ProdCode = prodCode, MarketCode = marketCode };
        }

        [Fact]
        public void QuotesSortByTheMarketRankingThenByCodeAndUnrankedMarketsGoLast()
        {
            var quotes = new List<QuoteSnapshot>
            {
                Quote("A1", "XSHG.ESA.M"),
                Quote("B2", "!000303089!"),
                Quote("B1", "!000303089!"),
                Quote("C1", "!000303030!"),
                Quote("D1", "XHKG-M"),
            };

            var sorted = quotes.OrderBy(q => q, QuoteSnapshotComparer.Instance).Select(q => q.ProdCode).ToArray();

            // Rank 1 market first, rank 2 market next (by code), then the unranked markets by market code.
            Assert.Equal(new[] { "C1", "B1", "B2", "D1", "A1" }, sorted);
        }

        [Fact]
        public void AMarketCodeWithoutRankIsRankedByItsMic()
        {
            // "!000303030!.X" is not in the table; its MIC (the part before the dot) has rank 1.
            Assert.True(QuoteSnapshotComparer.Instance.Compare(Quote("Z9", "!000303030!.X"), Quote("A1", "!000303089!")) < 0);
        }

        [Fact]
        public void TheColumnExportWritesTheBoardRowsToANamedSheetThatNpoiReadsBack()
        {
            var file = Path.Combine(folder, "board.xlsx");
            var rows = new List<QuoteBoardDetailVM>
            {
                new QuoteBoardDetailVM(1) { ProdCode = "600010", MarketCode = "XSHG.ESA.M", Name = "包钢股份", LastPrice = "1.52" },
                new QuoteBoardDetailVM(2) { ProdCode = "000020", MarketCode = "XSHE.ESA.M", Name = "深华发A", LastPrice = "9.80" },
            };
            var headers = new Dictionary<string, string>
            {
                { nameof(QuoteBoardDetailVM.Index), "序号" },
                { nameof(QuoteBoardDetailVM.ProdCode), "代码" },
                { nameof(QuoteBoardDetailVM.Name), "名称" },
                { nameof(QuoteBoardDetailVM.LastPrice), "最新价" },
            };

            NPOIHelper.ExportListToExcel(rows, string.Empty, file, "沪深A股", headers);

            using (var stream = File.OpenRead(file))
            {
                var sheet = new XSSFWorkbook(stream).GetSheet("沪深A股");
                Assert.NotNull(sheet);
                Assert.Equal(new[] { "序号", "代码", "名称", "最新价" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray());
                Assert.Equal(new[] { "2", "000020", "深华发A", "9.80" }, sheet.GetRow(2).Cells.Select(c => c.StringCellValue).ToArray());
                Assert.Equal(2, sheet.LastRowNum);
            }
        }

        [Fact]
        public void TheShippedBoardSettingsGiveTheHSBoardItsMarketsAndEveryBoardTheDefaultColumns()
        {
            // The settings store the start opens over config/Component beside the program.
            var settings = new ComponentFileConfigurationProvider(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "Component"));

            var menu = settings.GetConfig<List<MarketMenusList>>(QuaberixQuoteBlockList.MenusConfigKey).Single(m => m.ID == "沪A股");
            Assert.Equal(new[] { "XSHG.ESA.M", "XSHE.ESA.M", "XSHG.MRI" }, menu.MenuList.Select(i => i.MarketCode).ToArray());
            Assert.All(menu.MenuList, i => Assert.Equal(DataSourceType.AdapterData, i.DataSourceType));

            // The base fields must be there (with no list the field settings are not read at all).
            Assert.NotNull(settings.GetConfig<SnapshotFieldsConfig>("Fields.json").Fields);

            // The layout's fields have a WPF alignment, which does not load here: its text is read instead.
            var layout = XElement.Parse(settings.GetConfig<string>("QuoteBoardLayout.xml")).Element("QuaberixQuoteBoardLayout");
            Assert.True(((MarketCategoryType)(string)layout.Element("Category")).Contains(MarketCategoryType.Default));
            // Each column shows the row property its field names.
            Assert.All(layout.Element("Fields").Elements("Field"), f => Assert.NotNull(typeof(QuoteBoardDetailVM).GetProperty((string)f.Attribute("ID"))));
        }

        [Fact]
        public void PreviousFromACodeNoLongerListedWithNoCursorGoesToTheLastItem()
        {
            var provider = CurrentQuoteListProvider.Instance;
            provider.Register(new List<QuoteCode> { new QuoteCode("600000", "XSHG.ESA"), new QuoteCode("600036", "XSHG.ESA") });
            var removed = new QuoteCode("000001", "XSHE.ESA");
            provider.SetCurrentIndex(removed);

            Assert.Equal("600036", provider.Previous(removed).ProdCode);
        }
    }
}
