using System;
using ICSharpCode.AvalonEdit.Snippets;
using Xunit;

namespace QUABERIX.Tool.CodeEditor.Tests
{
    public class CodeEditorTests
    {
        [Fact]
        public void RegisteringALanguageTwiceThrows()
        {
            LanguageBinding.RegisterLanguage(new LanguageBindingConfig { Language = "test-language" });

            Assert.Contains("test-language", LanguageBinding.GetSupportedLanguage());
            Assert.Throws<ArgumentException>(() => LanguageBinding.RegisterLanguage(new LanguageBindingConfig { Language = "test-language" }));
        }

        [Fact]
        public void SnippetTagsBecomeCaretAndSelectionElements()
        {
            var snippet = new CodeSnippet { Text = "if ${cursor}:\n    ${selection}" }.CreateAvalonEditSnippet();

            Assert.Equal(4, snippet.Elements.Count);
            Assert.Equal("if ", ((SnippetTextElement)snippet.Elements[0]).Text);
            Assert.IsType<SnippetCaretElement>(snippet.Elements[1]);
            Assert.Equal(4, ((SnippetSelectionElement)snippet.Elements[3]).Indentation);
        }
    }
}
