/*
 * Extends the WPF GridSplitter with a command that collapses the track on one side of the splitter
 * and later restores it, alongside normal dragging. The static constructor registers the
 * dependency properties and class handlers that cancel a drag when CanResize is false and reset
 * DockType to None after any drag that moved. Every alignment or ResizeDirection change recomputes
 * EffectiveResizeDirection. InitializeState uses it, together with the resize behavior, to find
 * the splitter's own track index and the two neighbouring tracks it works on. OnDock is reached
 * through DockCommand with a direction string and captures those tracks into a SplitterState only
 * while DockType is None, so a restore writes back the sizes recorded before the collapse.
 * DockType records which side is collapsed and decides whether a call collapses, restores or does
 * nothing.
 */
namespace QUABERIX.Common.Controls
{
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    using HSUCF.WPF.Core;

    using JetBrains.Annotations;

    /// <summary>
    /// 定义可变化的标签，可停靠拆分条.
    /// </summary>
    public class QuaberixGridSplitter : GridSplitter
    {
        /// <summary>
        /// <see cref="ICommand"/> 依赖属性 <see cref="DockCommand"/>.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty DockCommandProperty;

        /// <summary>
        /// 当前控件前的是否可折叠 <see cref="TogglePrev"/>.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty TogglePrevProperty;

        /// <summary>
        /// 后面是否可折叠 <see cref="ToggleNext"/>.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty ToggleNextProperty;

        /// <summary>
        /// 布局类型 <see cref="DockType"/>.
        /// </summary>
        [NotNull]
        public static DependencyProperty DockTypeProperty;

        /// <summary>
        /// <see cref="bool"/> 依赖属性. <see cref="CanResize"/>.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty CanResizeProperty = DependencyProperty.Register(
            "CanResize", 
            typeof(bool), 
            typeof(QuaberixGridSplitter), 
            new PropertyMetadata(true));

        /// <summary>
        /// <see cref="GridResizeDirection"/> 依赖属性 <see cref="EffectiveResizeDirection"/>.
        /// </summary>
        [NotNull]
        public static readonly DependencyProperty EffectiveResizeDirectionProperty = DependencyProperty.Register(
            "EffectiveResizeDirection", 
            typeof(GridResizeDirection), 
            typeof(QuaberixGridSplitter), 
            new PropertyMetadata(GridResizeDirection.Columns));

        /// <summary>
        /// 缓存，当前所依赖的 Grid.
        /// </summary>
        [CanBeNull]
        private Grid _grid;

        /// <summary>
        /// 临时缓存。相关属性.
        /// </summary>
        [CanBeNull]
        private SplitterState _state;

        /// <summary>
        /// 静态构造函数.
        /// </summary>
        static QuaberixGridSplitter()
        {
            // Points the default style key at this type, so a theme style keyed to
            // QuaberixGridSplitter is looked up instead of the GridSplitter one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixGridSplitter), new FrameworkPropertyMetadata(typeof(QuaberixGridSplitter)));
            // No change callback is needed; the instance constructor gives each splitter its own
            // command.
            DockCommandProperty = DependencyProperty.Register(nameof(DockCommand), typeof(ICommand), typeof(QuaberixGridSplitter), new PropertyMetadata((PropertyChangedCallback)null));
            // Defaults to None, the state in which OnDock re-reads the grid through
            // InitializeState before acting.
            DockTypeProperty = DependencyProperty.Register(
                nameof(DockType),
                typeof(DockType),
                typeof(QuaberixGridSplitter),
                new PropertyMetadata(QUABERIX.Common.Controls.DockType.None));
            // Defaults to true; OnDock itself reads neither TogglePrev nor ToggleNext.
            TogglePrevProperty = DependencyProperty.Register(nameof(TogglePrev), typeof(bool), typeof(QuaberixGridSplitter), new PropertyMetadata(true));
            ToggleNextProperty = DependencyProperty.Register(nameof(ToggleNext), typeof(bool), typeof(QuaberixGridSplitter), new PropertyMetadata(true));
            // Class handlers are invoked for every instance before instance handlers; GridSplitter
            // is a Thumb, so its own drag events reach OnDragStarted and OnDragCompleted.
            EventManager.RegisterClassHandler(typeof(QuaberixGridSplitter), Thumb.DragStartedEvent, new DragStartedEventHandler(OnDragStarted));
            EventManager.RegisterClassHandler(typeof(QuaberixGridSplitter), Thumb.DragCompletedEvent, new DragCompletedEventHandler(OnDragCompleted));
        }
        
