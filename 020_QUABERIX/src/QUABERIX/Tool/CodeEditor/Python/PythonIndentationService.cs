/*
 * Installs a PythonIndentationStrategy built from the editor's options as the text area's
 * indentation strategy on Initialize, and removes it again on UnInitialize.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Indentation;

namespace QUABERIX.Tool.CodeEditor.Python
{
    public class PythonIndentationService : IIndentationService
    {
        private CodeEditor codeEditor;
        private PythonIndentationStrategy indentationStrategy;
        public override void Initialize(CodeEditor owner)
        {
            this.codeEditor = owner;
            this.indentationStrategy = new PythonIndentationStrategy(owner.TextEditor.Options);
            this.codeEditor.TextEditor.TextArea.IndentationStrategy = this.indentationStrategy;
            IsEnabled = true;
        }

        public override bool Supportlanguage(string language)
        {
            return language == "python";
        }

        public override void UnInitialize()
        {
            // The guard makes a second call, or a call before Initialize, do nothing, so the null
            // codeEditor is never touched.
            if (this.IsEnabled)
            {
                codeEditor.TextEditor.TextArea.IndentationStrategy = null;
                codeEditor = null;
                indentationStrategy = null;
                IsEnabled = false;
            }
        }

    }
}
