/*
 * Implements one button of a chart-type selector group, bound through its DataContext to a
 * StockChartType. Clicking it pushes that type to the enclosing QuaberixQuoteChartTypeSelector,
 * found by walking up the visual tree. A menu bound to MultiDay opens a popup list instead, and
 * the item picked there becomes the caption and the selector's type. SetSelected keeps exactly
 * this menu checked among its siblings, like a radio group.
 */
using HSUCF.WPF.Controls;
using QUABERIX.Common.Controls;
using QUABERIX.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QUABERIX.Component.Quote
{
    public partial class QuaberixQuoteChartTypeSelectorMenu : UserControl
    {
        /// <summary>
        /// Set only after a load with a non-null DataContext, so repeated Loaded events don't
        /// re-check the button; the null path leaves it false and repeats its styling on each load.
        /// </summary>
        private bool loaded;

        public QuaberixQuoteChartTypeSelectorMenu()
        {
            InitializeComponent();
            Loaded += Loaded_QuaberixQuoteChartTypeSelectorMenu;
        }

        private void Loaded_QuaberixQuoteChartTypeSelectorMenu(object a, RoutedEventArgs b)
        {
            if (this.loaded) { return; }
            if (this.DataContext == null)
            {
                this.hsButton.Margin = new Thickness(10, 0, 10, 0);
                var s = TreeHelper.FindChild<System.Windows.Controls.Border>(this.hsButton, "Border");
                if (s != null) { s.CornerRadius = new CornerRadius(4); }
                return;
            }
            // The combined test holds only for SingleDay, so a SingleDay menu starts checked and
            // every other type starts unchecked.
            if ((StockChartType)this.DataContext != StockChartType.MultiDay && (StockChartType)this.DataContext == StockChartType.SingleDay)
            {
                hsButton_Checked();
            }
            this.loaded = true;
        }

        private void hsButton_Click(object a, RoutedEventArgs b)
        {
            // The MultiDay button selects nothing itself: it is unchecked again and the popup
            // opens, and checking waits for a pick in PopupWindow_SelectionChanged.
            if ((StockChartType)this.hsButton.DataContext == StockChartType.MultiDay)
            {
                this.hsButton.IsChecked = false;
                this.PopUp.IsOpen = true;
            }
            else
            {
                // Throws if this menu is not inside a QuaberixQuoteChartTypeSelector, because the
                // lookup result is used without a null check.
                VisualTreeOper.FindVisualParent<QuaberixQuoteChartTypeSelector>(this, null).ChartType = (StockChartType)this.hsButton.DataContext;
            }
        }

        private void hsButton_MouseDown(object a, RoutedEventArgs b)
        {
            this.PopUp.IsOpen = true;
        }

        /// <summary>
        /// Acts only for the MultiDay menu and ignores changes that add no item. SetSelected runs
        /// last, so this menu ends up the checked one.
        /// </summary>
        private void PopupWindow_SelectionChanged(object a, SelectionChangedEventArgs b)
        {
            if ((StockChartType)this.hsButton.DataContext == StockChartType.MultiDay)
            {
                if (b.AddedItems.Count > 0)
                {
                    this.hsButton.Content = StockChartTypeModel.GetHeaderText((StockChartType)b.AddedItems[0]);
                    this.PopUp.IsOpen = false;
                    VisualTreeOper.FindVisualParent<QuaberixQuoteChartTypeSelector>(this, null).ChartType = (StockChartType)b.AddedItems[0];
                    SetSelected();
                }
            }
        }

        void hsButton_Checked()
        {
            this.hsButton.IsChecked = true;
        }

        /// <summary>
        /// Restores the generic MultiDay caption so a sibling's selection clears the sub-type name
        /// shown after a popup pick.
        /// </summary>
        void hsButton_Unchecked()
        {
            this.hsButton.IsChecked = false;
            if ((StockChartType)this.hsButton.DataContext == StockChartType.MultiDay)
            {
                this.hsButton.Content = StockChartTypeModel.GetHeaderText(StockChartType.MultiDay);
            }
        }

        /// <summary>
        /// Unchecks every other menu under the same selector, then checks this one; if the child
        /// lookup returns null, only this menu is checked.
        /// </summary>
        public void SetSelected()
        {
            var parent = VisualTreeOper.FindVisualParent<QuaberixQuoteChartTypeSelector>(this, null);
            var list = VisualTreeOper.GetChildObjects<QuaberixQuoteChartTypeSelectorMenu>(parent, "");
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (item != this)
                    {
                        item.hsButton_Unchecked();
                    }
                }
            }
            hsButton_Checked();
        }
    }
}
