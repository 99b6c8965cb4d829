// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): highlighting definitions, colours and the colorizer that applies a highlighter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>A definition as loaded by the stand-in: its name and its named colours (no rule engine).</summary>
    public partial interface IHighlightingDefinition
    {
        string Name { get; }
        IEnumerable<HighlightingColor> NamedHighlightingColors { get; }
        HighlightingColor GetNamedColor(string name);
    }

    public partial interface IHighlightingDefinitionReferenceResolver
    {
        IHighlightingDefinition GetDefinition(string name);
    }

    /// <summary>Gives the colours of one document line.</summary>
    public partial interface IHighlighter
    {
        IDocument Document { get; }
        HighlightedLine HighlightLine(int lineNumber);
    }

    public partial class HighlightingColor
    {
        string name;
        HighlightingBrush foreground, background;
        FontWeight? fontWeight;
        FontStyle? fontStyle;

        public string Name { get { return name; } set { CheckFrozen(); name = value; } }
        public HighlightingBrush Foreground { get { return foreground; } set { CheckFrozen(); foreground = value; } }
        public HighlightingBrush Background { get { return background; } set { CheckFrozen(); background = value; } }
        public FontWeight? FontWeight { get { return fontWeight; } set { CheckFrozen(); fontWeight = value; } }
        public FontStyle? FontStyle { get { return fontStyle; } set { CheckFrozen(); fontStyle = value; } }
        public bool IsFrozen { get; private set; }

        public virtual void Freeze()
        {
            IsFrozen = true;
        }

        void CheckFrozen()
        {
            if (IsFrozen)
                throw new InvalidOperationException("Cannot modify a frozen HighlightingColor");
        }

        public override string ToString() => "[HighlightingColor " + Name + "]";
    }

    public abstract partial class HighlightingBrush
    {
        public abstract Brush GetBrush(ITextRunConstructionContext context);

        public virtual Color? GetColor(ITextRunConstructionContext context)
        {
            return (GetBrush(context) as SolidColorBrush)?.Color;
        }
    }

    public sealed partial class SimpleHighlightingBrush : HighlightingBrush
    {
        readonly SolidColorBrush brush;

        public SimpleHighlightingBrush(SolidColorBrush brush)
        {
            brush.Freeze();
            this.brush = brush;
        }

        public SimpleHighlightingBrush(Color color) : this(new SolidColorBrush(color))
        {
        }

        public override Brush GetBrush(ITextRunConstructionContext context) => brush;

        public override string ToString() => brush.ToString();
    }

    public partial class HighlightedSection : ISegment
    {
        public int Offset { get; set; }
        public int Length { get; set; }
        public HighlightingColor Color { get; set; }
        int ISegment.EndOffset => Offset + Length;
    }

    public partial class HighlightedLine
    {
        public HighlightedLine(IDocument document, IDocumentLine documentLine)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            DocumentLine = documentLine ?? throw new ArgumentNullException(nameof(documentLine));
            Sections = new List<HighlightedSection>();
        }

        public IDocument Document { get; }
        public IDocumentLine DocumentLine { get; }
        public IList<HighlightedSection> Sections { get; }
    }

    /// <summary>
    /// Colours each line with the sections its highlighter gives. The highlighter is made when the colorizer
    /// joins a text view (or its document changes) by <see cref="CreateHighlighter"/>.
    /// </summary>
    public partial class HighlightingColorizer : DocumentColorizingTransformer, ITextViewConnect
    {
        readonly IHighlightingDefinition definition;
        TextView textView;
        IHighlighter highlighter;

        public HighlightingColorizer()
        {
        }

        public HighlightingColorizer(IHighlightingDefinition definition)
        {
            this.definition = definition ?? throw new ArgumentNullException(nameof(definition));
        }

        public IHighlightingDefinition Definition => definition;

        /// <summary>The stand-in's definitions hold colours only, so the base class makes no highlighter of its own.</summary>
        protected virtual IHighlighter CreateHighlighter(TextView textView, TextDocument document)
        {
            return null;
        }

        protected override void ColorizeLine(DocumentLine line)
        {
            HighlightedLine highlighted = highlighter?.HighlightLine(line.LineNumber);
            if (highlighted == null)
                return;
            foreach (HighlightedSection section in highlighted.Sections.Where(s => s.Length > 0 && s.Color?.Foreground != null))
            {
                Brush brush = section.Color.Foreground.GetBrush(CurrentContext);
                ChangeLinePart(section.Offset, section.Offset + section.Length, element => element.ForegroundBrush = brush);
            }
        }

        void ITextViewConnect.AddToTextView(TextView view)
        {
            textView = view;
            view.DocumentChanged += OnDocumentChanged;
            OnDocumentChanged(view, EventArgs.Empty);
        }

        void ITextViewConnect.RemoveFromTextView(TextView view)
        {
            view.DocumentChanged -= OnDocumentChanged;
            (highlighter as IDisposable)?.Dispose();
            highlighter = null;
            textView = null;
        }

        void OnDocumentChanged(object sender, EventArgs e)
        {
            (highlighter as IDisposable)?.Dispose();
            highlighter = textView?.Document == null ? null : CreateHighlighter(textView, textView.Document);
        }
    }

    public sealed partial class HighlightingManager : IHighlightingDefinitionReferenceResolver
    {
        readonly Dictionary<string, IHighlightingDefinition> byName = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, IHighlightingDefinition> byExtension = new Dictionary<string, IHighlightingDefinition>(StringComparer.OrdinalIgnoreCase);
        readonly object lockObj = new object();

        public static HighlightingManager Instance { get; } = new HighlightingManager();

        public IEnumerable<IHighlightingDefinition> HighlightingDefinitions
        {
            get { lock (lockObj) return byName.Values.ToList(); }
        }

        public IHighlightingDefinition GetDefinition(string name)
        {
            lock (lockObj)
                return name != null && byName.TryGetValue(name, out var definition) ? definition : null;
        }

        public IHighlightingDefinition GetDefinitionByExtension(string extension)
        {
            lock (lockObj)
                return extension != null && byExtension.TryGetValue(extension, out var definition) ? definition : null;
        }

        public void RegisterHighlighting(string name, string[] extensions, IHighlightingDefinition highlighting)
        {
            if (highlighting == null)
                throw new ArgumentNullException(nameof(highlighting));
            lock (lockObj)
            {
                if (name != null)
                    byName[name] = highlighting;
                foreach (string extension in extensions ?? new string[0])
                    byExtension[extension] = highlighting;
            }
        }
    }

    public partial class HighlightingDefinitionInvalidException : Exception
    {
        public HighlightingDefinitionInvalidException(string message) : base(message)
        {
        }
    }
}
