/*
 * Draws the editor's left-hand icon strip, where each bookmark (a breakpoint or the current-line
 * arrow) is drawn next to its line and clicks on the strip are handled. The margin reads its
 * bookmarks from a shared IconBarManager and redraws when either the text view's visual lines
 * change or the manager raises RedrawRequested. OnRender groups bookmarks by line number and draws
 * each visible line's icons. A mouse release resolves the clicked line and passes it to the owning
 * CodeEditor, and ToggleBreakpoint adds or removes a breakpoint bookmark in the manager's
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows;
using ICSharpCode.AvalonEdit.Utils;

namespace QUABERIX.Tool.CodeEditor.Controls
{
    /// <summary>
    /// 当前行
    /// </summary>
    public class CurrentLineBookmark : IBookmark
    {
        #region IBookmark Members

        public ImageSource Image
        {
            // The setter below ignores its value, so this arrow image cannot be replaced.
            get { return ResourceManager.GetImage("pack://application:,,,/QUABERIX.Tool.CodeEditor;Component/CodeEditor/Images/arrow_right.png"); }
            set { }
        }

        public int LineNumber { get; set; }

        public int ZOrder { get; set; }

        #endregion

        public CurrentLineBookmark()
        {
            // ZOrder 1 sorts this arrow after breakpoints, whose ZOrder defaults to 0, so it is
            // painted on top of them on a shared line.
            ZOrder = 1;
        }
    }

    /// <summary>
    /// 断点
    /// </summary>
    public class BreakpointBookmark : IBookmark
    {
        #region IBookmark Members

        public ImageSource Image
        {
            get { return ResourceManager.GetImage("pack://application:,,,/QUABERIX.Tool.CodeEditor;Component/CodeEditor/Images/breakpoint.png"); }
            set { }
        }

        public int LineNumber { get; set; }

        public int ZOrder { get; set; }

        #endregion
    }


    /// <summary>
    /// 最左侧显示的图标
    /// </summary>
    public class IconBarMargin : AbstractMargin, IDisposable
    {
        private readonly IconBarManager _manager;
        private readonly CodeEditor _textEditor;
        private Brush _background;

        public IconBarMargin(IconBarManager manager, CodeEditor textEditor)
        {
            if (manager is null)
            {
                throw new ArgumentNullException("manager");
            }
            _manager = manager;
            _textEditor = textEditor;
        }

        /// <summary>
        /// Handlers are removed from the old view before the base call and attached to the new one
        /// after it, so a margin moved between views never redraws for both.
        /// </summary>
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            if (oldTextView != null)
            {
                oldTextView.VisualLinesChanged -= RedrawOnVisualLinesChanged;
                _manager.RedrawRequested -= RedrawOnVisualLinesChanged;
            }

            base.OnTextViewChanged(oldTextView, newTextView);

            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += RedrawOnVisualLinesChanged;
                _manager.RedrawRequested += RedrawOnVisualLinesChanged;
            }
            InvalidateVisual();
        }

        void RedrawOnVisualLinesChanged(object sender, EventArgs e)
        {
            // Skipped while visual lines are invalid, because OnRender would then draw nothing.
            if (TextView != null && TextView.VisualLinesValid)
                InvalidateVisual();
        }

        /// <summary>
        /// Releases resources
        /// </summary>
        public virtual void Dispose()
        {
            // Clearing TextView runs OnTextViewChanged with a null new view, which removes both
            // redraw handlers.
            this.TextView = null;
        }

        /// <inheritdoc/>
        protected override System.Windows.Media.HitTestResult HitTestCore(System.Windows.Media.PointHitTestParameters hitTestParameters)
        {
            // Every point counts as a hit, so clicks on transparent parts of the strip still reach
            // the mouse handlers.
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }

        /// <inheritdoc/>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            // A fixed width of 18 holds the 16-pixel icons with 2 pixels to spare; the height is
            // left to the layout.
            var requestedSize = new System.Windows.Size(18, 0);
            return requestedSize;
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext drawingContext)
        {
            Size renderSize = this.RenderSize;
            TextView textView = this.TextView;
            if (textView != null && textView.VisualLinesValid)
            {
                // Bookmarks are grouped by line first, so each visible line needs one lookup
                // instead of a scan of all bookmarks.
                Dictionary<int, List<IBookmark>> marker = new Dictionary<int, List<IBookmark>>();
                foreach (var marksEntry in _manager.Bookmarks)
                {
                    var line = marksEntry.LineNumber;
                    if (!marker.ContainsKey(line))
                    {
                        marker.Add(line, new List<IBookmark>() { marksEntry });
                    }
                    else
                    {
                        marker[line].Add(marksEntry);
                    }
                }

                Size pixelSize = PixelSnapHelpers.GetPixelSize(this);
                foreach (VisualLine visualLine in textView.VisualLines)
                {
                    int lineNumber = visualLine.FirstDocumentLine.LineNumber;
                    if (marker.ContainsKey(lineNumber))
                    {
                        // Ascending ZOrder means higher values are drawn last and end up on top.
                        foreach (var bookmark in marker[lineNumber].OrderBy(s => s.ZOrder).ToList())
                        {
                            // Subtracting the vertical offset turns document coordinates into
                            // margin coordinates; with a line middle at 100 and an offset of 40,
                            // top is 60 and the icon starts at 52, since minus 8 centres the
                            // 16-pixel icon, then rounded to device pixels.
                            double top = visualLine.GetTextLineVisualYPosition(visualLine.TextLines[0], VisualYPosition.TextMiddle) - textView.VerticalOffset;

                            Rect destinationRect = new Rect(
                                 0,
                                 PixelSnapHelpers.Round((top - 8), pixelSize.Height),
                                 16, 16);
                            drawingContext.DrawImage(bookmark.Image, destinationRect);
                        }
                    }
                }
            }
        }

        private Brush Background
        {
            get { return _background; }
            set { _background = value; }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            var number = GetLineNumberAtMousePos(e);

            if (!e.Handled && number > 0 && GetTopBookmarkByLineNumber(number) != null &&
                !e.Handled && e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
            }
            // Every left-button press is marked handled, whether or not the line has a bookmark,
            // so it does not travel on to other handlers.
            if (e.ChangedButton == MouseButton.Left)
            {
                e.Handled = true;
            }
        }


        private BreakpointBookmark GetBreakpointByLineNumber(int lineNumber)
        {
            foreach (var bookmark in _manager.Bookmarks)
            {
                if (bookmark.LineNumber == lineNumber && bookmark is BreakpointBookmark)
                {
                    // When a line holds several breakpoints, only the first in collection order is
                    // returned.
                    return bookmark as BreakpointBookmark;
                }
            }
            return null;
        }


        private IBookmark GetTopBookmarkByLineNumber(int lineNumber)
        {
            IBookmark res = null;
            foreach (var bookmark in this._manager.Bookmarks)
            {
                if (bookmark.LineNumber == lineNumber)
                {
                    // Strict greater-than keeps the earliest bookmark when ZOrders tie; null comes
                    // back when the line has none.
                    if (res == null || bookmark.ZOrder > res.ZOrder)
                    {
                        res = bookmark;
                    }
                }
            }
            return res;
        }

        private void BreakPointMenu_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
            }
        }

        private int GetLineNumberAtMousePos(MouseEventArgs e)
        {
            if (TextView is null)
            {
                return 0;
            }
            // The mouse Y is relative to the visible area, so the scroll offset is added to get
            // the visual top that GetVisualLineFromVisualTop expects.
            var visual = TextView.GetVisualLineFromVisualTop((e.GetPosition(TextView)).Y + TextView.ScrollOffset.Y);
            if (visual is null)
            {
                // 0 stands for no line, since document line numbers start at 1.
                return 0;
            }
            return visual.FirstDocumentLine.LineNumber;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            var number = GetLineNumberAtMousePos(e);

            // A release on a spot that maps to no line is ignored.
            if (!e.Handled && number != 0)
            {
                _textEditor.ToggleBreak(number);
            }
        }

        public void ToggleBreakpoint(int line)
        {
            if (line != 0)
            {
                var bookmark = GetBreakpointByLineNumber(line);
                if (bookmark != null)
                {
                    // An existing breakpoint is removed, which makes this call a toggle.
                    _manager.Bookmarks.Remove(bookmark);
                }
                else
                {
                    // A new breakpoint is only added while the margin is attached to a text view.
                    if (this.TextView != null)
                    {
                        _manager.Bookmarks.Add(new BreakpointBookmark()
                        {
                            LineNumber = line
                        });
                    }
                }
            }
        }
    }
}