        /// <summary>
        /// 拖动结束.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnDragCompleted([CanBeNull] object sender, [NotNull] DragCompletedEventArgs e)
        {
            var splitter = sender as QuaberixGridSplitter;
            if (splitter == null)
            {
                return;
            }

            // A click without movement reports zero change and keeps the dock state. Any real drag
            // resizes the tracks by hand, so the recorded collapse no longer matches the layout
            // and is dropped. With DockType back at None, the next OnDock call captures fresh
            // sizes.
            if (e.HorizontalChange != 0d || e.VerticalChange != 0d)
            {       
                splitter.DockType = DockType.None;
            }
        }

        /// <summary>
        /// 拖动开始.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnDragStarted([CanBeNull] object sender, [NotNull] DragStartedEventArgs e)
        {
            var splitter = sender as QuaberixGridSplitter;
            if (splitter == null)
            {
                return;
            }

            // CancelDrag ends the drag as soon as it starts, so with CanResize false the splitter
            // cannot be dragged. DockCommand still works, because OnDock does not check CanResize.
            if (!splitter.CanResize)
            {
                splitter.CancelDrag();
            }
        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        public QuaberixGridSplitter()
        {
            // Drag movement snaps to steps of 5 device-independent units.
            DragIncrement = 5d;
            // With a preview, the tracks are resized only when the drag ends; until then a preview
            // marks the position.
            ShowsPreview = true;
            // The command parameter is the direction string that OnDock branches on: Left or Top
            // for one side, anything else for the other.
            DockCommand = new RelayCommand<string>(this.OnDock);
        }

        /// <summary>
        /// 命令.
        /// </summary>
        [NotNull]
        public ICommand DockCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (ICommand)GetValue(DockCommandProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(DockCommandProperty, value);
        }

        /// <summary>
        /// 当前控件前的是否可折叠.
        /// </summary>
        public bool TogglePrev
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (bool)GetValue(TogglePrevProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(TogglePrevProperty, value);
        }

        /// <summary>
        /// 后面是否可折叠.
        /// </summary>
        public bool ToggleNext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (bool)GetValue(ToggleNextProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(ToggleNextProperty, value);
        }

        /// <summary>
        /// 折叠类型.
        /// </summary>
        public DockType DockType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (DockType)GetValue(DockTypeProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(DockTypeProperty, value);
        }

        /// <summary>
        /// 是否可以拖动
        /// </summary>
        public bool CanResize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (bool)GetValue(CanResizeProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(CanResizeProperty, value);
        }

        /// <summary>
        /// 最佳方向.
        /// </summary>
        public GridResizeDirection EffectiveResizeDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (GridResizeDirection)GetValue(EffectiveResizeDirectionProperty);

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(EffectiveResizeDirectionProperty, value);
        }

        /// <summary>
        /// 属性值更改时调用基类中的相应扩展.
        /// </summary>
        /// <param name="e">属性发生更改的两个值，即旧值和新值.</param>
        protected override void OnPropertyChanged([NotNull] DependencyPropertyChangedEventArgs e)
        {
            // Base handling runs for every property; only the three inputs of
            // GetEffectiveResizeDirection trigger a recomputation.
            base.OnPropertyChanged(e);
            if (e.Property == HorizontalAlignmentProperty || e.Property == VerticalAlignmentProperty
                || e.Property == ResizeDirectionProperty)
            {
                // The value is stored, not computed on demand, so InitializeState and OnDock read
                // one settled value; it is refreshed only when one of these three properties
                // changes or it is set directly.
                this.EffectiveResizeDirection = this.GetEffectiveResizeDirection();
            }
        }

