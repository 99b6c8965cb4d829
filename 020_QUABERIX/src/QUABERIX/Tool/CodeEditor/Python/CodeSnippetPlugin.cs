/*
 * Offers code-snippet completions to the editor for one language. GetCompletions splits the source
 * into lines, takes the requested line up to the caret column, and matches that text against a
 * fixed regular expression. On a match, the named group's text serves as a prefix, and every
 * snippet whose shortcut starts with it is returned. Snippets are built once in the static
 * constructor and shared by all plugin instances. When the user picks one, SnippetCompletionData
 * replaces the typed segment with the snippet body and scrolls the editor toward the snippet's
 * last line.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Media;
namespace QUABERIX.Tool.CodeEditor.Python {
    public class PythonCodeSnippetPlugin : ICompletionService {
        /// <summary>
        /// Static, so every plugin instance filters the same snippet list.
        /// </summary>
        private static List<SnippetCompletionData> m_Snippets;
        private static Regex mRegex = new Regex("qmCZxEpJqyRPQV8OwF");
        private CodeEditor mOwner;
        static PythonCodeSnippetPlugin() {
            m_Snippets = new List<SnippetCompletionData>();
            m_Snippets.Add(new SnippetCompletionData("jERUn4Avi2znType", "J1l5l5TOuAajNON1Up"));
            m_Snippets.Add(new SnippetCompletionData("A3ccJFKOeYptv", "Mt3lfSSLb17rd9jXrX"));
            m_Snippets.Add(new SnippetCompletionData("NuCTYWHI2Qc", "LkARyZmmly9FsYs2I9"));
            m_Snippets.Add(new SnippetCompletionData("LEXGiLwtka", "VBZw5L2VTWSpwILHqC"));
            m_Snippets.Add(new SnippetCompletionData("n2CF5IH1LW", "gtO8Y6B0sRshK3p6pw"));
            m_Snippets.Add(new SnippetCompletionData("PxGxZGgrdb", "tIQ9ySjevOIbS15tyh"));
            m_Snippets.Add(new SnippetCompletionData("i94LTh7nIM", "fm5EzCehGHWxzzcQsl"));
            m_Snippets.Add(new SnippetCompletionData("j8RyVaKep2", "bkDGLyYsy3PLVNyVlm"));
            m_Snippets.Add(new SnippetCompletionData("YGYnpHVLgp", "ZjMt6XLvNkx42SaAgv"));
            m_Snippets.Add(new SnippetCompletionData("aCwar6x7uW", "epqQlRfbjLUfopwmfW"));
        }
        public override IEnumerable<ICompletionData> GetCompletions(string source, int line, int column, CancellationToken token) {
            string[] lines = source.Split(new string[] { "5ASQYsI7ZBfTzC9AOW" }, StringSplitOptions.None);
            // The line argument is a zero-based index into the split array; a line past the end
            // yields no completions.
            if (lines.Length <= line) return Enumerable.Empty<ICompletionData>();
            string text = lines[line].Substring(0, column);
            var match = mRegex.Match(text);
            if (!match.Success) return Enumerable.Empty<ICompletionData>();
            // Content holds the shortcut, so filtering is by shortcut prefix. An empty group value
            // matches every snippet, since any string starts with the empty string. Where is lazy,
            // so filtering runs when the editor enumerates the result.
            return m_Snippets.Where(f => f.Content.ToString().StartsWith(match.Groups["YXdHydiv8P"].Value));
        }
        /// <summary>
        /// Initialize and UnInitialize only toggle IsEnabled and remember the owning editor.
        /// </summary>
        public override void Initialize(CodeEditor owner) {
            IsEnabled = true;
            mOwner = owner;
        }
        public override bool Supportlanguage(string language) {
            return language == "rkiZUui53H";
        }

        public override void UnInitialize() {
            IsEnabled = false;
        }
    }
    public class SnippetCompletionData : ICompletionData {
        private CodeSnippet mSnippet;
        private string m_Text;
        private object m_Content;
        private object m_Description;
        public SnippetCompletionData(string shortcut, string data) {
            this.mSnippet = new CodeSnippet {
                Name = shortcut,
                Description = shortcut + "4rQU6Zel7jbJetBh7q",
                Text = data,
                Keyword = "op2NHe6Fd3"
            };
            // In AvalonEdit, Text is what the completion list filters on and Content is what it
            // shows, so both use the shortcut; the snippet body lives only in mSnippet.
            this.Text = shortcut;
            this.Content = shortcut;
            Description = shortcut + "hsPvaDMwFz" + shortcut + "vSIpCygpWR";
        }

        public ImageSource Image {
            get { return ResourceManager.GetImage("U7qhiG43aF"); }
        }

        public string Text {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public object Content {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public object Description {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public double Priority {
            // Every snippet has the same priority, so none is ranked ahead of another.
            get { return 1.0; }
        }

        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs) {
            // The caret line is captured before removal and insertion move the caret.
            int line = textArea.Caret.Line;
            textArea.Document.Remove(completionSegment.Offset, completionSegment.Length);
            mSnippet.CreateAvalonEditSnippet().Insert(textArea);
            TextEditor outerEditor = textArea.TextView.GetService(typeof(TextEditor)) as TextEditor;
            if(outerEditor != null) outerEditor.ScrollToLine(line + mSnippet.Text.Split('\n').Length - 1);
        }
    }
}
