using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QUABERIX.Engine.BackTesting;
using Xunit;

namespace QUABERIX.Component.BackTesting.Tests
{
    public class DocumentServiceTests
    {
        static DocumentServiceTests()
        {
            Engines.Ensure();
        }

        private static StrategyDocument Open(DocumentService service, StrategyInfo info)
        {
            // As the editor opens a strategy: its text and its stored cursor and folds.
            var document = new StrategyDocument(info);
            document.TextDocument.Text = info.StrategyContent;
            if (!string.IsNullOrEmpty(info.CodeExtend))
            {
                document.TextAreStatus = JsonConvert.DeserializeObject<TextAreStatus>(info.CodeExtend);
            }
            service.AddDocument(info.StrategyId, document);
            service.ActiveDocument(info.StrategyId);
            return document;
        }

        [Fact]
        public void SavedDocumentReopensWithItsTextAndCursor()
        {
            var info = new StrategyInfo
            {
                StrategyEngine = "Default", StrategyName = "ma cross", StrategyContent = "pass",
                StartDate = new DateTime(2021, 1, 4), EndDate = new DateTime(2021, 6, 30), StartBalance = "50000", Frequency = "D"
            };
            var id = StrategyEngineManager.SaveStrategy(info);
            var service = new DocumentService();
            var document = Open(service, StrategyEngineManager.GetStrategy("Default", id));

            Assert.Same(document, service.CurrentDocument);
            Assert.Equal("1d", document.RunType);
            Assert.False(document.IsModified);

            document.TextDocument.Text = "def initialize(context):\n    pass\n";
            document.TextAreStatus.SelectionStart = 4;
            document.TextAreStatus.SelectionLength = 10;
            document.TextAreStatus.IsFoldedSource = new List<bool> { true, false };
            Assert.True(document.IsModified);

            // Saved as the editor saves: the text, and the cursor and folds as JSON.
            document.StrategyInfo.StrategyContent = document.TextDocument.Text;
            document.StrategyInfo.CodeExtend = JsonConvert.SerializeObject(document.TextAreStatus);
            StrategyEngineManager.UpdateStrategy(document.StrategyInfo);
            Assert.False(document.IsModified);
            service.RemoveDocument(id);
            Assert.Null(service.CurrentDocument);
            Assert.False(service.Any());

            // Reopened from the stored file, as after a restart.
            var again = Open(service, new DefaultStrategyManager().GetStrategy(id));

            Assert.Same(again, service.GetDocument(id));
            Assert.Equal("def initialize(context):\n    pass\n", again.TextDocument.Text);
            Assert.False(again.IsModified);
            Assert.Equal(4, again.TextAreStatus.SelectionStart);
            Assert.Equal(10, again.TextAreStatus.SelectionLength);
            Assert.Equal(new[] { true, false }, again.TextAreStatus.IsFoldedSource);
            Assert.Equal(50000d, again.StartBalance);
            Assert.Equal(new DateTime(2021, 6, 30), again.EndDate);
            StrategyEngineManager.DeleteStrategy(again.StrategyInfo);
        }

        [Fact]
        public void UnknownDocumentCannotBeActivated()
        {
            var service = new DocumentService();

            Assert.Null(service.GetDocument("none"));
            Assert.Throws<KeyNotFoundException>(() => service.ActiveDocument("none"));
        }

        [Fact]
        public async Task OnlyTheActiveDocumentReportsProgress()
        {
            var service = new DocumentService();
            var first = new StrategyDocument(new StrategyInfo { StrategyId = "a", StrategyEngine = InstantEngine.Key, StrategyName = "a", StartBalance = "1000" });
            service.AddDocument("a", first);
            service.ActiveDocument("a");
            service.AddDocument("b", new StrategyDocument(new StrategyInfo { StrategyId = "b", StrategyEngine = InstantEngine.Key, StrategyName = "b", StartBalance = "1000" }));
            service.ActiveDocument("b");
            int details = 0;
            service.DetailEvent += (s, e) => details++;

            await first.StartBacktestAsync();
            Assert.Equal(0, details);

            service.ActiveDocument("a");
            await first.StartBacktestAsync();
            Assert.Equal(1, details);
        }
    }

    /// <summary>
    /// An engine whose run reports one detail before StartBacktest returns.
    /// </summary>
    public class InstantEngine : BaseStrategyEngine
    {
        public const string Key = "Instant";

        public override void Initialize()
        {
        }

        public override BaseStrategyEngine CreateInstance()
        {
            return new InstantEngine();
        }

        public override bool StartBacktest(StrategyInfo strategy)
        {
            OnDetailEvent(new DetailMessage(new StrategyDetailInfo()));
            return true;
        }
    }
}