        /// <summary>
        /// 获取调整尺寸的方向.
        /// </summary>
        /// <returns>尺寸调整方向.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GridResizeDirection GetEffectiveResizeDirection()
        {
            // An explicit Columns or Rows is returned unchanged; only Auto is resolved from
            // alignment and size.
            var resizeDirection = this.ResizeDirection;
            if (resizeDirection == GridResizeDirection.Auto)
            {
                if (this.HorizontalAlignment != HorizontalAlignment.Stretch)
                {
                    // A splitter not stretched horizontally is treated as a bar between columns,
                    // even if it is also not stretched vertically.
                    resizeDirection = GridResizeDirection.Columns;
                }
                else if (this.VerticalAlignment != VerticalAlignment.Stretch)
                {
                    resizeDirection = GridResizeDirection.Rows;
                }
                else if (this.ActualWidth <= this.ActualHeight)
                {
                    // When stretched both ways, the shape decides. Example: 5 wide and 300 high
                    // gives Columns, and 300 wide and 5 high gives Rows. Equal sides also give
                    // Columns.
                    resizeDirection = GridResizeDirection.Columns;
                }
                else
                {
                    resizeDirection = GridResizeDirection.Rows;
                }
            }

            return resizeDirection;
        }

        /// <summary>
        /// 获取调整尺寸的行为.
        /// </summary>
        /// <param name="direction">排列方向.</param>
        /// <returns>调整尺寸的行为.</returns>
        private GridResizeBehavior GetEffectiveResizeBehavior(GridResizeDirection direction)
        {
            // An explicit behavior is returned unchanged; BasedOnAlignment is resolved along the
            // given direction.
            var behavior = this.ResizeBehavior;
            if (behavior == GridResizeBehavior.BasedOnAlignment)
            {
                if (direction == GridResizeDirection.Columns)
                {
                    switch (this.HorizontalAlignment)
                    {
                        // Aligned to the right edge of its column, the splitter works on its own
                        // column and the next one. Left alignment uses the previous column and its
                        // own. Centre or stretch leaves its own track alone and uses both
                        // neighbours.
                        case HorizontalAlignment.Right:
                            behavior = GridResizeBehavior.CurrentAndNext;
                            break;
                        case HorizontalAlignment.Left:
                            behavior = GridResizeBehavior.PreviousAndCurrent;
                            break;
                        default:
                            behavior = GridResizeBehavior.PreviousAndNext;
                            break;
                    }
                }
                else
                {
                    switch (this.VerticalAlignment)
                    {
                        // Rows follow the same rule, with Bottom and Top in place of Right and
                        // Left.
                        case VerticalAlignment.Bottom:
                            behavior = GridResizeBehavior.CurrentAndNext;
                            break;
                        case VerticalAlignment.Top:
                            behavior = GridResizeBehavior.PreviousAndCurrent;
                            break;
                        default:
                            behavior = GridResizeBehavior.PreviousAndNext;
                            break;
                    }
                }
            }

            return behavior;
        }

