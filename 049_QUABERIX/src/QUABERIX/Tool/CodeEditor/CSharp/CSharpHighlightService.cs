/*
 * Connects C# syntax highlighting to a code editor. Initialize looks up or creates the editor's
 * workspace through WorkspaceManager, wraps a call to it in a DocumentHighlightingColorizer, and
 * inserts that colorizer at the front of the text view's line transformers. UnInitialize removes
 * the colorizer again and drops the editor, workspace and colorizer references. IsEnabled records
 * which of the two ran last, and SetTheme only stores the name.
 */
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Windows;
using Highlighting;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// IHighlightService Implementation to support CSharp.
    /// </summary>
    public class CSharpHighlightService : IHighlightService, ICodeEditorPlugin
    {
        private WorkspaceService _Workspace;
        private CodeEditor _CodeEditor;
        private DocumentHighlightingColorizer _Highlighter;
        private string _ThemeName;

        public bool IsEnabled { get; set; }

        public CSharpHighlightService()
        {
        }

        public override void SetTheme(string themeName)
        {
            this._ThemeName = themeName;
        }

        public override void Initialize(CodeEditor owner)
        {
            //Owner
            this._CodeEditor = owner;

            //Workspace
            this._Workspace = WorkspaceManager.GetWorkspace(this._CodeEditor);

            //Register Highlighter Object
            this._Highlighter = new DocumentHighlightingColorizer(() => this._Workspace.GetDocument());
            // Inserting at index 0 places the colorizer ahead of every transformer already in the
            // list.
            this._CodeEditor.TextEditor.TextArea.TextView.LineTransformers.Insert(0, this._Highlighter);

            //Initialized
            IsEnabled = true;
        }

        public override void UnInitialize()
        {
            // Without this guard, UnInitialize before any Initialize would dereference a null
            // _CodeEditor.
            if (IsEnabled)
            {
                //Un Register Highlighter Object
                this._CodeEditor.TextEditor.TextArea.TextView.LineTransformers.Remove(this._Highlighter);

                //Dispose
                this._CodeEditor = null;
                // Only this reference is cleared; WorkspaceManager's static store still holds the
                // workspace under the editor's Uid.
                this._Workspace = null;
                this._Highlighter = null;
            }

            //UnInitialized
            IsEnabled = false;
        }

				public override bool Supportlanguage(string language)
				{
		    // Case-insensitive match; "C#" and "CSharp" are accepted as well.
		    return string.Equals(language, "csharp", StringComparison.OrdinalIgnoreCase) || string.Equals(language, "c#", StringComparison.OrdinalIgnoreCase);
}
    }
}
