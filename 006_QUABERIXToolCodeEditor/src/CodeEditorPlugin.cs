/*
 * Declares a three-level severity scale, the contract editor plugins implement, and a provider
 * that builds snippet elements from snippet info.
 */
using ICSharpCode.AvalonEdit.Snippets;

namespace QUABERIX.Tool.CodeEditor
{
    public enum ErrorSeverity
    {
        Info,
        Warning,
        Error
    }

    public interface ICodeEditorPlugin
    {
        bool IsEnabled { get; set; }
        PluginInfo PluginInfo { get; set; }

        /// <summary>
        /// Takes a language name and reports whether this plugin handles it.
        /// </summary>
        bool Supportlanguage(string language);
        void Initialize(CodeEditor owner);
        void UnInitialize();
    }

    public interface ISnippetElementProvider
    {
        SnippetElement GetElement(SnippetInfo snippetInfo);
    }
}