        /// <summary>
        /// 设置相关调整尺寸.
        /// </summary>
        /// <returns>设置是否成功.</returns>
        private bool InitializeState()
        {
            // Parent is the logical parent; if it is not a Grid, this returns false and OnDock
            // leaves the layout unchanged.
            this._grid = this.Parent as Grid;
            if (this._grid == null)
            {
                return false;
            }

            // A splitter spanning several tracks in the resize direction has no single own index,
            // so it is rejected.
            if ((int)this.GetValue(
                (this.EffectiveResizeDirection == GridResizeDirection.Columns)
                    ? Grid.ColumnSpanProperty
                    : Grid.RowSpanProperty) != 1)
            {
                return false;
            }

            // This is the splitter's attached Grid.Column or Grid.Row, kept as the origin index
            // that OnDock later compares with the prev and next indexes.
            var index = (int)this.GetValue((this.EffectiveResizeDirection == GridResizeDirection.Columns) ? Grid.ColumnProperty : Grid.RowProperty);
            var behavior = this.GetEffectiveResizeBehavior(this.EffectiveResizeDirection);
            int prevIndex, nextIndex;
            // Example: a splitter in column 2 works on columns 1 and 3 with PreviousAndNext, on 2
            // and 3 with CurrentAndNext, and on 1 and 2 with PreviousAndCurrent.
            switch (behavior)
            {
                case GridResizeBehavior.CurrentAndNext:
                    prevIndex = index;
                    nextIndex = index + 1;
                    break;
                case GridResizeBehavior.PreviousAndCurrent:
                    prevIndex = index - 1;
                    nextIndex = index;
                    break;
                default:
                    prevIndex = index - 1;
                    nextIndex = index + 1;
                    break;
            }

            var num = this.EffectiveResizeDirection == GridResizeDirection.Columns
                    ? this._grid.ColumnDefinitions.Count
                    : this._grid.RowDefinitions.Count;
            // Both tracks must exist. Example: a splitter in column 0 with PreviousAndNext gets
            // prevIndex -1 and fails; one in the last column with CurrentAndNext fails the upper
            // bound.
            if (prevIndex < 0 || nextIndex >= num)
            {
                return false;
            }

            // A new state is built on each successful call, replacing whatever an earlier collapse
            // recorded.
            var state = new SplitterState();
            state.SetOriginIndex(index);
            state.SetPrevIndex(prevIndex);
            state.SetPrevDefinition(GetDefinition(this._grid, prevIndex, this.EffectiveResizeDirection));
            this._state = state;
            // PrevSize and PrevUnit are what a restore writes back, so they reflect the layout at
            // the first dock call made from the None state.
            this._state.PrevLength = GetLength(this._state.GetPrevDefinition());
            this._state.PrevSize = this.GetActualSize(this._state.GetPrevDefinition());
            this._state.PrevUnit = this.GetUnitType(this._state.GetPrevDefinition());
            this._state.SetNextIndex(nextIndex);
            this._state.SetNextDefinition(GetDefinition(this._grid, nextIndex, this.EffectiveResizeDirection));
            this._state.NextLength = GetLength(this._state.GetNextDefinition());
            this._state.NextSize = this.GetActualSize(this._state.GetNextDefinition());
            this._state.NextUnit = this.GetUnitType(this._state.GetNextDefinition());
            return true;
        }

        /// <summary>
        /// 根据值是否为 * 判断.
        /// </summary>
        /// <param name="definition">要测试的定义.</param>
        /// <returns>是否为 *.</returns>
        private static bool IsStar(DefinitionBase definition)
        {
            // OnDock uses this to pick out star tracks outside the pair, which it rewrites with
            // pixel-sized weights.
            return GetLength(definition).IsStar;
        }

        /// <summary>
        /// 获取尺寸.
        /// </summary>
        /// <param name="definition">所需类型.</param>
        /// <returns>尺寸.</returns>
        private static GridLength GetLength(DefinitionBase definition)
        {
            // Anything that is not a ColumnDefinition is read as a row height; ColumnDefinition
            // and RowDefinition are the two DefinitionBase types in WPF.
            if (definition is ColumnDefinition)
            {
                return (GridLength)definition.GetValue(ColumnDefinition.WidthProperty);
            }

            return (GridLength)definition.GetValue(RowDefinition.HeightProperty);
        }

        /// <summary>
        /// 根据行列方向，取针对行或列.
        /// </summary>
        /// <param name="grid">要取的Grid.</param>
        /// <param name="index">索引.</param>
        /// <param name="direction">ResizeDirection.</param>
        /// <returns>取得的<see cref="DefinitionBase"/>.</returns>
        private static DefinitionBase GetDefinition(Grid grid, int index, GridResizeDirection direction)
        {
            if (direction == GridResizeDirection.Columns)
            {
                // There is no bounds check here; InitializeState has already checked both indexes
                // against the collection count.
                return grid.ColumnDefinitions[index];
            }

            return grid.RowDefinitions[index];
        }

