/*
 * Supplies C# diagnostics to the code editor by forwarding each request to the workspace service
 * looked up for the owning editor. Initialize must run before GetDiagnostics, because it is what
 * sets _workspaceService.
 */
using System.Collections.Generic;
using System.Threading;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public class CSharpDiagnosticService:IDiagnosticService, ICodeEditorPlugin
    {
        private WorkspaceService _workspaceService;

        private CodeEditor _CodeEditor;

        public bool IsEnabled { get; set; }

        public override void Initialize(CodeEditor owner)
        {
            _CodeEditor = owner;
            // The workspace is resolved per owner editor, so each CodeEditor gets the diagnostics
            // of its own workspace.
            _workspaceService  = WorkspaceManager.GetWorkspace(owner);
            IsEnabled = true;
        }
        public override void UnInitialize()
        {
            IsEnabled = false;
        }
        public override bool Supportlanguage(string language)
        {
            return language == "C#" || language == "CSharp";
        }
        /// <summary>
        /// The source argument is not read. Results come from the workspace's current state, and
        /// the token is passed straight through.
        /// </summary>
        public override IEnumerable<ErrorListItem> GetDiagnostics(string source, CancellationToken token)
        {
            return _workspaceService.GetDiagnostics(token);
        }
    }
}
