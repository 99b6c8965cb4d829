// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): the editor control, its options and caret positions.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
    public partial class TextEditor : Control
    {
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register(nameof(Document), typeof(TextDocument), typeof(TextEditor), new FrameworkPropertyMetadata(null, (d, e) => ((TextEditor)d).OnDocumentChanged((TextDocument)e.OldValue, (TextDocument)e.NewValue)));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(TextEditor), new FrameworkPropertyMetadata(false, (d, e) => ((TextEditor)d).TextArea.IsReadOnly = (bool)e.NewValue));

        public static readonly DependencyProperty ShowLineNumbersProperty =
            DependencyProperty.Register(nameof(ShowLineNumbers), typeof(bool), typeof(TextEditor), new FrameworkPropertyMetadata(false, (d, e) => ((TextEditor)d).OnShowLineNumbersChanged((bool)e.NewValue)));

        public static readonly DependencyProperty WordWrapProperty =
            DependencyProperty.Register(nameof(WordWrap), typeof(bool), typeof(TextEditor), new FrameworkPropertyMetadata(false, (d, e) => ((TextEditor)d).UpdateScrollBars()));

        public static readonly DependencyProperty SyntaxHighlightingProperty =
            DependencyProperty.Register(nameof(SyntaxHighlighting), typeof(IHighlightingDefinition), typeof(TextEditor), new FrameworkPropertyMetadata(null, (d, e) => ((TextEditor)d).OnSyntaxHighlightingChanged((IHighlightingDefinition)e.NewValue)));

        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
            ScrollViewer.HorizontalScrollBarVisibilityProperty.AddOwner(typeof(TextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Visible, (d, e) => ((TextEditor)d).UpdateScrollBars()));

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            ScrollViewer.VerticalScrollBarVisibilityProperty.AddOwner(typeof(TextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Visible, (d, e) => ((TextEditor)d).UpdateScrollBars()));

        readonly ScrollViewer scrollViewer;
        HighlightingColorizer colorizer;

        public TextEditor() : this(new TextArea())
        {
        }

        protected TextEditor(TextArea textArea)
        {
            TextArea = textArea ?? throw new ArgumentNullException(nameof(textArea));
            scrollViewer = new ScrollViewer { Content = textArea, Focusable = false, CanContentScroll = false };
            AddVisualChild(scrollViewer);
            textArea.TextView.Services.AddService(typeof(TextEditor), this);
            UpdateScrollBars();
            Document = new TextDocument();
        }

        public event EventHandler TextChanged;
        public event EventHandler DocumentChanged;

        public TextArea TextArea { get; }
        public TextEditorOptions Options => TextArea.Options;

        public TextDocument Document
        {
            get { return (TextDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool ShowLineNumbers
        {
            get { return (bool)GetValue(ShowLineNumbersProperty); }
            set { SetValue(ShowLineNumbersProperty, value); }
        }

        /// <summary>The stand-in does not break long lines; wrapping switches the horizontal scroll bar off.</summary>
        public bool WordWrap
        {
            get { return (bool)GetValue(WordWrapProperty); }
            set { SetValue(WordWrapProperty, value); }
        }

        public IHighlightingDefinition SyntaxHighlighting
        {
            get { return (IHighlightingDefinition)GetValue(SyntaxHighlightingProperty); }
            set { SetValue(SyntaxHighlightingProperty, value); }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        public string Text
        {
            get { return Document?.Text ?? string.Empty; }
            set
            {
                if (Document == null)
                    Document = new TextDocument();
                Document.Text = value;
                CaretOffset = 0;
                TextArea.ClearSelection();
            }
        }

        public int LineCount => Document?.LineCount ?? 1;

        public int CaretOffset
        {
            get { return TextArea.Caret.Offset; }
            set { TextArea.Caret.Offset = value; }
        }

        public int SelectionStart
        {
            get { return TextArea.SelectionLength > 0 ? TextArea.SelectionStart : CaretOffset; }
            set { Select(value, SelectionLength); }
        }

        public int SelectionLength
        {
            get { return TextArea.SelectionLength; }
            set { Select(SelectionStart, value); }
        }

        public string SelectedText => TextArea.SelectedText;

        public double VerticalOffset => scrollViewer.VerticalOffset;
        public double HorizontalOffset => scrollViewer.HorizontalOffset;

        /// <summary>Selects the range and puts the caret at its end.</summary>
        public void Select(int start, int length)
        {
            TextArea.Select(start, length);
            CaretOffset = TextArea.SelectionStart + TextArea.SelectionLength;
        }

        public void AppendText(string textData)
        {
            if (Document == null)
                Document = new TextDocument();
            Document.Insert(Document.TextLength, textData);
        }

        public void Clear()
        {
            Text = string.Empty;
        }

        public void ScrollToVerticalOffset(double offset) => scrollViewer.ScrollToVerticalOffset(offset);
        public void ScrollToHorizontalOffset(double offset) => scrollViewer.ScrollToHorizontalOffset(offset);
        public void ScrollToEnd() => scrollViewer.ScrollToEnd();
        public void ScrollToHome() => scrollViewer.ScrollToHome();

        public void ScrollToLine(int line)
        {
            var visualLine = TextArea.TextView.GetVisualLine(line);
            if (visualLine != null)
                scrollViewer.ScrollToVerticalOffset(Math.Max(0, visualLine.VisualTop - scrollViewer.ViewportHeight / 2));
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            TextChanged?.Invoke(this, e);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => scrollViewer;

        protected override Size MeasureOverride(Size constraint)
        {
            scrollViewer.Measure(constraint);
            return scrollViewer.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            scrollViewer.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this)
                TextArea.Focus();
        }

        void OnDocumentChanged(TextDocument oldValue, TextDocument newValue)
        {
            if (oldValue != null)
                oldValue.TextChanged -= OnDocumentTextChanged;
            TextArea.Document = newValue;
            if (newValue != null)
                newValue.TextChanged += OnDocumentTextChanged;
            DocumentChanged?.Invoke(this, EventArgs.Empty);
            OnTextChanged(EventArgs.Empty);
        }

        void OnDocumentTextChanged(object sender, EventArgs e) => OnTextChanged(e);

        void OnShowLineNumbersChanged(bool show)
        {
            var margins = TextArea.LeftMargins;
            if (show)
            {
                margins.Insert(0, new LineNumberMargin());
                margins.Insert(1, DottedLineMargin.Create());
            }
            else
            {
                foreach (UIElement margin in margins.Where(m => m is LineNumberMargin || DottedLineMargin.IsDottedLineMargin(m)).ToList())
                    margins.Remove(margin);
            }
        }

        void OnSyntaxHighlightingChanged(IHighlightingDefinition definition)
        {
            if (colorizer != null)
                TextArea.TextView.LineTransformers.Remove(colorizer);
            colorizer = definition == null ? null : new HighlightingColorizer(definition);
            if (colorizer != null)
                TextArea.TextView.LineTransformers.Insert(0, colorizer);
        }

        void UpdateScrollBars()
        {
            if (scrollViewer == null)
                return;
            scrollViewer.HorizontalScrollBarVisibility = WordWrap ? ScrollBarVisibility.Disabled : HorizontalScrollBarVisibility;
            scrollViewer.VerticalScrollBarVisibility = VerticalScrollBarVisibility;
        }
    }

    public partial class TextEditorOptions : INotifyPropertyChanged
    {
        int indentationSize = 4;
        bool convertTabsToSpaces;
        bool showLeadingSpaces;

        public event PropertyChangedEventHandler PropertyChanged;

        public int IndentationSize
        {
            get { return indentationSize; }
            set { Set(ref indentationSize, value); }
        }

        public bool ConvertTabsToSpaces
        {
            get { return convertTabsToSpaces; }
            set { Set(ref convertTabsToSpaces, value); }
        }

        /// <summary>Spaces at the start of a line are drawn as dots.</summary>
        public bool ShowLeadingSpaces
        {
            get { return showLeadingSpaces; }
            set { Set(ref showLeadingSpaces, value); }
        }

        public string IndentationString => ConvertTabsToSpaces ? new string(' ', IndentationSize) : "\t";

        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public partial struct TextViewPosition
    {
        public TextViewPosition(int line, int column)
        {
            Line = line;
            Column = column;
        }

        public TextViewPosition(TextLocation location) : this(location.Line, location.Column)
        {
        }

        public int Line { get; set; }
        public int Column { get; set; }
        public TextLocation Location => new TextLocation(Line, Column);

        public override string ToString() => $"[TextViewPosition Line={Line} Column={Column}]";
    }
}