        /// <summary>
        /// 获取实际尺寸.
        /// </summary>
        /// <param name="definition">要分析的对象.</param>
        /// <returns>获取到的实际大小.</returns>
        private double GetActualSize(DefinitionBase definition)
        {
            var column = definition as ColumnDefinition;
            if (column != null)
            {
                // ActualWidth is the laid-out size, which for star or Auto tracks differs from the
                // declared Width.
                return column.ActualWidth;
            }

            var row = (RowDefinition)definition;
            return row.ActualHeight;
        }

        /// <summary>
        /// 获取尺寸单位类型.
        /// </summary>
        /// <param name="definition">要获取尺寸单位类型的对象.</param>
        /// <returns>尺寸单位类型.</returns>
        private GridUnitType GetUnitType(DefinitionBase definition)
        {
            var column = definition as ColumnDefinition;
            if (column != null)
            {
                // Only the unit is kept. Paired with the actual size, a restore turns a 2* column
                // that measured 200 into 200*, which keeps its share because the other star tracks
                // are also moved to pixel-scale weights.
                return column.Width.GridUnitType;
            }

            var row = (RowDefinition)definition;
            return row.Height.GridUnitType;
        }

        /// <summary>
        /// 设置尺寸.
        /// </summary>
        /// <param name="definition">目标对象.</param>
        /// <param name="length">要设置的值.</param>
        private static void SetLength(DefinitionBase definition, GridLength length)
        {
            // This writes a local value, which takes precedence over a value set by a style.
            definition.SetValue(
                (definition is ColumnDefinition) ? ColumnDefinition.WidthProperty : RowDefinition.HeightProperty, 
                length);
        }

