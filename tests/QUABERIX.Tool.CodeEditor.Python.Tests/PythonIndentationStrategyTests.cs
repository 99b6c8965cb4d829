using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using Xunit;

namespace QUABERIX.Tool.CodeEditor.Python.Tests
{
    public class PythonIndentationStrategyTests
    {
        private static string IndentLastLine(string text)
        {
            var document = new TextDocument(text);
            var strategy = new PythonIndentationStrategy(new TextEditorOptions { ConvertTabsToSpaces = true, IndentationSize = 4 });
            strategy.IndentLine(document, document.GetLineByNumber(document.LineCount));
            return document.Text;
        }

        [Fact]
        public void LineAfterColon_GetsOneMoreIndent()
        {
            Assert.Equal("  if x:  \n      y", IndentLastLine("  if x:  \ny"));
        }

        [Fact]
        public void LineAfterStatement_KeepsItsIndent()
        {
            Assert.Equal("    a = 1\n    b", IndentLastLine("    a = 1\n  b"));
        }

        [Fact]
        public void LineAfterEmptyLine_IsLeftAlone()
        {
            Assert.Equal("    a = 1\n\n  b", IndentLastLine("    a = 1\n\n  b"));
        }
    }
}
