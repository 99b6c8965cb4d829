// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): reading .xshd highlighting files (name and named colours).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
    public static partial class HighlightingLoader
    {
        /// <summary>
        /// Reads the root SyntaxDefinition's name and its Color elements (name, foreground, background,
        /// fontWeight, fontStyle). Rule sets are not read by the stand-in.
        /// </summary>
        public static IHighlightingDefinition Load(XmlReader reader, IHighlightingDefinitionReferenceResolver resolver)
        {
            if (reader == null)
                throw new ArgumentNullException(nameof(reader));
            XElement root = XDocument.Load(reader).Root;
            if (root == null || root.Name.LocalName != "SyntaxDefinition")
                throw new HighlightingDefinitionInvalidException("Expected a SyntaxDefinition element");
            var colors = new List<HighlightingColor>();
            foreach (XElement element in root.Elements().Where(e => e.Name.LocalName == "Color"))
            {
                var color = new HighlightingColor { Name = (string)element.Attribute("name") };
                color.Foreground = ParseBrush((string)element.Attribute("foreground"));
                color.Background = ParseBrush((string)element.Attribute("background"));
                string weight = (string)element.Attribute("fontWeight");
                if (!string.IsNullOrEmpty(weight))
                    color.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromInvariantString(weight);
                string style = (string)element.Attribute("fontStyle");
                if (!string.IsNullOrEmpty(style))
                    color.FontStyle = (FontStyle)new FontStyleConverter().ConvertFromInvariantString(style);
                color.Freeze();
                colors.Add(color);
            }
            return new LoadedDefinition((string)root.Attribute("name"), colors);
        }

        static HighlightingBrush ParseBrush(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            return new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString(text));
        }

        sealed class LoadedDefinition : IHighlightingDefinition
        {
            readonly List<HighlightingColor> colors;

            public LoadedDefinition(string name, List<HighlightingColor> colors)
            {
                Name = name;
                this.colors = colors;
            }

            public string Name { get; }
            public IEnumerable<HighlightingColor> NamedHighlightingColors => colors;
            public HighlightingColor GetNamedColor(string name) => colors.FirstOrDefault(c => c.Name == name);
            public override string ToString() => Name;
        }
    }
}
