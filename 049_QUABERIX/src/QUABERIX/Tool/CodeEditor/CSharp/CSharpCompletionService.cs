/*
 * Supplies C# completion entries to the code editor by asking Roslyn's completion service about
 * the workspace document tied to the editor. Initialize must run before GetCompletions, because it
 * fetches the workspace that GetCompletions reads. Each returned entry defers its description
 * lookup until the entry's description is requested.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using QUABERIX.Tool.CodeEditor;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Completion;
using Microsoft.CodeAnalysis.Text;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public class CSharpCompletionService : ICompletionService, ICodeEditorPlugin
    {
        private WorkspaceService workspaceService;
            private CodeEditor owner;

        public bool IsEnabled
        {
            get;

            set;

        }

        public override void Initialize(CodeEditor owner)
        {
            this.owner = owner;
            workspaceService =  WorkspaceManager.GetWorkspace(owner);
            IsEnabled = true;
        }
        /// <summary>
        /// The line argument indexes Roslyn's line list directly, so it is zero-based. The position
        /// is that line's start offset plus the column: a line starting at 120 with column 4 gives
        /// position 124.
        /// </summary>
        public override IEnumerable<ICompletionData> GetCompletions(string source, int line, int column, CancellationToken token)
        {
            var document = workspaceService.GetDocument();
            var line1 = document.GetTextAsync(token).Result.Lines[line];
            var position = (line1.Start+ column);
            var completionService = CompletionService.GetService(document);
            // Blocks on the Roslyn call. A null result or a cancelled token yields an empty
            // sequence.
            var result = completionService.GetCompletionsAsync(document, position, default(CompletionTrigger), null, null, token).Result;
            if (result == null || token.IsCancellationRequested)
            {
                return Enumerable.Empty<ICompletionData>();
            }
            // The Select is lazy, so new entries are built each time the caller enumerates the
            // returned sequence.
            return result.Items.Select(_ =>
            {
                return new CodeCompletionData(_.DisplayText, async () =>
                {
                    return await Task.Run(async () => (await completionService.GetDescriptionAsync(document, _, default)).TaggedParts);
                }, _.Tags);
            });
        }

        public override void UnInitialize()
        {
            IsEnabled = false;
        }

        public override bool Supportlanguage(string language)
        {
            return language == "example" || language== "C#";
        }
    }
}
