using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Completion;
using QUABERIX.Tool.CodeEditor;
using QUABERIX.Tool.CodeEditor.CSharp;
using QUABERIX.Tool.CodeEditor.CodeAnalysis;
using Xunit;

namespace QUABERIX.Tool.CodeEditor.CSharp.Tests
{
    public class CSharpEditorServicesTests
    {
        /// <summary>
        /// Runs posted work at once and keeps what it throws, as the editor's dispatcher would
        /// meet it.
        /// </summary>
        private class RecordingContext : SynchronizationContext
        {
            public readonly List<Exception> Thrown = new List<Exception>();

            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    d(state);
                }
                catch (Exception ex)
                {
                    Thrown.Add(ex);
                }
            }
        }

        private static WorkspaceService CreateWorkspace(string code)
        {
            var service = new WorkspaceService(new ScriptHost(), TaskScheduler.Default);
            service.Initialize(code, new List<Assembly>());
            return service;
        }

        [Fact]
        public async Task Completion_AfterMemberAccess_ListsTheTypesMembers()
        {
            var service = CreateWorkspace(string.Empty);
            service.UpdateText("class A\n{\n    void M() { System.Console. }\n}");
            // Same position rule as CSharpCompletionService: zero-based line start plus column.
            var document = service.GetDocument();
            var position = (await document.GetTextAsync()).Lines[2].Start + "    void M() { System.Console.".Length;

            var result = await CompletionService.GetService(document).GetCompletionsAsync(document, position);

            Assert.Contains(result.ItemsList, i => i.DisplayText == "WriteLine");
        }

        [Fact]
        public void Diagnostics_MissingSemicolon_IsAnErrorAtItsLine()
        {
            var service = CreateWorkspace("class A\n{\n    void M()\n    {\n        int x = 1\n    }\n}");

            var errors = service.GetDiagnostics(CancellationToken.None).Where(e => e.ErrorSeverity == ErrorSeverity.Error).ToList();

            var error = Assert.Single(errors);
            Assert.Equal(5, error.StartLine);
            Assert.StartsWith("CS1002", error.Description);
        }

        [Fact]
        public void Diagnostics_FollowTheEditedText()
        {
            var service = CreateWorkspace("class A { void M() { int x = 1 } }");
            service.UpdateText("class A { void M() { } }");

            Assert.DoesNotContain(service.GetDiagnostics(CancellationToken.None), e => e.ErrorSeverity == ErrorSeverity.Error);
        }

        [Fact]
        public void BuildAssembly_WritesTheLibrary()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dll");
            try
            {
                var result = ScriptingWorkspace.BuildAssembly("public class Strategy { public int Run() { return 1; } }", path, new List<Assembly>());

                Assert.True(result.Item1, result.Item2);
                Assert.NotNull(Assembly.LoadFile(path).GetType("Strategy"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void BuildAssembly_WithErrors_ReportsThemAndWritesNothing()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".dll");

            var result = ScriptingWorkspace.BuildAssembly("public class Strategy { Missing m; }", path, new List<Assembly>());

            Assert.False(result.Item1);
            Assert.Contains("CS0246", result.Item2);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Description_FailedOrCancelled_LeavesTheSummaryEmpty()
        {
            var context = new RecordingContext();
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                var faulted = new CodeCompletionDescription(Task.FromException<ImmutableArray<TaggedText>>(new InvalidOperationException()));
                var cancelled = new CodeCompletionDescription(Task.FromCanceled<ImmutableArray<TaggedText>>(new CancellationToken(true)));

                Assert.Empty(context.Thrown);
                Assert.True(faulted.Summary.IsDefault);
                Assert.True(cancelled.Summary.IsDefault);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
