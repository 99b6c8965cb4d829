using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QUABERIX.Common.Models;
using Xunit;

namespace QUABERIX.Component.Quote.Tests
{
    /// <summary>
    /// The watchlist as IndividualConfigurationProvider and IndividualManager keep it: an XML file that every
    /// change is written to and that a new provider or manager reads back.
    /// </summary>
    public class WatchlistTests : IDisposable
    {
        private const string DefaultGroup = "自选股";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WatchlistTests_" + Guid.NewGuid().ToString("N"));
        private readonly string file;

        public WatchlistTests()
        {
            file = Path.Combine(folder, "Individual.xml");
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static List<QuoteCode> Codes(params string[] codes)
        {
            // "600000.XSHG.ESA" is product 600000 of market XSHG.ESA.
            return codes.Select(c => new QuoteCode(c.Substring(0, c.IndexOf('.')), c.Substring(c.IndexOf('.') + 1))).ToList();
        }

        private static string[] ProdCodes(IEnumerable<QuoteCode> codes)
        {
            return codes.Select(c => c.ProdCode).ToArray();
        }

        [Fact]
        public void TheProviderWritesGroupsAndStocksToTheFileAndANewProviderReadsThemBack()
        {
            var provider = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Tail);
            Assert.True(provider.AddIndividualGroup("科技"));
            provider.AddIndividualStock(Codes("600000.XSHG.ESA", "000001.XSHE.ESA", "00700.XHKG.ES"), "科技");
            provider.MoveIndividualStock(Codes("00700.XHKG.ES"), 0, "科技");
            provider.RemoveIndividualStock(Codes("000001.XSHE.ESA"), "科技");

            var reloaded = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Tail);

            Assert.Equal(new[] { DefaultGroup, "科技" }, reloaded.GetIndividualGroup());
            Assert.Equal(new[] { "00700", "600000" }, ProdCodes(reloaded.GetIndividualStock("科技")));
            Assert.Equal("XHKG.ES", reloaded.GetIndividualStock("科技")[0].MarketCode);
            Assert.True(reloaded.ExistIndividualStock(Codes("600000.XSHG.ESA")[0], "科技"));
            Assert.False(reloaded.ExistIndividualStock(Codes("000001.XSHE.ESA")[0], "科技"));
        }

        [Fact]
        public void TheManagerAddsMovesAndDeletesStocksAndGroupsAndAReloadedManagerSeesTheResult()
        {
            var manager = new IndividualManager();
            manager.Initialize(file);
            var events = new List<string>();
            manager.OnAddIndividualGroup += name => events.Add("add group " + name);
            manager.OnRemoveIndividualGroup += name => events.Add("remove group " + name);
            manager.OnMoveIndividualGroup += (index, names) => events.Add("move group " + string.Join(",", names) + " to " + index);
            manager.OnAddIndividualStock += (group, codes) => events.Add("add " + string.Join(",", ProdCodes(codes)));
            manager.OnMoveIndividualStock += (group, index, codes) => events.Add("move " + string.Join(",", ProdCodes(codes)) + " to " + index);
            manager.OnRemoveIndividualStock += (group, codes) => events.Add("remove " + string.Join(",", ProdCodes(codes)));

            manager.AddIndividualGroup("A");
            manager.AddIndividualGroup("B");
            manager.AddIndividualStock("600000", "XSHG.ESA");
            manager.AddIndividualStock("000001", "XSHE.ESA");
            manager.MoveIndividualStock(Codes("000001.XSHE.ESA"), 0);
            manager.MoveIndividualGroup(new List<string> { "B" }, 1);
            manager.RemoveIndividualStock("600000", "XSHG.ESA");
            manager.RemoveIndividualGroup("A");

            var reloaded = new IndividualManager();
            reloaded.Initialize(file);

            Assert.Equal(new[] { reloaded.IndividualStockName, "B" }, reloaded.GetIndividualGroup());
            Assert.Equal(new[] { "000001" }, ProdCodes(reloaded.GetIndividualStock()));
            Assert.True(reloaded.ExistIndividualStock("000001", "XSHE.ESA"));
            Assert.Equal(new[]
            {
                "add group A", "add group B", "add 600000", "add 000001", "move 000001 to 0",
                "move group B to 1", "remove 600000", "remove group A",
            }, events);
        }

