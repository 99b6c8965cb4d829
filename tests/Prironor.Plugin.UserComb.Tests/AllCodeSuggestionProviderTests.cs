using System.Collections.Generic;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.UserComb.Providers;
using Xunit;

namespace Prironor.Plugin.UserComb.Tests
{
    public class AllCodeSuggestionProviderTests
    {
        public AllCodeSuggestionProviderTests()
        {
            WpfTypes.Install();
            // The code table as the login's code loading registers it.
            foreach (string code in new[] { "cu2501", "cu2502", "al2501", "ru2501" })
            {
                PublicDataService.GetInstance().SetMarket("F3", new RspQryHQSnapshot { Code = code, ExchangeType = "F3" });
            }
        }

        private static List<string> Codes(object suggestions)
        {
            return ((IEnumerable<RspQryHQSnapshot>)suggestions).Select(s => s.Code).ToList();
        }

        [Fact]
        public void APrefixSuggestsTheCodesHoldingItWhateverTheCase()
        {
            var provider = new AllCodeSuggestionProvider();

            Assert.Equal(new[] { "cu2501", "cu2502" }, Codes(provider.GetSuggestions("CU25")));
            Assert.Equal(new[] { "al2501", "cu2501", "ru2501" }, Codes(provider.GetSuggestions("2501")));

            provider.MatchKind = MatchKind.StartsWith;
            provider.MaxSuggestionCount = 1;
            Assert.Equal(new[] { "al2501" }, Codes(provider.GetSuggestions("a")));
        }

        [Fact]
        public void AnUnknownPrefixSuggestsNothingAndABlankOneOnlyWhenAllowed()
        {
            var provider = new AllCodeSuggestionProvider();

            Assert.Empty(Codes(provider.GetSuggestions("zz9")));
            Assert.Null(provider.GetSuggestions(" "));

            provider.AllowEmptyFilter = true;
            Assert.Equal(4, Codes(provider.GetSuggestions(" ")).Count);
        }
    }
}
