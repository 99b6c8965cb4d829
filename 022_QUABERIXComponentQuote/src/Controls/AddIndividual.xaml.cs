/*
 * Dialog that lets the user pick one custom stock menu on the left, see on the right the stocks
 * already filed under it, and hand the chosen menu ID back through the Commit callback. The
 * constructor stores the existing stock list and the menus, then selects the first menu, and that
 * selection change fills the right grid. CopyToInvidualStock swaps in a new stock list and refills
 * the right grid for the current menu. Dialog colours and button style are looked up from
 * resources once, during construction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Resources;
using HSUCF.WPF.Controls;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// AddIndividual.xaml 的交互逻辑
    /// </summary>
    internal partial class AddIndividual : HsWindow
    {
        /// <summary>
        /// Existing stocks, each tagged with the ID of the menu it belongs to. It stays null when
        /// either constructor argument is null.
        /// </summary>
        List<QuoteCode> _invidualStocks = null;

        /// <summary>
        /// A new collection is built on every reload rather than cleared, and is assigned as the
        /// right grid's ItemsSource.
        /// </summary>
        public ObservableCollection<QuoteSnapshot> InvidualStockItems { get; set; }

        /// <summary>
        /// AddIndividual Constructor
        /// </summary>
        /// <param name="individualMenuItems"></param>
        /// <param name="invidualStocks"> 原有的个股列表</param>
        public AddIndividual(List<InvidualMenu> individualMenuItems, List<QuoteCode> invidualStocks)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            if (individualMenuItems != null && invidualStocks != null)
            {
                _invidualStocks = invidualStocks;
                this.leftDataGrid.ItemsSource = individualMenuItems;
                // The handler is attached before SelectedIndex is set, so selecting index 0 below
                // fires it and fills the right grid for the first menu when the dialog opens.
                this.leftDataGrid.SelectionChanged += LeftDataGrid_SelectionChanged;
                if (individualMenuItems != null && individualMenuItems.Count() > 0)
                    this.leftDataGrid.SelectedIndex = 0;
                
            }

            SetSkinColor();
        }

        /// <summary>
        /// 读取当前皮肤的颜色（每次加载时重新获取一次，因为可能发生皮肤修改，判空）
        /// </summary>
        private void SetSkinColor()
        {
            //对话框标题背景色
            SolidColorBrush titleBrush = Application.Current.TryFindResource("DialogTitleBackground") as SolidColorBrush;
            if (titleBrush != null)
            {
                // The dialog-title resource wins. The generic title brush is used only when the
                // first lookup yields no SolidColorBrush.
                this.DialogTitleBrush = titleBrush;
            }
            else
            {
                this.DialogTitleBrush = Application.Current.TryFindResource("TitleBrush") as SolidColorBrush;
            }
            //设置Dialog内容部分的背景和边线边色(和标题背景色一致)
            SolidColorBrush backgroundBrush = Application.Current.TryFindResource("DialogWindowBackground") as SolidColorBrush;
            if (backgroundBrush != null)
            {
                this.DialogBackground = backgroundBrush;
            }
            else
            {
                // The content background falls back to the dialog title brush, so body and title
                // share one colour when no dedicated background resource exists.
                this.DialogBackground = Application.Current.TryFindResource("DialogTitleBackground") as SolidColorBrush;
            }
            //按钮样式
            System.Windows.Style style = this.TryFindResource("CancelButtonStyle") as System.Windows.Style;
            // TryFindResource gives null on a missing key, so the fallback is reached then or when
            // the resource found is not a Style.
            if (style != null)
            {
                this.ButtonStyle = style;
            }
            else
            {
                this.ButtonStyle = this.FindResource("NormalHsButtonStyle") as System.Windows.Style;
            }
        }

        private void LeftDataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        { 
            // Selection events that add nothing, such as a cleared selection, are ignored, so the
            // right grid keeps its last contents.
            if(e.AddedItems == null || e.AddedItems.Count == 0)
                return;

            LoadRightDataGrid();
        }

        private void LoadRightDataGrid()
        {
            InvidualMenu invidualMenu = this.leftDataGrid.SelectedItem as InvidualMenu;
            if (invidualMenu == null)
                return;

            string menuId = "-1";
            if (invidualMenu != null)
                menuId = invidualMenu.ID;

            InvidualStockItems = new ObservableCollection<QuoteSnapshot>();
            // Keeps only stocks whose menu ID equals the selected menu's. For example, with stock
            // X in menu 1 and stock Y in menu 2, selecting menu 2 lists only Y. ToList takes a
            // copy of the matches before the loop runs.
            foreach (QuoteCode stock in _invidualStocks.Where(m => m.IndividualMenuId == menuId).ToList())
            {
                QuoteSnapshot snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(stock.ProdCode, stock.MarketCode);
                // Each row is a fresh snapshot carrying only code, market and name. The name comes
                // from the adapter's cache and falls back to the product code when the cache has
                // no entry.
                InvidualStockItems.Add(new QuoteSnapshot() { ProdCode = stock.ProdCode, Name = snapshot != null ? snapshot.Name : stock.ProdCode, MarketCode = stock.MarketCode });
            }
            this.rightDataGrid.ItemsSource = InvidualStockItems;
        }

        /// <summary>
        /// Replaces the stock list and redraws the right grid for whichever menu is currently
        /// selected. If no menu is selected, only the swap happens.
        /// </summary>
        public void CopyToInvidualStock(List<QuoteCode> invidualStocks)
        {
            _invidualStocks = invidualStocks;
            LoadRightDataGrid();
        }

        /// <summary>
        /// Receives the selected menu ID when OK is pressed. If it is left null, OK does nothing
        /// and the dialog stays open.
        /// </summary>
        public Action<string> Commit;

        /// <summary>
        /// btnOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            InvidualMenu invidualMenu = this.leftDataGrid.SelectedItem as InvidualMenu;
            if (invidualMenu == null)
                return;

            if (Commit != null)
            { 
                // Any exception from Commit keeps the dialog open and shows a retry message, so
                // the user can try again with the same selection.
                try
                {
                    Commit(invidualMenu.ID);
                    this.Close();
                }
                catch { MessageBox.Show("保存出错，请重试。"); }
            }
        }

        /// <summary>
        /// btnCancle_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// DialogTitleBrush
        /// </summary>
        public static readonly DependencyProperty DialogTitleBrushProperty = DependencyProperty.Register("DialogTitleBrush", typeof(SolidColorBrush), typeof(AddIndividual), new PropertyMetadata(null));
        /// <summary>
        /// DialogTitleBrush
        /// </summary>
        public SolidColorBrush DialogTitleBrush
        {
            get { return (SolidColorBrush)GetValue(DialogTitleBrushProperty); }
            set { SetValue(DialogTitleBrushProperty, value); }
        }


        /// <summary>
        /// DialogBackground
        /// </summary>
        public static readonly DependencyProperty DialogBackgroundProperty = DependencyProperty.Register("DialogBackground", typeof(SolidColorBrush), typeof(AddIndividual), new PropertyMetadata(null));
        /// <summary>
        /// DialogBackground
        /// </summary>
        public SolidColorBrush DialogBackground
        {
            get { return (SolidColorBrush)GetValue(DialogBackgroundProperty); }
            set { SetValue(DialogBackgroundProperty, value); }
        }

        /// <summary>
        /// ButtonStyle
        /// </summary>
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(Style), typeof(AddIndividual), new PropertyMetadata(null));
        /// <summary>
        /// ButtonStyle
        /// </summary>
        public Style ButtonStyle
        {
            get { return (Style)GetValue(ButtonStyleProperty); }
            set { SetValue(ButtonStyleProperty, value); }
        }
    }
}
