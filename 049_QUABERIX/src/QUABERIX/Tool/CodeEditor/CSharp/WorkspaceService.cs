using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using QUABERIX.Tool.CodeEditor.CodeAnalysis;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// The Roslyn workspace of one editor: a C# project whose single document holds the editor's
    /// text, for completion, diagnostics and classification.
    /// </summary>
    public class WorkspaceService
    {
        private readonly ScriptHost host;
        private ScriptingWorkspace workspace;
        private DocumentId documentId;

        /// <summary>
        /// The scheduler is the editor thread's; Roslyn workspaces are thread-safe, so requests
        /// from other threads are served without marshalling onto it.
        /// </summary>
        public WorkspaceService(ScriptHost host, TaskScheduler scheduler)
        {
            this.host = host;
        }

        /// <summary>
        /// Creates the project with the given text and references; the default framework
        /// assemblies are always referenced.
        /// </summary>
        public void Initialize(string code, List<Assembly> references)
        {
            workspace = new ScriptingWorkspace(host.HostServices);
            documentId = workspace.AddProjectWithDocument("Script.cs", code, references);
        }

        /// <summary>
        /// Replaces the document text; later requests see the new text.
        /// </summary>
        public void UpdateText(string text)
        {
            workspace.UpdateText(documentId, text ?? string.Empty);
        }

        public Document GetDocument()
        {
            return workspace.CurrentSolution.GetDocument(documentId);
        }

        /// <summary>
        /// Compiler errors and warnings of the document; lines are one-based, columns zero-based.
        /// </summary>
        public IEnumerable<ErrorListItem> GetDiagnostics(CancellationToken token)
        {
            var diagnostics = workspace.GetDiagnosticsAsync(documentId, token).Result;
            return diagnostics
                .Where(d => d.Severity != DiagnosticSeverity.Hidden && d.Location.IsInSource)
                .OrderBy(d => d.Location.SourceSpan.Start)
                .Select(d =>
                {
                    var span = d.Location.GetLineSpan();
                    var severity = d.Severity == DiagnosticSeverity.Error ? ErrorSeverity.Error
                        : d.Severity == DiagnosticSeverity.Warning ? ErrorSeverity.Warning : ErrorSeverity.Info;
                    return new ErrorListItem(severity, $"{d.Id}:{d.GetMessage()}",
                        span.StartLinePosition.Line + 1, span.StartLinePosition.Character,
                        span.EndLinePosition.Line + 1, span.EndLinePosition.Character);
                })
                .ToList();
        }
    }
}