        /// <summary>
        /// 折叠当前.
        /// </summary>
        /// <param name="direction">折叠类型.</param>
        private void OnDock([CanBeNull] string direction)
        {
            // Only the None state reads the grid afresh. In the Prev or Next state, the state
            // cached at collapse is reused so the restore brings back the earlier sizes. If no
            // valid pair of tracks exists, nothing happens.
            if (this.DockType == DockType.None && !InitializeState())
            {
                return;
            }

            // Strings other than Left, Right, Top and Bottom, including null, leave the thickness
            // at 0 and are handled by the second branch below.
            double splitterSize = 0;

            if (direction == "Left" || direction == "Right")
            {
                // This is the splitter's thickness across the tracks: its width for a column
                // splitter, its height for a row splitter.
                splitterSize = this.ActualWidth;
            }
            else if (direction == "Top" || direction == "Bottom")
            {
                splitterSize = this.ActualHeight;
            }

            double prevSize, nextSize;
            GridUnitType prevUnit, nextUnit;
            // On the "Left"/"Top" path nothing changes when the previous track is already
            // collapsed.
            if (direction == "Left" || direction == "Top")
            {
                // The previous track is already collapsed, so there is nothing to do.
                if (this.DockType == DockType.Prev)
                {
                    return;
                }

                // Star units are the default and are used for a collapse; only a restore replaces
                // them with the captured units.
                prevSize = 0;
                nextSize = 0;
                prevUnit = GridUnitType.Star;
                nextUnit = GridUnitType.Star;
                // With the next track collapsed, Left or Top undoes that collapse and returns to
                // None instead of collapsing the other side.
                if (this.DockType == DockType.Next)
                {
                    prevSize = this._state.PrevSize;
                    nextSize = this._state.NextSize;

                    prevUnit = this._state.PrevUnit;
                    nextUnit = this._state.NextUnit;
                    this.DockType = DockType.None;
                }
                else
                {
                    // This collapses the previous track by moving its actual size to the next one.
                    // Example: prev 120 and next 380 become prev 0* and next 500*, so the pair
                    // keeps the same share of the star space.
                    prevSize = this.GetActualSize(this._state.GetPrevDefinition());
                    nextSize = this.GetActualSize(this._state.GetNextDefinition());
                    nextSize = prevSize + nextSize;
                    prevSize = 0;
                    this.DockType = DockType.Prev;
                }

                // The splitter's thickness stays in the previous track only when the splitter
                // itself lives there (CurrentAndNext); otherwise it has its own track and needs no
                // room. Example: thickness 5, prev 120, next 380 with the splitter in prev gives
                // prev 5* and next 495*.
                if (this._state.GetOriginIndex() != this._state.GetPrevIndex())
                {
                    splitterSize = 0;
                }

                // ReSharper disable once PossibleNullReferenceException
                var definitions = (this.EffectiveResizeDirection != GridResizeDirection.Columns)
                              ? this._grid.RowDefinitions
                              : (IEnumerable)this._grid.ColumnDefinitions;
                // nn counts positions in the collection, matching the indexes stored in _state.
                var nn = 0;
                foreach (DefinitionBase definitionBase in definitions)
                {
                    if (nn == this._state.GetPrevIndex())
                    {
                        SetLength(definitionBase, new GridLength(prevSize + splitterSize, prevUnit));
                    }
                    else if (nn == this._state.GetNextIndex())
                    {
                        SetLength(definitionBase, new GridLength(nextSize - splitterSize, nextUnit));
                    }
                    else
                    {
                        // Other star tracks get their laid-out size as their weight, putting every
                        // star track on the same pixel scale as the new pair so none of them
                        // changes size. Example: a 1* column that measured 100 becomes 100*.
                        // Non-star tracks keep their values.
                        if (IsStar(definitionBase))
                        {
                            SetLength(definitionBase, new GridLength(this.GetActualSize(definitionBase), GridUnitType.Star));
                        }
                    }

                    nn++;
                }

                // Left and Top end here; the code below serves Right, Bottom and any other
                // parameter.
                return;
            }

            // The next track is already collapsed, so there is nothing to do.
            if (this.DockType == DockType.Next)
            {
                return;
            }

            prevSize = 0;
            nextSize = 0;
            prevUnit = GridUnitType.Star;
            nextUnit = GridUnitType.Star;
            // When the previous track was collapsed, this writes back the sizes and units captured
            // before the collapse and returns to the normal state.
            if (this.DockType == DockType.Prev)
            {
                prevSize = this._state.PrevSize;
                nextSize = this._state.NextSize;

                prevUnit = this._state.PrevUnit;
                nextUnit = this._state.NextUnit;
                // Returning to None makes the next call read the grid afresh through
                // InitializeState.
                this.DockType = DockType.None;
            }
            else
            {
                // Otherwise the next track is folded into the previous one. Example: prev 200 px
                // and next 300 px become prev 500* and next 0*.
                prevSize = this.GetActualSize(this._state.GetPrevDefinition());
                nextSize = this.GetActualSize(this._state.GetNextDefinition());
                prevSize += nextSize;
                nextSize = 0;
                // Next makes a later Left or Top call restore this collapse instead of collapsing
                // the previous track.
                this.DockType = DockType.Next;
            }

            // Here the thickness stays only when the splitter sits in the next track
            // (PreviousAndCurrent); the next track keeps the splitter's room and the previous one
            // gives it up. Example: thickness 5, prev 200, next 300 gives prev 495* and next 5*.
            if (this._state.GetOriginIndex() != this._state.GetNextIndex())
            {
                splitterSize = 0;
            }

            // ReSharper disable once PossibleNullReferenceException
            var definitions1 = (this.EffectiveResizeDirection != GridResizeDirection.Columns)
                ? this._grid.RowDefinitions
                : (IEnumerable)this._grid.ColumnDefinitions;
            var num = 0;
            // This is the same pass as in the Left/Top branch, but the thickness is taken from the
            // previous track instead of added to it.
            foreach (DefinitionBase definitionBase in definitions1)
            {
                if (num == this._state.GetPrevIndex())
                {
                    SetLength(definitionBase, new GridLength(prevSize - splitterSize, prevUnit));
                }
                else if (num == this._state.GetNextIndex())
                {
                    SetLength(definitionBase, new GridLength(nextSize + splitterSize, nextUnit));
                }
                else
                {
                    if (IsStar(definitionBase))
                    {
                        SetLength(definitionBase, new GridLength(this.GetActualSize(definitionBase), GridUnitType.Star));
                    }
                }

                num++;
            }
        }