        [Fact]
        public void ReadingAFileRenamesRepeatedGroupsDropsRepeatedStocksAndAddsTheDefaultGroup()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(file,
                "<IndividualData>" +
                "<IndividualMenu Name=\"科技\"><QuoteCode ProdCode=\"600000\" MarketCode=\"XSHG.ESA\" /><QuoteCode ProdCode=\"600000\" MarketCode=\"XSHG.ESB\" /></IndividualMenu>" +
                "<IndividualMenu Name=\"科技\" />" +
                "</IndividualData>");

            var provider = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Tail);

            Assert.Equal(new[] { "科技1", "科技2", DefaultGroup }, provider.GetIndividualGroup());
            Assert.Equal(new[] { "XSHG.ESA" }, provider.GetIndividualStock("科技1").Select(c => c.MarketCode));
        }

        [Fact]
        public void InHeadModeNewStocksGoFirstAndAStockAlreadyInTheGroupIsNotAddedAgain()
        {
            var provider = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Head);

            provider.AddIndividualStock(Codes("600000.XSHG.ESA", "600036.XSHG.ESA"), DefaultGroup);
            provider.AddIndividualStock(Codes("600000.XSHG.ESA", "601318.XSHG.ESA"), DefaultGroup);

            Assert.Equal(new[] { "601318", "600036", "600000" }, ProdCodes(provider.GetIndividualStock(DefaultGroup)));
        }

        [Fact]
        public void TheDefaultGroupCannotBeRemovedRenamedOrMovedFromTheTop()
        {
            var provider = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Tail);
            provider.AddIndividualGroup("A");

            Assert.Throws<InvalidOperationException>(() => provider.RemoveIndividualGroup(DefaultGroup));
            Assert.Throws<InvalidOperationException>(() => provider.RenameIndividualGroup(DefaultGroup, "B"));
            Assert.False(provider.MoveIndividualGroup(new List<string> { "A" }, 0));
            Assert.Equal(new[] { DefaultGroup, "A" }, provider.GetIndividualGroup());
        }

        [Fact]
        public void TheManagerReportsNoChangeWhenTheProviderRefusesIt()
        {
            var manager = new IndividualManager();
            manager.Initialize(file);
            int removed = 0;
            manager.OnRemoveIndividualGroup += name => removed++;

            // An empty name means the default group, which the provider refuses to remove.
            manager.RemoveIndividualGroup(string.Empty);

            Assert.Equal(0, removed);
            Assert.Equal(new[] { manager.IndividualStockName }, manager.GetIndividualGroup());
        }

        [Fact]
        public void AWatchlistFileThatCannotBeReadIsNotOverwrittenByTheNextChange()
        {
            Directory.CreateDirectory(folder);
            const string stored = "<IndividualData><IndividualMenu Name=\"科技\"><QuoteCode ProdCode=\"600000\" MarketCode=\"XSHG.ESA\" /></IndividualMenu";
            File.WriteAllText(file, stored);

            var provider = new IndividualConfigurationProvider(file, DefaultGroup, IndividualAddMode.Tail);
            provider.AddIndividualGroup("A");

            Assert.Equal(stored, File.ReadAllText(file));
        }

        [Fact]
        public void AManagerGivenItsOwnProviderKeepsTheDefaultGroupForStocksAddedWithoutAGroup()
        {
            var manager = new IndividualManager();
            manager.Initialize(new IndividualConfigurationProvider(file, manager.IndividualStockName, IndividualAddMode.Tail));

            manager.AddIndividualStock("600000", "XSHG.ESA");

            Assert.Equal(new[] { "600000" }, manager.GetIndividualStock().Select(c => c.ProdCode));
        }
    }
}
