/*
 * Gives a code editor C# auto-indentation. Initialize installs a CSharpIndentationStrategy built
 * from the editor's options on its text area. UnInitialize sets the strategy back to null, but
 * only while IsEnabled shows that Initialize has run.
 */
using ICSharpCode.AvalonEdit.Indentation.CSharp;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// IIndentationService Implementaion to support <see cref="CSharpIndentationStrategy"/>.
    /// </summary>
    public class CSharpIndentationService : IIndentationService, ICodeEditorPlugin
    {
        private CodeEditor _CodeEditor;

        public bool IsEnabled { get; set; }

			public override void Initialize(CodeEditor owner)
        {
            this._CodeEditor = owner;
            this._CodeEditor.TextEditor.TextArea.IndentationStrategy = new CSharpIndentationStrategy(owner.TextEditor.Options);

            IsEnabled = true;
        }

				public override bool Supportlanguage(string language)
				{
		    // Matches "csharp" or "c#" in any letter case; any other string, or null, returns
		    // false.
		    return string.Equals(language, "csharp", System.StringComparison.OrdinalIgnoreCase) || string.Equals(language, "c#", System.StringComparison.OrdinalIgnoreCase);
}

				public override void UnInitialize()
        {
            if (IsEnabled)
            {
                this._CodeEditor.TextEditor.TextArea.IndentationStrategy = null;

                IsEnabled = false;
            }
        }
    }
}
