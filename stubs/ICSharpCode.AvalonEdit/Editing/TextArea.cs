// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): the editing area with its caret, selection, margins and input handlers.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Indentation;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    public partial class TextArea : Control
    {
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register(nameof(Document), typeof(TextDocument), typeof(TextArea), new FrameworkPropertyMetadata(null, (d, e) => ((TextArea)d).OnDocumentChanged((TextDocument)e.OldValue, (TextDocument)e.NewValue)));

        readonly DockPanel root = new DockPanel { LastChildFill = true };

        public TextArea()
        {
            Focusable = true;
            FocusVisualStyle = null;
            Cursor = Cursors.IBeam;
            Options = new TextEditorOptions();
            TextView = new TextView { textArea = this, Options = Options };
            Caret = new Caret(this);
            LeftMargins = new ObservableCollection<UIElement>();
            LeftMargins.CollectionChanged += OnLeftMarginsChanged;
            root.Children.Add(TextView);
            AddVisualChild(root);
            DefaultInputHandler = new TextAreaDefaultInputHandler(this);
            DefaultInputHandler.Attach();
        }

        public event EventHandler DocumentChanged;
        public event TextCompositionEventHandler TextEntering;
        public event TextCompositionEventHandler TextEntered;
        public event EventHandler SelectionChanged;

        public TextDocument Document
        {
            get { return (TextDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public TextEditorOptions Options { get; }
        public TextView TextView { get; }
        public Caret Caret { get; }
        public ObservableCollection<UIElement> LeftMargins { get; }
        public TextAreaDefaultInputHandler DefaultInputHandler { get; }
        public IIndentationStrategy IndentationStrategy { get; set; } = new DefaultIndentationStrategy();

        /// <summary>Blocks typing and the editing commands; changes made through the document still go through.</summary>
        public bool IsReadOnly { get; set; }

        public int SelectionStart { get; private set; }
        public int SelectionLength { get; private set; }

        public string SelectedText => Document == null || SelectionLength == 0 ? string.Empty : Document.GetText(SelectionStart, SelectionLength);

        public void Select(int start, int length)
        {
            int textLength = Document?.TextLength ?? 0;
            SelectionStart = Math.Max(0, Math.Min(start, textLength));
            SelectionLength = Math.Max(0, Math.Min(length, textLength - SelectionStart));
            TextView.InvalidateVisual();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ClearSelection()
        {
            Select(Caret.Offset, 0);
        }

        /// <summary>Replaces the selection (or inserts at the caret) and leaves the caret after the new text.</summary>
        public void ReplaceSelection(string newText)
        {
            if (Document == null)
                return;
            int start = SelectionLength > 0 ? SelectionStart : Caret.Offset;
            int length = SelectionLength;
            SelectionLength = 0;
            Document.Replace(start, length, newText);
            Caret.Offset = start + (newText ?? string.Empty).Length;
            Select(Caret.Offset, 0);
        }

        /// <summary>Inserts typed text: a line break is followed by the indentation strategy on the new line.</summary>
        public void PerformTextInput(TextCompositionEventArgs e)
        {
            if (Document == null || IsReadOnly || string.IsNullOrEmpty(e.Text))
                return;
            TextEntering?.Invoke(this, e);
            if (e.Handled)
                return;
            if (e.Text == "\r" || e.Text == "\n" || e.Text == "\r\n")
            {
                ReplaceSelection(Environment.NewLine);
                IndentationStrategy?.IndentLine(Document, Document.GetLineByOffset(Caret.Offset));
            }
            else
            {
                ReplaceSelection(e.Text);
            }
            TextEntered?.Invoke(this, e);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            if (!e.Handled)
            {
                PerformTextInput(e);
                e.Handled = true;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Document == null)
                return;
            DocumentLine line = Document.GetLineByOffset(Caret.Offset);
            e.Handled = true;
            switch (e.Key)
            {
                case Key.Back:
                    if (!IsReadOnly && SelectionLength > 0)
                        ReplaceSelection(string.Empty);
                    else if (!IsReadOnly && Caret.Offset > 0)
                    {
                        int length = Caret.Offset > line.Offset ? 1 : line.PreviousLine.DelimiterLength;
                        Document.Remove(Caret.Offset - length, length);
                    }
                    break;
                case Key.Delete:
                    if (!IsReadOnly && SelectionLength > 0)
                        ReplaceSelection(string.Empty);
                    else if (!IsReadOnly && Caret.Offset < Document.TextLength)
                        Document.Remove(Caret.Offset, Caret.Offset < line.EndOffset ? 1 : line.DelimiterLength);
                    break;
                case Key.Left:
                    Caret.Offset = Caret.Offset > line.Offset ? Caret.Offset - 1 : Math.Max(0, Caret.Offset - (line.PreviousLine?.DelimiterLength ?? 0));
                    break;
                case Key.Right:
                    Caret.Offset = Caret.Offset < line.EndOffset ? Caret.Offset + 1 : Caret.Offset + line.DelimiterLength;
                    break;
                case Key.Up:
                    Caret.Position = new TextViewPosition(Math.Max(1, Caret.Line - 1), Caret.Column);
                    break;
                case Key.Down:
                    Caret.Position = new TextViewPosition(Math.Min(Document.LineCount, Caret.Line + 1), Caret.Column);
                    break;
                case Key.Home:
                    Caret.Offset = line.Offset;
                    break;
                case Key.End:
                    Caret.Offset = line.EndOffset;
                    break;
                default:
                    e.Handled = false;
                    return;
            }
            ClearSelection();
            Caret.BringCaretToView();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            TextViewPosition? position = TextView.GetPosition(e.GetPosition(TextView));
            if (position.HasValue)
            {
                Caret.Position = position.Value;
                ClearSelection();
            }
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => root;

        protected override Size MeasureOverride(Size constraint)
        {
            root.Measure(constraint);
            return root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        internal void DrawSelection(TextView textView, DrawingContext drawingContext)
        {
            if (SelectionLength == 0)
                return;
            var selection = new SimpleSegment(SelectionStart, SelectionLength);
            foreach (Rect rect in BackgroundGeometryBuilder.GetRectsForSegment(textView, selection))
                drawingContext.DrawRectangle(SystemColors.HighlightBrush, null, rect);
        }

        internal void DrawCaret(TextView textView, DrawingContext drawingContext)
        {
            if (!IsKeyboardFocusWithin || Document == null)
                return;
            Point point = textView.GetVisualPosition(Caret.Offset);
            drawingContext.DrawRectangle(Brushes.Black, null, new Rect(point.X, point.Y, 1, textView.DefaultLineHeight));
        }

        void OnDocumentChanged(TextDocument oldValue, TextDocument newValue)
        {
            if (oldValue != null)
                oldValue.Changed -= OnDocumentTextChanged;
            if (newValue != null)
                newValue.Changed += OnDocumentTextChanged;
            TextView.Document = newValue;
            Caret.Offset = 0;
            Select(0, 0);
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnDocumentTextChanged(object sender, DocumentChangeEventArgs e)
        {
            Caret.OnDocumentChanged(e);
            if (SelectionLength > 0)
            {
                int start = e.GetNewOffset(SelectionStart, true), end = e.GetNewOffset(SelectionStart + SelectionLength, false);
                SelectionStart = start;
                SelectionLength = Math.Max(0, end - start);
            }
        }

        void OnLeftMarginsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (AbstractMargin margin in e.OldItems.OfType<AbstractMargin>())
                    margin.TextView = null;
            root.Children.Clear();
            foreach (UIElement margin in LeftMargins)
            {
                DockPanel.SetDock(margin, Dock.Left);
                root.Children.Add(margin);
                if (margin is AbstractMargin abstractMargin)
                    abstractMargin.TextView = TextView;
            }
            root.Children.Add(TextView);
        }
    }

    public sealed partial class Caret
    {
        readonly TextArea textArea;
        int offset;

        internal Caret(TextArea textArea)
        {
            this.textArea = textArea;
        }

        public event EventHandler PositionChanged;

        public int Offset
        {
            get { return offset; }
            set
            {
                int length = textArea.Document?.TextLength ?? 0;
                int newOffset = Math.Max(0, Math.Min(value, length));
                if (newOffset == offset)
                    return;
                offset = newOffset;
                textArea.TextView.InvalidateVisual();
                PositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TextLocation Location
        {
            get { return textArea.Document == null ? new TextLocation(1, 1) : textArea.Document.GetLocation(offset); }
            set { Position = new TextViewPosition(value); }
        }

        /// <summary>Setting clamps the line to the document and the column to the line.</summary>
        public TextViewPosition Position
        {
            get { return new TextViewPosition(Location); }
            set
            {
                TextDocument document = textArea.Document;
                if (document == null)
                    return;
                Offset = document.GetOffset(Math.Max(1, Math.Min(value.Line, document.LineCount)), value.Column);
            }
        }

        public int Line
        {
            get { return Location.Line; }
            set { Position = new TextViewPosition(value, Column); }
        }

        public int Column
        {
            get { return Location.Column; }
            set { Position = new TextViewPosition(Line, value); }
        }

        public void BringCaretToView()
        {
            if (textArea.Document == null)
                return;
            Point point = textArea.TextView.GetVisualPosition(offset);
            textArea.TextView.BringIntoView(new Rect(point.X, point.Y, 1, textArea.TextView.DefaultLineHeight));
        }

        internal void OnDocumentChanged(DocumentChangeEventArgs e)
        {
            Offset = e.GetNewOffset(offset, true);
        }
    }
}