        /// <summary>
        /// 缓存最后几次的操作相关。
        /// </summary>
        private class SplitterState
        {
            /// <summary>
            /// 临时值. 
            /// </summary>
            private int originIndex;

            /// <summary>
            /// 临时值. 
            /// </summary>
            private int prevIndex;

            /// <summary>
            /// 临时值. 
            /// </summary>
            private int nextIndex;

            /// <summary>
            /// 临时值. 
            /// </summary>
            private DefinitionBase prevDefinition;

            /// <summary>
            /// 临时值. 
            /// </summary>
            private DefinitionBase nextDefinition;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public GridLength PrevLength;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public GridLength NextLength;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public double PrevSize;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public GridUnitType PrevUnit;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public double NextSize;

            /// <summary>
            /// 临时值. 
            /// </summary>
            public GridUnitType NextUnit;

            /// <summary>
            /// originIndex的getter方法。
            /// </summary>
            /// <returns>originIndex的getter方法的返回值。</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int GetOriginIndex()
            {
                return this.originIndex;
            }

            /// <summary>
            /// originIndex的setter方法。
            /// </summary>
            /// <param name="value">注入的参数。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetOriginIndex(int value)
            {
                // The origin index is the splitter's own track; OnDock compares it with the prev
                // and next indexes to decide which track holds the splitter's thickness.
                this.originIndex = value;
            }

            /// <summary>
            /// prevIndex的getter方法。
            /// </summary>
            /// <returns>prevIndex的getter方法的返回值。</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int GetPrevIndex()
            {
                return this.prevIndex;
            }

            /// <summary>
            /// prevIndex的setter方法。
            /// </summary>
            /// <param name="value">注入的参数。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetPrevIndex(int value)
            {
                // prevIndex and nextIndex are positions in the Grid's column or row collection,
                // checked against its count in InitializeState before they are set.
                this.prevIndex = value;
            }

            /// <summary>
            /// nextIndex的getter方法。
            /// </summary>
            /// <returns>nextIndex的getter方法的返回值。</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public int GetNextIndex()
            {
                return this.nextIndex;
            }

            /// <summary>
            /// nextIndex的setter方法。
            /// </summary>
            /// <param name="value">注入的参数。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetNextIndex(int value)
            {
                this.nextIndex = value;
            }

            /// <summary>
            /// prevDefinition的getter方法。
            /// </summary>
            /// <returns>prevDefinition的getter方法的返回值。</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public DefinitionBase GetPrevDefinition()
            {
                return this.prevDefinition;
            }

            /// <summary>
            /// prevDefinition的setter方法。
            /// </summary>
            /// <param name="value">注入的参数。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetPrevDefinition(DefinitionBase value)
            {
                // The definitions are kept so OnDock can read their current actual size when it
                // collapses a track.
                this.prevDefinition = value;
            }

            /// <summary>
            /// nextDefinition的getter方法。
            /// </summary>
            /// <returns>nextDefinition的getter方法的返回值。</returns>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public DefinitionBase GetNextDefinition()
            {
                return this.nextDefinition;
            }

            /// <summary>
            /// nextDefinition的setter方法。
            /// </summary>
            /// <param name="value">注入的参数。</param>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetNextDefinition(DefinitionBase value)
            {
                this.nextDefinition = value;
            }
        }
    }
}
