/*
 * Keeps one WorkspaceService per CodeEditor, keyed by the editor's Uid in a static dictionary.
 * GetWorkspace creates the service lazily on the first request for a Uid. Creation initializes the
 * service, subscribes to the editor's TextChanged so later edits are pushed into the workspace,
 * and loads the current text. No shown code removes an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.CodeAnalysis;
using ICSharpCode.AvalonEdit.Indentation.CSharp;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.AvalonEdit.Rendering;
using System.Composition.Hosting.Core;
using System.Composition.Hosting;

using UShort = System.UInt16;
using Int16 = System.Int16;

using global::System;
using global::System.Collections;


namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Manage Workspace Object for each CodeEditor object.
    /// </summary>
    public static class WorkspaceManager
    {
        private static Dictionary<string, WorkspaceService> _WorkspaceStore = new Dictionary<string, WorkspaceService>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WorkspaceService _Create(CodeEditor owner)
        {
            // FromCurrentSynchronizationContext throws when the calling thread has no
            // synchronization context, so the first GetWorkspace for an editor must run on such a
            // thread, for example the UI thread.
            TaskScheduler scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            var service = new WorkspaceService(new ScriptHost(), scheduler);
            service.Initialize(string.Empty, new List<Assembly>());
            _WorkspaceStore.Add(owner.Uid, service);

            owner.TextChanged += _GetWorkspaceUpdateText;

            service.UpdateText(owner.Text);

            return service;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _GetWorkspaceUpdateText(object sender, EventArgs e)
        {
            if (!(sender is CodeEditor target))
                return;

            // Edits from an editor whose Uid is not yet stored are ignored rather than creating a
            // workspace.
            if (_WorkspaceStore.Keys.Contains(target.Uid) == false)
                return;

            var _Workspace = GetWorkspace(target);

            _Workspace.UpdateText(target.Text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static WorkspaceService GetWorkspace(CodeEditor owner)
        {
            // Because creation runs once per Uid, the TextChanged handler is attached only once,
            // and a second editor with the same Uid receives the existing workspace.
            if (_WorkspaceStore.Keys.Contains(owner.Uid) == false)
                _Create(owner);

            return _WorkspaceStore[owner.Uid];
        }
    }
}
