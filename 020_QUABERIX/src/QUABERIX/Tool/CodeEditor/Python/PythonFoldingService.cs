/*
 * Builds code folds for Python text from its indentation. UpdateFoldings scans the document line
 * by line and keeps a stack of header lines, those whose trimmed text starts with a block keyword.
 * Each non-blank line pops every header indented as deep or deeper, and each popped header becomes
 * a fold. The fold runs from the end of the header line to the end of the last non-blank line
 * before the current line. Headers still open at the end of the document are closed there, and the
 * folds are sorted before the FoldingManager receives them.
 */
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using FoldingLines;
using KeywordMatching;

namespace QUABERIX.Tool.CodeEditor.Python
{
    public class PythonFoldingService : IFoldingService
    {
        public override void Initialize(CodeEditor owner)
        {
            IsEnabled = true;
        }

        public override bool Supportlanguage(string language)
        {
            return language == "python";
        }

        public override void UnInitialize()
        {
            IsEnabled = false;
        }

        public override void UpdateFoldings(FoldingManager manager, TextDocument document)
        {
            // While disabled the existing folds are left untouched; firstErrorOffset comes back as
            // -1 from CreateNewFoldings.
            if (IsEnabled)
            {
                int firstErrorOffset;
                var newFoldings = CreateNewFoldings(document, out firstErrorOffset);
                manager.UpdateFoldings(newFoldings, firstErrorOffset);
            }
        }

        #region Private Methods

        private IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            firstErrorOffset = -1;

            // Indents on the stack strictly increase from bottom to top, because a new header
            // first pops every entry with an equal or deeper indent.
            Stack<LineInfo> stack = new Stack<LineInfo>();
            List<NewFolding> foldMarkers = new List<NewFolding>();
            DocumentLine previousLine = null;
            for (int i = 1; i <= document.LineCount; i++)
            {
                previousLine = document.GetLineByNumber(i);
                var content = document.GetText(previousLine);

                LineInfo line = new LineInfo(i, content);

                var topMost = stack.Count > 0 ? stack.Peek() : null;
                while (topMost != null && line.IndentLevel != -1 && line.IndentLevel <= topMost.IndentLevel)
                {
                    if (stack.Count > 0)
                    {
                        var last = stack.Pop();
                        // GetOffset takes a 1-based column, so Length + 1 is just past the
                        // header's last character and the header stays visible; "def f():" has
                        // length 8, giving column 9.
                        var startOffset = document.GetOffset(last.LineNumber, last.Length + 1);
                        var _prevLine = previousLine.PreviousLine;
                        // Steps back over blank lines so the fold ends at the last line with
                        // content rather than swallowing trailing blank lines.
                        while (string.IsNullOrEmpty(document.GetText(_prevLine).Trim(' ', '\t')))
                        {
                            _prevLine = _prevLine.PreviousLine;
                        }
                        var endOffset = document.GetOffset(_prevLine.LineNumber, document.GetText(_prevLine).Length + 1);
                        foldMarkers.Add(new NewFolding(startOffset, endOffset));
                    }
                    topMost = stack.Count > 0 ? stack.Peek() : null;
                }

                if (FoldStartMatcher.StartsWithAnyPrefix(line.TrimmedText))
                {
                    stack.Push(line);
                }
            }
            // Blocks still open at the end of the document end at its last non-blank line.
            while (stack.Count > 0)
            {
                var last = stack.Pop();
                var startOffset = document.GetOffset(last.LineNumber, last.Length + 1);
                var _prevLine = previousLine;
                while (string.IsNullOrEmpty(document.GetText(_prevLine).Trim(' ', '\t')))
                {
                    _prevLine = _prevLine.PreviousLine;
                }
                var endOffset = document.GetOffset(_prevLine.LineNumber, document.GetText(_prevLine).Length + 1);
                foldMarkers.Add(new NewFolding(startOffset, endOffset));
            }
            // Pops emit inner folds before outer ones, so sorting restores start order for
            // FoldingManager.UpdateFoldings.
            foldMarkers.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));

            return foldMarkers;
        }
        #endregion
    }
}

namespace KeywordMatching
{
    internal class FoldStartMatcher
    {
        /// <summary>
        /// The match is a plain string prefix test on the left-trimmed text, so any line beginning
        /// with these letters opens a candidate fold.
        /// </summary>
        static readonly string[] StartTokens = { "def", "if", "class", "elif", "except", "for", "while" };
        public static bool StartsWithAnyPrefix(string text)
        {
            return StartTokens.Any(text.StartsWith);
        }
    }
}

namespace FoldingLines
{
    /// <summary>
    /// Holds a line's number, indent, length and text, computed once when the line is read.
    /// </summary>
    internal class LineInfo
    {
        readonly int line;
        readonly int indentation;
        readonly int wordCount;
        readonly string raw;
        readonly string trim;

        public LineInfo(int line, string text)
        {
            this.line = line;
            this.raw = text;
            this.wordCount = text.Length;
            this.indentation = GetIndentationCount(text);
            this.trim = text.TrimStart(' ', '\t');
        }

        public int LineNumber
        {
            get { return line; }
        }
        public int IndentLevel
        {
            get { return indentation; }
        }
        public int Length
        {
            get { return wordCount; }
        }
        public string RawText
        {
            get { return raw; }
        }
        public string TrimmedText
        {
            get { return trim; }
        }

        #region Private Methods
        /// <summary>
        /// Each leading space or tab counts as one, so "\t  x" gives 3; blank or whitespace-only
        /// text gives -1.
        /// </summary>
        static int GetIndentationCount(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return -1;
            }
            int indentation = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ' || text[i] == '\t')
                {
                    indentation++;
                }
                else
                {
                    return indentation;
                }
            }

            return indentation;
        }
        #endregion
    }
}
