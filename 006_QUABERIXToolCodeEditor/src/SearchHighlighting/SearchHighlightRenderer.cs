/*
 * Paints search matches as rounded, light-green boxes behind the editor text. The caller fills the
 * collection returned by GetSearchResults, and on each render pass Draw takes only the matches
 * that overlap the visible lines and outlines each with a pen built from MarkerBrush.
 */
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Search;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using ICSharpCode.AvalonEdit.Document;

namespace SearchHighlighting
{
    class SearchHighlightRenderer : IBackgroundRenderer
    {
        TextSegmentCollection<SearchResult> results;
        public TextSegmentCollection<SearchResult> GetSearchResults()
        {
            return results;
        }

        public KnownLayer Layer
        {
            // Drawn in the selection layer, behind the text.
            get { return KnownLayer.Selection; }
        }

        public SearchHighlightRenderer()
        {
            results = new TextSegmentCollection<SearchResult>();

            markerBrush = Brushes.LightGreen;
            markerPen = new Pen(markerBrush, 1);
        }


        Brush markerBrush;
        Pen markerPen;

        public Brush MarkerBrush
        {
            get { return markerBrush; }
            set
            {
                markerBrush = value;
                // The pen is rebuilt so the border always matches the new fill.
                markerPen = new Pen(markerBrush, 1);
            }
        }

        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (textView == null)
                throw new ArgumentNullException("textView");
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");

            if (results == null || !textView.VisualLinesValid)
                return;

            var visualLines = textView.VisualLines;
            if (visualLines.Count == 0)
                return;

            // The visible span runs from the start of the first visible line to the end of the
            // last, so matches scrolled out of view are not drawn.
            int viewStart = visualLines.First().FirstDocumentLine.Offset;
            int viewEnd = visualLines.Last().LastDocumentLine.EndOffset;

            foreach (SearchResult result in results.FindOverlappingSegments(viewStart, viewEnd - viewStart))
            {
                BackgroundGeometryBuilder geoBuilder = new BackgroundGeometryBuilder();
                geoBuilder.AlignToWholePixels = true;
                // The geometry builder allows for the border width so the outline is not cut off.
                geoBuilder.BorderThickness = markerPen != null ? markerPen.Thickness : 0;
                geoBuilder.CornerRadius = 3;
                geoBuilder.AddSegment(textView, result);
                Geometry geometry = geoBuilder.CreateGeometry();
                if (geometry != null)
                {
                    drawingContext.DrawGeometry(markerBrush, markerPen, geometry);
                }
            }
        }
    }
}
