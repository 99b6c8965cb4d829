/*
 * Builds code-folding regions for C# by matching curly braces in the raw text and hands them to
 * AvalonEdit's FoldingManager. UpdateFoldings does nothing until Initialize sets IsEnabled, and
 * stops again after UnInitialize clears it. A stack of opening offsets lets nested blocks fold
 * independently. Only blocks that contain a line break become foldings.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using System;
using System.Collections.Generic;


namespace QUABERIX.Tool.CodeEditor.CSharp
{
    public class CSharpFoldingService : IFoldingService,ICodeEditorPlugin
    {
        public CSharpFoldingService()
        {
            // The brace characters are settable, so the same scanner can match a different pair of
            // delimiters.
            OpeningBrace = '{';
            ClosingBrace = '}';
        }
        public char OpeningBrace { get; set; }

        public char ClosingBrace { get; set; }

        public bool IsEnabled { get; set; }

        public override void Initialize(CodeEditor owner)
        {
            IsEnabled = true;
        }

        public override bool Supportlanguage(string language)
        {
            if (language == "C#" || language=="CSharp")
            {
                return true;
            }
            return false;
            
        }
        public override void UnInitialize()
        {
            IsEnabled = false;
        }

        public override void UpdateFoldings(FoldingManager manager, TextDocument document)
        {
            if (!this.IsEnabled)
            {
                return;
            }

            int firstErrorOffset;
            IEnumerable<NewFolding> newFoldings = CreateNewFoldings(document, out firstErrorOffset);
            manager.UpdateFoldings(newFoldings, firstErrorOffset);
        }
        public IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            // -1 is AvalonEdit's value for "no error position", so the manager treats every new
            // folding as valid.
            firstErrorOffset = -1;
            return CreateNewFoldings((ITextSource)document);
        }
        public IEnumerable<NewFolding> CreateNewFoldings(ITextSource document)
        {
            List<NewFolding> newFoldings = new List<NewFolding>();
            Stack<int> startOffsets = new Stack<int>();
            // Tracks the offset just after the most recent line break, which lets the scan tell
            // single-line blocks from multi-line ones.
            int lastNewLineOffset = 0;
            char openingBrace = this.OpeningBrace;
            char closingBrace = this.ClosingBrace;
            for (int i = 0; i < document.TextLength; i++)
            {
                char c = document.GetCharAt(i);
                if (c == openingBrace)
                {
                    startOffsets.Push(i);
                }
                else if (c == closingBrace && startOffsets.Count > 0)
                {
                    int startOffset = startOffsets.Pop();
                    // Example: in "{\n}" the '{' pushes 0, the '\n' sets lastNewLineOffset to 2,
                    // and the '}' pops 0. Because 0 < 2, a folding from 0 to 3 is added. In "{}"
                    // the offset 0 is not below 0, so no folding is added.
                    if (startOffset < lastNewLineOffset)
                    {
                        newFoldings.Add(new NewFolding(startOffset, i + 1));
                    }
                }
                else if (c == '\n' || c == '\r')
                {
                    lastNewLineOffset = i + 1;
                }
            }
            // Inner blocks close, and so are added, before outer ones. Sorting puts the list in
            // start-offset order for FoldingManager.UpdateFoldings.
            newFoldings.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));
            return newFoldings;
        }
    }
}
