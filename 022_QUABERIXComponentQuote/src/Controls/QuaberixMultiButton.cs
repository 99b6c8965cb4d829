/*
 * Shows a button that opens a popup grid of small boxes, where the user picks a row-by-column
 * count, previewed as a highlighted block from the top-left corner. On Loaded, the LayoutRow by
 * LayoutColumn grid of rectangles is built once, painted from the current Row and Column, and
 * SelectionChanged is raised. Opening the popup repaints from Row and Column, and hovering a box
 * previews the block that ends at that box. Pressing a box stores its one-based row and column
 * into Row and Column, raises SelectionChanged and closes the popup. The rectangles kept in
 * dragList are the shared state that SelectionAreaDraw recolours.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// 個別メニュー用ボタンコントロール。選択した状態を利用者に示すコントロール。
    /// </summary>
    public partial class QuaberixMultiButton : UserControl
    {
        /// <summary>
        /// Every brush property registers the same default colour, and each default is one brush
        /// object held in the metadata, so all instances that leave a brush unset share that
        /// object.
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundProperty = DependencyProperty.Register(nameof(ButtonBackground), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonMouseOverBackgroundProperty = DependencyProperty.Register(nameof(ButtonMouseOverBackground), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonPressedBackgroundProperty = DependencyProperty.Register(nameof(ButtonPressedBackground), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonForegroundProperty = DependencyProperty.Register(nameof(ButtonForeground), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonBorderBrushProperty = DependencyProperty.Register(nameof(ButtonBorderBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonMouseOverBorderBrushProperty = DependencyProperty.Register(nameof(ButtonMouseOverBorderBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty ButtonPressedBorderBrushProperty = DependencyProperty.Register(nameof(ButtonPressedBorderBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty DrapBackgroundProperty = DependencyProperty.Register(nameof(DrapBackground), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty DrapBorderBrushProperty = DependencyProperty.Register(nameof(DrapBorderBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty DrapFillBrushProperty = DependencyProperty.Register(nameof(DrapFillBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        public static readonly DependencyProperty DrapMouseOverFillBrushProperty = DependencyProperty.Register(nameof(DrapMouseOverFillBrush), typeof(SolidColorBrush), typeof(QuaberixMultiButton), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// LayoutColumn and LayoutRow give the grid size in boxes; with the defaults the popup grid
        /// is three columns by two rows.
        /// </summary>
        public static readonly DependencyProperty LayoutColumnProperty = DependencyProperty.Register(nameof(LayoutColumn), typeof(int), typeof(QuaberixMultiButton), new PropertyMetadata(3));
        public static readonly DependencyProperty LayoutRowProperty = DependencyProperty.Register(nameof(LayoutRow), typeof(int), typeof(QuaberixMultiButton), new PropertyMetadata(2));
        /// <summary>
        /// Column and Row are one-based counts, not zero-based indexes: the defaults 3 and 2 select
        /// the whole default three-by-two grid, and nothing here clamps them to LayoutColumn or
        /// LayoutRow.
        /// </summary>
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.Register(nameof(Column), typeof(int), typeof(QuaberixMultiButton), new PropertyMetadata(3));
        public static readonly DependencyProperty RowProperty = DependencyProperty.Register(nameof(Row), typeof(int), typeof(QuaberixMultiButton), new PropertyMetadata(2));
        /// <summary>
        /// 選択された列行値が確定した時に通知するルールイベント
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixMultiButton));

        /// <summary>
        /// 各ドラッグ矩形
        /// </summary>
        private List<Rectangle> dragList = new List<Rectangle>();
        /// <summary>
        /// ドラッグボックスの辺の長さ
        /// </summary>
        private double BoxSize = 20;
        /// <summary>
        /// ドラッグボックスの間隔
        /// </summary>
        private double BoxInterval = 1;
        /// <summary>
        /// 描画に成功したか
        /// </summary>
        private bool _isDrawCompleted = false;

        /// <summary>
        /// ボタンの背景色
        /// </summary>
        public SolidColorBrush ButtonBackground
        {
            get { return (SolidColorBrush)GetValue(ButtonBackgroundProperty); }
            set { SetValue(ButtonBackgroundProperty, value); }
        }

        /// <summary>
        /// ボタンがマウスカーソルで触れた時の背景色
        /// </summary>
        public SolidColorBrush ButtonMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ButtonMouseOverBackgroundProperty); }
            set { SetValue(ButtonMouseOverBackgroundProperty, value); }
        }
        /// <summary>
        /// ボタンが押された状態の背景色
        /// </summary>
        public SolidColorBrush ButtonPressedBackground
        {
            get { return (SolidColorBrush)GetValue(ButtonPressedBackgroundProperty); }
            set { SetValue(ButtonPressedBackgroundProperty, value); }
        }

        /// <summary>
        /// ボタンの前景色
        /// </summary>
        public SolidColorBrush ButtonForeground
        {
            get { return (SolidColorBrush)GetValue(ButtonForegroundProperty); }
            set { SetValue(ButtonForegroundProperty, value); }
        }

        /// <summary>
        /// ボタンの枠色
        /// </summary>
        public SolidColorBrush ButtonBorderBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonBorderBrushProperty); }
            set { SetValue(ButtonBorderBrushProperty, value); }
        }

        /// <summary>
        /// ボタンがマウスカーソルで触れた時の枠色
        /// </summary>
        public SolidColorBrush ButtonMouseOverBorderBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonMouseOverBorderBrushProperty); }
            set { SetValue(ButtonMouseOverBorderBrushProperty, value); }
        }
        /// <summary>
        /// ボタンが押された状態の枠色
        /// </summary>
        public SolidColorBrush ButtonPressedBorderBrush
        {
            get { return (SolidColorBrush)GetValue(ButtonPressedBorderBrushProperty); }
            set { SetValue(ButtonPressedBorderBrushProperty, value); }
        }

        /// <summary>
        /// ドラッグエリアの背景色
        /// </summary>
        public SolidColorBrush DrapBackground
        {
            get { return (SolidColorBrush)GetValue(DrapBackgroundProperty); }
            set { SetValue(DrapBackgroundProperty, value); }
        }

        /// <summary>
        /// ドラッグエリアの枠色
        /// </summary>
        public SolidColorBrush DrapBorderBrush
        {
            get { return (SolidColorBrush)GetValue(DrapBorderBrushProperty); }
            set { SetValue(DrapBorderBrushProperty, value); }
        }

        /// <summary>
        /// ドラッグボックスのデフォルトカラー
        /// </summary>
        public SolidColorBrush DrapFillBrush
        {
            get { return (SolidColorBrush)GetValue(DrapFillBrushProperty); }
            set { SetValue(DrapFillBrushProperty, value); }
        }

        /// <summary>
        /// ドラッグ中にドラッグボックスが選択状態のカラー
        /// </summary>
        public SolidColorBrush DrapMouseOverFillBrush
        {
            get { return (SolidColorBrush)GetValue(DrapMouseOverFillBrushProperty); }
            set { SetValue(DrapMouseOverFillBrushProperty, value); }
        }

        /// <summary>
        /// ドラッグエリアの列数
        /// </summary>
        public int LayoutColumn
        {
            get { return (int)GetValue(LayoutColumnProperty); }
            set { SetValue(LayoutColumnProperty, value); }
        }

        /// <summary>
        /// ドラッグエリアの行数
        /// </summary>
        public int LayoutRow
        {
            get { return (int)GetValue(LayoutRowProperty); }
            set { SetValue(LayoutRowProperty, value); }
        }

        /// <summary>
        /// 選択された列行値（列）
        /// </summary>
        public int Column
        {
            get { return (int)GetValue(ColumnProperty); }
            set { SetValue(ColumnProperty, value); }
        }

        /// <summary>
        /// 選択された列行値（行）
        /// </summary>
        public int Row
        {
            get { return (int)GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }

        /// <summary>
        /// 選択された列行値が確定した時に通知するルールイベント
        /// </summary>
        public event RoutedEventHandler SelectionChanged
        {
            // SelectionChanged uses Direct routing, so only handlers attached to this control
            // receive it; the args carry no values, so handlers read Row and Column from the
            // control.
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public QuaberixMultiButton()
        {
            InitializeComponent();
            // Popup_Opened repaints from the committed Row and Column, so a preview left by
            // hovering without clicking is discarded the next time the popup opens.
            popup.Opened += Popup_Opened;
            // Building in Loaded rather than in the constructor means values set in markup after
            // construction are already applied to the layout and brush properties.
            Loaded += QuaberixMultiButton_Loaded;
        }

        /// <summary>
        /// Popup画面を開いた時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Popup_Opened(object sender, EventArgs e)
        {
            // Until Loaded has built the grid, dragList is empty, so this call only updates the
            // text.
            SelectionAreaDraw(Row, Column);
        }

        /// <summary>
        /// ロード完了時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuaberixMultiButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-attached to the visual tree; the flag
            // stops a second build and a second SelectionChanged, so later changes to LayoutRow or
            // LayoutColumn are not shown, as those properties register no change callback.
            if (_isDrawCompleted)
            {
                return;
            }

            // When the build fails, because a layout size is zero or negative or an exception was
            // logged, the flag stays false and the next Loaded tries again.
            if (!CreateSelectArea())
            {
                return;
            }

            this.SelectionAreaDraw(Row, Column);
            // Raises SelectionChanged once with the initial Row and Column, so listeners receive
            // the starting value before any click.
            InvokeSelectionChangedEvent();
            _isDrawCompleted = true;
        }

        /// <summary>
        /// ドラッグエリアの作成
        /// </summary>
        /// <returns>ドラッグエリアの作成可否</returns>
        private bool CreateSelectArea()
        {
            bool result = false;

            try
            {
                // A zero or negative size returns false before anything is cleared, leaving any
                // earlier grid as it was.
                if (this.LayoutColumn <= 0
                    || this.LayoutRow <= 0)
                {
                    return result;
                }

                this.grd.RowDefinitions.Clear();
                this.grd.ColumnDefinitions.Clear();
                this.dragList.Clear();

                // Each cell is one box plus its margin on both sides: with BoxSize 20 and
                // BoxInterval 1 a cell is 22 units, so the default three columns give a width of
                // 66 and two rows a height of 44.
                this.grd.Width = this.LayoutColumn * (this.BoxSize + this.BoxInterval * 2);
                this.grd.Height = this.LayoutRow * (this.BoxSize + this.BoxInterval * 2);

                //行の作成
                for (int rows = 0; rows < this.LayoutRow; rows++)
                {
                    var myRowDefinition = new RowDefinition();
                    // Star rows and columns split the fixed grid size evenly, so each cell gets
                    // exactly the 22 units computed above, which the 20-unit box with its 1-unit
                    // margin fills.
                    myRowDefinition.Height = new GridLength(1, GridUnitType.Star);
                    grd.RowDefinitions.Add(myRowDefinition);
                }

                //列の作成
                for (var columns = 0; columns < this.LayoutColumn; columns++)
                {
                    var myColumnDefinition = new ColumnDefinition();
                    myColumnDefinition.Width = new GridLength(1, GridUnitType.Star);
                    grd.ColumnDefinitions.Add(myColumnDefinition);
                }

                //ドラッグ矩形の作成
                for (var row = 0; row < this.LayoutRow; row++)
                {
                    for (var column = 0; column < this.LayoutColumn; column++)
                    {
                        // Rectangles are created row by row, so dragList is in row-major order;
                        // SelectionAreaDraw reads each rectangle's position from its Grid attached
                        // properties, not from its list index.
                        var drap = this.CreateRectangle();

                        // Every box starts with the unselected brush; the first SelectionAreaDraw
                        // call after the build applies the highlight.
                        drap.Fill = this.DrapFillBrush;
                        // Snapping to device pixels and rounding layout help keep the box edges
                        // and the one-unit gaps sharp.
                        drap.SnapsToDevicePixels = true;
                        drap.UseLayoutRounding = true;

                        //最初のドラッグ矩形の位置は1行1列で決められているので
                        //マウス操作はn行n列(マウスを合わせているセルより1行下の1列右)を起点に矩形を再作成するため
                        //最初のドラッグ矩形はマウスイベントをつけない
                        if (row != 0 || column != 0)
                        {
                            // Because the top-left box has no handlers, hovering it leaves the
                            // previous highlight as it was, and a one-by-one selection cannot be
                            // picked by clicking; the smallest clickable choices are one-by-two
                            // and two-by-one.
                            drap.MouseDown += drap_MouseDown;
                            drap.MouseEnter += drap_MouseEnter;
                        }

                        // The attached Grid row and column are what both mouse handlers and
                        // SelectionAreaDraw use to turn a box back into a position.
                        Grid.SetRow(drap, row);
                        Grid.SetColumn(drap, column);

                        this.dragList.Add(drap);
                        grd.Children.Add(drap);
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                // Any exception during the build is logged and not rethrown, so the method returns
                // false and the control has no usable grid until a later Loaded succeeds.
                Common.QuoteLogger.Logger.LogException(ex, typeof(QuaberixMultiButton).FullName);
            }

            return result;
        }

        /// <summary>
        /// マウスオーバー時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void drap_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!(sender is Rectangle drap))
            {
                return;
            }

            // The zero-based indexes become one-based counts below: hovering the box at row 1,
            // column 2 previews a 2x3 block. This only repaints; Row and Column keep their
            // committed values.
            var row = Grid.GetRow(drap);
            var column = Grid.GetColumn(drap);
            //ドラッグ範囲を選択状態にセットする
            this.SelectionAreaDraw(row + 1, column + 1);
        }

        /// <summary>
        /// ドラッグ矩形の生成
        /// </summary>
        /// <returns></returns>
        private Rectangle CreateRectangle()
        {
            // The fixed 20-unit size with a 1-unit margin on all four sides leaves 2 units of
            // space between neighbouring boxes.
            return new Rectangle()
            {
                Width = this.BoxSize,
                Height = this.BoxSize,
                Margin = new Thickness(this.BoxInterval)
            };
        }

        /// <summary>
        /// 選択された列行値が確定した時点で通知イベント
        /// </summary>
        private void InvokeSelectionChangedEvent()
        {
            RoutedEventArgs arg = new RoutedEventArgs();
            arg.RoutedEvent = QuaberixMultiButton.SelectionChangedEvent;
            // RaiseEvent runs the handlers synchronously, so Row and Column already hold their new
            // values when a handler runs.
            this.RaiseEvent(arg);
        }

        /// <summary>
        /// ドラッグボックスクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void drap_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // MouseDown fires for any mouse button, so a right or middle press also commits the
            // selection.
            if (!(sender is Rectangle drap))
            {
                return;
            }

            //ドラッグ範囲の最後尾座標が確定する
            this.Row = Grid.GetRow(drap) + 1;
            // Both values are set before the event is raised; pressing the box at row 0, column 2
            // gives Row 1 and Column 3.
            this.Column = Grid.GetColumn(drap) + 1;

            this.InvokeSelectionChangedEvent();
            // Closing only hides the grid; it is repainted from Row and Column the next time it
            // opens.
            this.popup.IsOpen = false;
        }

        /// <summary>
        /// ButtonClick時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only opens the popup; painting happens in Popup_Opened.
            this.popup.IsOpen = true;
        }
        /// <summary>
        /// 選択範囲の視認性向上の対応
        /// </summary>
        internal void SelectionAreaDraw(int maxRow, int maxColumn)
        {
            // A box is highlighted when its zero-based row and column are both below the given
            // counts, so the block always grows from the top-left corner; with maxRow 2 and
            // maxColumn 3, the six boxes in rows 0–1 and columns 0–2 are highlighted and every
            // other box is reset.
            foreach (var rect in this.dragList)
            {
                var row = Grid.GetRow(rect);
                var col = Grid.GetColumn(rect);

                // Counts larger than the layout highlight every box without error, while zero or
                // negative counts highlight none.
                if (row < maxRow && col < maxColumn)
                {
                    rect.Fill = this.DrapMouseOverFillBrush;
                }
                else
                {
                    rect.Fill = this.DrapFillBrush;
                }
            }

            // The text shows the counts as rows by columns, for example "2x3", and is skipped when
            // the text block is null.
            if (this._textBlockInfo != null)
            {
                this._textBlockInfo.Text = $"{maxRow}x{maxColumn}";
            }
        }
    }
}
