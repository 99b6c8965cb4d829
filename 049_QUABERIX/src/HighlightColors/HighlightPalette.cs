/*
 * Assigns fixed AvalonEdit highlighting colors to Roslyn classification type names. Every lookup
 * goes through FindColor, which falls back to the light-gray default for any name not in the
 * table. Callers receive either the HighlightingColor, for AvalonEdit spans, or the plain WPF
 * Color behind it. Each palette entry is frozen when it is built and is shared by every caller.
 */
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.CodeAnalysis.Classification;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace HighlightColors
{
    internal static class HighlightPalette
    {
        /// <summary>
        /// Used as the fallback for unknown classification names and also returned directly by
        /// GetDefaultColor.
        /// </summary>
        private static readonly PaletteColor DEFAULTCOLOR = new PaletteColor(Color.FromRgb(0xDC, 0xDC, 0xDC));
        private static readonly PaletteColor TypeNames = new PaletteColor(Color.FromRgb(0x46, 0xC6, 0x8B));
        private static readonly PaletteColor NumberLiteral = new PaletteColor(Color.FromRgb(0x93, 0xA8, 0x75));
        private static readonly PaletteColor Comment = new PaletteColor(Colors.Green);
        private static readonly PaletteColor Keywords = new PaletteColor(Color.FromRgb(0x56, 0x9C, 0xD6));
        private static readonly PaletteColor ExcludedCode = new PaletteColor(Colors.Gray);
        private static readonly PaletteColor StringLiteral = new PaletteColor(Color.FromRgb(0xD6, 0x9D, 0x85));

        /// <summary>
        /// Several classification names share one PaletteColor instance. For example, ConstantName
        /// reuses the numeric-literal color, so named constants and numbers look the same. Keys use
        /// the dictionary's default ordinal string comparison. A classification missing here, such
        /// as plain identifiers, gets DEFAULTCOLOR.
        /// </summary>
        private static readonly Dictionary<string, PaletteColor> ColorTitle = new Dictionary<string, PaletteColor>
        {
            {ClassificationTypeNames.ClassName,TypeNames },
            {ClassificationTypeNames.DelegateName,TypeNames },
            {ClassificationTypeNames.EnumName,TypeNames },
            {ClassificationTypeNames.InterfaceName,TypeNames },
            {ClassificationTypeNames.ModuleName,TypeNames },
            {ClassificationTypeNames.StructName,TypeNames },
            {ClassificationTypeNames.TypeParameterName,TypeNames },
            {ClassificationTypeNames.NumericLiteral, NumberLiteral },
            {ClassificationTypeNames.Comment,Comment },
            {ClassificationTypeNames.XmlDocCommentDelimiter,Comment },
            {ClassificationTypeNames.XmlDocCommentName,Comment },
            {ClassificationTypeNames.XmlDocCommentComment,Comment },
            {ClassificationTypeNames.XmlDocCommentText,Comment },
            {ClassificationTypeNames.XmlDocCommentAttributeName,Comment },
            {ClassificationTypeNames.XmlDocCommentAttributeValue,Comment },
            {ClassificationTypeNames.XmlDocCommentAttributeQuotes,Comment },
            {ClassificationTypeNames.XmlDocCommentEntityReference,Comment },
            {ClassificationTypeNames.ConstantName,NumberLiteral },
            {ClassificationTypeNames.Keyword,Keywords },
            {ClassificationTypeNames.ExcludedCode,ExcludedCode },
            {ClassificationTypeNames.StringLiteral,StringLiteral },
            {ClassificationTypeNames.VerbatimStringLiteral,StringLiteral }
        };

        public static HighlightingColor GetDefaultColor()
        {
            return DEFAULTCOLOR;
        }
        public static Color GetMediaColor(string name)
        {
            return FindColor(name).GetColor();
        }
        public static HighlightingColor GetHighlightColor(string name)
        {
            return FindColor(name);
        }
        /// <summary>
        /// On a miss, TryGetValue leaves color null and the null-coalescing operator substitutes
        /// the default. A null name makes TryGetValue throw ArgumentNullException instead of
        /// falling back.
        /// </summary>
        private static PaletteColor FindColor(string name)
        {
            PaletteColor color;
            ColorTitle.TryGetValue(name, out color);
            return color ?? DEFAULTCOLOR;
        }

        /// <summary>
        /// Keeps the raw WPF Color next to the brush it builds, so GetMediaColor can return the
        /// Color without reading it back from the brush.
        /// </summary>
        private sealed class PaletteColor : HighlightingColor
        {
            readonly Color color;
            public PaletteColor(Color color)
            {
                this.color = color;
                // Foreground has to be assigned before Freeze, because a frozen HighlightingColor
                // rejects further changes. Freezing lets these static instances be shared across
                // all editors.
                this.Foreground = new SimpleHighlightingBrush(color);
                this.Freeze();
            }
            public Color GetColor()
            {
                return this.color;
            }
        }
    }
}
