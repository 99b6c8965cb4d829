using System;
using System.IO;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Persistence;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using Xunit;

namespace Prironor.Plugin.HQ.Tests
{
    /// <summary>
    /// The watchlist pages of the logged-in account, kept in a fresh local database, with the
    /// quote data of two futures and one stock.
    /// </summary>
    public class WatchlistFixture : IDisposable
    {
        private readonly string _oldDir = Environment.CurrentDirectory;

        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "hqdb-" + Guid.NewGuid().ToString("N"));

        public WatchlistFixture()
        {
            WpfTypes.Install();
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            new CreateDBService().CreateDB();
            UserLoginMgr.GetInstance().MainAccountID = "hq" + Guid.NewGuid().ToString("N");
            PublicDataService pds = PublicDataService.GetInstance();
            pds.SetMarket("F3", new RspQryHQSnapshot { Code = "cu2501", ExchangeType = "F3" });
            pds.SetMarket("F3", new RspQryHQSnapshot { Code = "al2501", ExchangeType = "F3" });
            pds.SetMarket("1", new RspQryHQSnapshot { Code = "600000", ExchangeType = "1" });
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDir;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class WatchlistImportTests : IClassFixture<WatchlistFixture>
    {
        public WatchlistImportTests()
        {
            SqlService.GetInstance().OpenConn();
        }

        /// <summary>
        /// What the watchlist view does for a page name the file brings.
        /// </summary>
        private static void CreatePage(string name)
        {
            ClientService.GetInstance().CreateNewUserPage(new UserCombPageModel { PageName = name, AccountID = UserLoginMgr.GetInstance().MainAccountID });
        }

        private static UserCombPageModel Stored(string name)
        {
            return UserCombHQSelectionSqlLiteService.GetInstance().SelectAllCombPage(UserLoginMgr.GetInstance().MainAccountID).Single(p => p.PageName == name);
        }

        private static RspQryHQSnapshot WithDepth(string code, int levels)
        {
            RspQryHQSnapshot shot = new RspQryHQSnapshot { Code = code, ExchangeType = "F3" };
            for (int i = 0; i < levels; i++)
            {
                shot.BidGrd.Add(new FiveRangeHQ { EntrustPx = 10 - i });
                shot.OfferGrp.Add(new FiveRangeHQ { EntrustPx = 11 + i });
            }
            return shot;
        }

        [Fact]
        public void TheImportedCodesAreSavedOnTheirPagesAndReadBackInFileOrder()
        {
            string ini = "[金属]\n1 cu2501\n2 al2501\n[股票]\n1 600000\n";

            SelfHqIniImporter.Import(new StringReader(ini), CreatePage);

            UserCombPageModel metals = Stored("金属");
            Assert.Equal(new[] { "cu2501", "al2501" }, metals.UserCustomHqInfos.Select(h => h.Code));
            Assert.Equal(new[] { "F3", "F3" }, metals.UserCustomHqInfos.Select(h => h.ExchangeType));
            Assert.Equal(new[] { 0, 1 }, metals.UserCustomHqInfos.Select(h => h.DisplayIndex));
            Assert.Equal("600000", Assert.Single(Stored("股票").UserCustomHqInfos).Code);
        }

        [Fact]
        public void ImportingAgainAddsOnlyNewCodesWithAQuoteToTheExistingPage()
        {
            SelfHqIniImporter.Import(new StringReader("[自选]\n1 cu2501\n"), CreatePage);

            var pages = SelfHqIniImporter.Import(new StringReader("[自选]\n1 cu2501\n2 zn2501\n3 al2501\n"), CreatePage);

            Assert.Single(pages, p => p.PageName == "自选");
            Assert.Equal(new[] { "cu2501", "al2501" }, Stored("自选").UserCustomHqInfos.Select(h => h.Code));
        }

        [Fact]
        public void ACodeLineWithoutItsKeyFailsTheImport()
        {
            Assert.Throws<IndexOutOfRangeException>(() => SelfHqIniImporter.Import(new StringReader("[坏行]\ncu2501\n"), CreatePage));
        }

        [Fact]
        public void ARowLoadedAgainOrSwitchedShowsOneSetOfDepthRows()
        {
            DisplayHqCode row = new DisplayHqCode(WithDepth("cu2501", 5));

            row.IsLoaded = true;
            row.IsLoaded = true;
            Assert.Equal(5, row.BidGrd.Count);
            Assert.Equal(5, row.OfferGrp.Count);

            row.ChangeCode(WithDepth("al2501", 3));
            Assert.Equal(new double[] { 10, 9, 8 }, row.BidGrd.Select(r => r.EntrustPx));
            Assert.Equal(3, row.OfferGrp.Count);
        }
    }
}
