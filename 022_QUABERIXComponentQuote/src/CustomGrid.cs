/*
 * Panel that lays children out in equal cells, except that a child whose data is marked as
 * stretched gets a full-width row of its own. MeasureOverride first calls FillMissing to resolve
 * the effective column and row counts, deriving any that are 0 from the children. It then sizes
 * every cell to the largest child's desired size. ArrangeOverride walks the children in order,
 * placing ordinary ones left to right and wrapping when a row fills. A stretched child starts at
 * the left edge below the current row. Collapsed children are still arranged but do not advance
 * the position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QUABERIX.Component.Quote
{
    public class CustomGrid : Panel
    {
        #region Dependency Properties

        /// <summary>
        /// FirstColumn, Columns and Rows all reject negative values and trigger a new measure pass
        /// when they change. A value of 0 for Columns or Rows means it is derived from the
        /// children.
        /// </summary>
        public static readonly DependencyProperty FirstColumnProperty = DependencyProperty.Register(
        "FirstColumn",
        typeof(int),
        typeof(CustomGrid),
        new FrameworkPropertyMetadata(0,
            FrameworkPropertyMetadataOptions.AffectsMeasure),
        new ValidateValueCallback((a) => { return ((int)a >= 0); }));

        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
        "Columns",
        typeof(int),
        typeof(CustomGrid),
        new FrameworkPropertyMetadata(0,
           FrameworkPropertyMetadataOptions.AffectsMeasure),
       new ValidateValueCallback((a) => { return ((int)a >= 0); }));

        public static readonly DependencyProperty RowsProperty = DependencyProperty.Register(
        "Rows",
        typeof(int),
        typeof(CustomGrid),
        new FrameworkPropertyMetadata(0,
            FrameworkPropertyMetadataOptions.AffectsMeasure),
        new ValidateValueCallback((a) => { return ((int)a >= 0); }));

        /// <summary>
        /// Registered under the name SetHasColumnStretch and binds two-way by default. Its change
        /// callback does nothing.
        /// </summary>
        public static readonly DependencyProperty HasColumnStretchProperty =
            DependencyProperty.RegisterAttached("SetHasColumnStretch", typeof(bool), typeof(CustomGrid),
                new FrameworkPropertyMetadata(false,
                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                              (s, e) =>
                                              {

                                              },
                                              null,
                                              isAnimationProhibited: false,
                                              defaultUpdateSourceTrigger: UpdateSourceTrigger.PropertyChanged));
        #endregion

        #region Constructor

        public CustomGrid()
        {

        }
        #endregion

        #region Public Properties

        public int FirstColumn
        {
            get { return (int)GetValue(FirstColumnProperty); }
            set { SetValue(FirstColumnProperty, value); }
        }

        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// Effective counts resolved by FillMissing during each measure pass and then reused by
        /// ArrangeOverride, so arranging depends on a measure having run first.
        /// </summary>
        private int columns;

        private int rows;

        #endregion

        #region Override Methods

        protected override Size MeasureOverride(Size constraint)
        {
            // Must run first so the columns and rows fields hold current values before the
            // constraint is divided into cells.
            FillMissing();

            // Each ordinary cell gets an equal share of the constraint; for example, 300 by 200
            // with 3 columns and 4 rows gives cells of 100 by 50.
            Size availableSize = new Size(constraint.Width / columns, constraint.Height / rows);
            double width = 0;
            double height = 0;

            for (int i = 0, count = InternalChildren.Count; i < count; i++)
            {
                ContentPresenter element = InternalChildren[i] as ContentPresenter;

                if (element != null)
                {
                    // Stretched children keep the cell height but are measured against the
                    // constraint width multiplied by the column count, so one cell's width does
                    // not limit them.
                    if (element != null && HasStretchedColumn(element))
                    {
                        Size size = new Size()
                        {
                            Height = availableSize.Height,

                            Width = constraint.Width*columns,
                        };
                        element.Measure(size);
                    }
                    else
                    {
                        element.Measure(availableSize);
                    }
                }
                else
                {
                    element.Measure(availableSize);
                }
                // Stretched children also count toward these maximums, because every child's
                // desired size feeds the single cell size.
                Size content_size = element.DesiredSize;
                if (width < content_size.Width)
                {
                    width = content_size.Width;
                }

                if (height < content_size.Height)
                {
                    height = content_size.Height;
                }
            }
            // The largest child size multiplied out over the grid; for example, a widest child of
            // 80 and a tallest of 20 in 3 columns by 4 rows asks for 240 by 80.
            return new Size(width * columns, height * rows);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // position is one ordinary cell, and position1 is a full-width row of the same height
            // that is used for stretched children.
            Rect position = new Rect(0, 0, arrangeSize.Width / columns, arrangeSize.Height / rows);
            Rect position1 = new Rect(0, 0, arrangeSize.Width, arrangeSize.Height / rows);
            double itemCell_Width = position.Width;
            // Wrapping tests against the width minus one. For example, with width 300 and 3
            // columns, X goes 0, 100, 200, and then 300 is at least 299, so the next child starts
            // a new row.
            double arrangeColumn = arrangeSize.Width - 1;
            // FirstColumn offsets only the first row; every later row starts at X 0.
            position.X += position.Width * FirstColumn;

            // 铺设宽度为整个窗口宽度
            foreach (ContentPresenter presenter in InternalChildren)
            {
                if (HasStretchedColumn(presenter))
                {
                    // position1.Y is kept on a free row by the other branch, so a stretched child
                    // lands below any unfinished row of cells.
                    presenter.Arrange(position1);
                    // 隐藏的，上下间隔也不需要排开。
                    if (presenter.Visibility != Visibility.Collapsed)
                    {
                        // After a visible stretched row, both rectangles move one row down so the
                        // next child starts at the left edge below it.
                        position1.X = 0;
                        position1.Y += position.Height;
                        position.X = 0;
                        position.Y = position1.Y;
                    }
                }
                else
                {
                    presenter.Arrange(position);
                    // 隐藏的，上下间隔也不需要排开。
                    if (presenter.Visibility != Visibility.Collapsed)
                    {
                        position.X += itemCell_Width;
                        if (position.X >= arrangeColumn)
                        {
                            position.Y += position.Height;
                            position.X = 0;
                            // After a wrap, the new row is empty, so a following stretched child
                            // can take it directly.
                            position1.Y = position.Y;
                        }
                        else
                        {
                            // While the current row is unfinished, position1 points one row lower
                            // so that a following stretched child does not overlap it.
                            position1.Y = position.Y + position.Height;
                        }
                        position1.X = 0;
                    }
                }
            }

            return arrangeSize;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copies Columns and Rows into the effective fields. Only a count that is 0 is recomputed
        /// from the children; a count that is set is used as given.
        /// </summary>
        private void FillMissing()
        {
            // get the "live" values
            columns = Columns;
            rows = Rows;

            // With Columns at 0, this always resets FirstColumn to 0, and the reset is written
            // back to the dependency property.
            if (FirstColumn >= columns)
                FirstColumn = 0;

            if (rows == 0 || columns == 0)
            {
                // Counts visible children and simulates filling rows. A stretched child takes its
                // own row and forces the next ordinary child onto a new one. An ordinary child
                // opens a row whenever the current row is full. Collapsed children still take part
                // in the row count.
                int visibleChildren = 0;
                int nonStretchedRowCount = 0;
                int maxColumnCount = columns;
                int tempColumnCount = maxColumnCount;
                for (int i = 0, count = InternalChildren.Count; i < count; i++)
                {
                    UIElement item = InternalChildren[i];
                    if (item.Visibility != Visibility.Collapsed)
                    {
                        visibleChildren++;
                    }
                    if (HasStretchedColumn(item as ContentPresenter))
                    {
                        nonStretchedRowCount++;
                        tempColumnCount = maxColumnCount;
                        continue;
                    }

                    // Trace with 2 columns and children A, B, C, S (stretched), D: A opens row 1,
                    // B fills it, C opens row 2, S takes row 3, and D opens row 4.
                    if (tempColumnCount >= maxColumnCount)
                    {
                        tempColumnCount = 0;
                        nonStretchedRowCount++;
                    }

                    tempColumnCount++;
                }

                // Keeps the square and column formulas below from working with zero children.
                if (visibleChildren == 0)
                {
                    visibleChildren = 1;
                }

                if (rows == 0)
                {

                    if (columns > 0)
                    {
                        // columns sets, rows is undefined
                        rows = nonStretchedRowCount;
                        return;
                    }
                    else
                    {
                        // last resort, if both rows and columns are set to 0
                        // make a square grid, that best accomodates children
                        // not quite optimal rectangle sometimes
                        // i.e. 26 children is more optimal at 6x5 (as opposed to 5x6)
                        rows = (int)System.Math.Sqrt(visibleChildren);
                        // Rounds the square root up; for example, 10 visible children gives 3, and
                        // since 9 is less than 10 the grid becomes 4 by 4.
                        if (rows * rows < visibleChildren) ++rows;
                        columns = rows;
                        return;
                    }
                }
                if (columns == 0)
                {
                    // Ceiling division; for example, 7 visible children over 3 rows gives (7 + 2)
                    // / 3 = 3 columns. Stretched children get no special treatment here.
                    columns = (visibleChildren + (rows - 1)) / rows;
                }
            }
        }

        /// <summary>
        /// A child is treated as stretched only when its DataContext is a
        /// QuaberixQuoteSnapshotDataVM with IsStretch set. The attached property below is not
        /// consulted here.
        /// </summary>
        private bool HasStretchedColumn(ContentPresenter element)
        {
            bool isStrech = false;
            // Any other DataContext type, or no DataContext at all, counts as not stretched.
            var data = element.DataContext as QuaberixQuoteSnapshotDataVM;
            if (data != null)
            {
                if (data.IsStretch)
                    isStrech = true;
            }
            return isStrech;
        }
        #endregion
        #region Attached

        /// <summary>
        /// Setter for the attached value; a null element throws ArgumentNullException.
        /// </summary>
        public static void SetHasColumnStretch(UIElement element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            element.SetValue(HasColumnStretchProperty, value);

        }

        /// <summary>
        /// The getter name pairs Get with the registered name SetHasColumnStretch; a null element
        /// throws ArgumentNullException.
        /// </summary>
        [AttachedPropertyBrowsableForChildren]
        public static bool GetSetHasColumnStretch(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool)element.GetValue(HasColumnStretchProperty);
        }

        #endregion
    }
}
