using System.Collections.ObjectModel;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using Xunit;

namespace Prironor.Plugin.Trade.Tests
{
    /// <summary>
    /// The editor of the user's own combination codes (FreeCombVm), kept under the "NoMarket" group.
    /// </summary>
    [Collection("OrderEntry")]
    public class FreeCombinationsTests
    {
        [Fact]
        public void Renaming_a_stored_combination_with_the_same_legs_updates_it()
        {
            var stored = new RspQryHQSnapshot { Code = "rb2610-rb2611&rb2701", ExchangeType = "", OriginalExchangeType = "SHF-SHF&SHF", SpOrArb = "1-1&1", CodeName = "old name", CombCodeId = "250101090000", CombTye = '1' };
            PublicDataService.GetInstance().Market.GetOrAdd("NoMarket", k => new ObservableCollection<RspQryHQSnapshot>()).Add(stored);
            PublicDataService.GetInstance().RefreshAllCodes();

            var editor = new FreeCombVm(stored);
            editor.CombCodeName = "new name";
            editor.SaveCombiCommand.Execute(null);

            Assert.Equal("new name", stored.CodeName);
        }
    }
}
