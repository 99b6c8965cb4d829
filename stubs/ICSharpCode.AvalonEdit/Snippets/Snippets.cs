// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): snippets and their elements.
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Snippets
{
    /// <summary>Where a snippet is being inserted: the text goes in at InsertionPosition, which moves on after each piece.</summary>
    public partial class InsertionContext
    {
        public InsertionContext(TextArea textArea, int insertionPosition)
        {
            TextArea = textArea ?? throw new ArgumentNullException(nameof(textArea));
            Document = textArea.Document;
            SelectedText = textArea.SelectedText;
            InsertionPosition = insertionPosition;
            StartPosition = insertionPosition;
            DocumentLine line = Document.GetLineByOffset(insertionPosition);
            ISegment leading = TextUtilities.GetWhitespaceAfter(Document, line.Offset);
            Indentation = Document.GetText(line.Offset, Math.Min(leading.Length, insertionPosition - line.Offset));
            Tab = textArea.Options.IndentationString;
            LineTerminator = line.DelimiterLength == 1 ? Document.GetText(line.EndOffset, 1) : "\r\n";
        }

        public TextArea TextArea { get; }
        public TextDocument Document { get; }
        public string SelectedText { get; }
        public int StartPosition { get; }
        public int InsertionPosition { get; set; }
        public string Indentation { get; }
        public string Tab { get; }
        public string LineTerminator { get; }
        internal int? CaretOffset { get; set; }

        /// <summary>Inserts text; each line break in it is followed by the indentation of the insertion line.</summary>
        public void InsertText(string text)
        {
            if (text == null)
                throw new ArgumentNullException(nameof(text));
            text = text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", LineTerminator + Indentation).Replace("\t", Tab);
            Document.Insert(InsertionPosition, text);
            InsertionPosition += text.Length;
        }
    }

    public abstract partial class SnippetElement
    {
        public abstract void Insert(InsertionContext context);
    }

    public partial class SnippetContainerElement : SnippetElement
    {
        public IList<SnippetElement> Elements { get; } = new List<SnippetElement>();

        public override void Insert(InsertionContext context)
        {
            foreach (SnippetElement element in Elements)
                element.Insert(context);
        }
    }

    public partial class Snippet : SnippetContainerElement
    {
        /// <summary>Replaces the selection with the snippet and puts the caret where a caret element asked, else after the snippet.</summary>
        public void Insert(TextArea textArea)
        {
            if (textArea == null)
                throw new ArgumentNullException(nameof(textArea));
            int offset = textArea.SelectionLength > 0 ? textArea.SelectionStart : textArea.Caret.Offset;
            var context = new InsertionContext(textArea, offset);
            if (textArea.SelectionLength > 0)
                textArea.Document.Remove(textArea.SelectionStart, textArea.SelectionLength);
            textArea.Select(offset, 0);
            Insert(context);
            textArea.Caret.Offset = context.CaretOffset ?? context.InsertionPosition;
        }
    }

    public partial class SnippetTextElement : SnippetElement
    {
        public string Text { get; set; }

        public override void Insert(InsertionContext context)
        {
            if (Text != null)
                context.InsertText(Text);
        }
    }

    public partial class SnippetCaretElement : SnippetElement
    {
        readonly bool setCaretOnlyIfTextIsSelected;

        public SnippetCaretElement()
        {
        }

        public SnippetCaretElement(bool setCaretOnlyIfTextIsSelected)
        {
            this.setCaretOnlyIfTextIsSelected = setCaretOnlyIfTextIsSelected;
        }

        public override void Insert(InsertionContext context)
        {
            if (!setCaretOnlyIfTextIsSelected || !string.IsNullOrEmpty(context.SelectedText))
                context.CaretOffset = context.InsertionPosition;
        }
    }

    /// <summary>Inserts the text that was selected, each following line indented by <see cref="Indentation"/> tabs.</summary>
    public partial class SnippetSelectionElement : SnippetElement
    {
        public int Indentation { get; set; }

        public override void Insert(InsertionContext context)
        {
            var tabs = new StringBuilder();
            for (int i = 0; i < Indentation; i++)
                tabs.Append(context.Tab);
            string text = context.SelectedText.TrimStart(' ', '\t').Replace(context.LineTerminator, context.LineTerminator + tabs);
            context.Document.Insert(context.InsertionPosition, text);
            context.InsertionPosition += text.Length;
            if (string.IsNullOrEmpty(context.SelectedText))
                context.CaretOffset = context.InsertionPosition;
        }
    }
}
