/*
 * Shows a list of popup entries and reports the one the user picks. The caller supplies the list
 * and width, and a selection closes the popup before the selection delegate fires.
 */
using QUABERIX.Engine.QFormula;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixPopup.xaml 的交互逻辑
    /// </summary>
    public partial class QuaberixPopup : Popup
    {
        public QuaberixPopupSelectEventHandler QuaberixPopupSelectEvent;

        public QuaberixPopup()
        {
            InitializeComponent();
        }

        public void SetDataList(List<QuaberixPopupVM> data)
        {
            // Replaces the bound source. A List does not signal changes, so later edits to it only
            // show after this method is called again.
            this.listBox.ItemsSource = data;
        }

        public void SetItemWidth(double width)
        {
            this.listBox.Width = width;
        }
        
        private void listBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listBox = sender as HSUCF.WPF.Controls.HsListBox;
            var item = listBox.SelectedItem as QuaberixPopupVM;
           
            // Closes before notifying. The item is null when the selection is cleared, and the
            // list box, not the popup, is passed as the sender.
            this.IsOpen = false;
            if (QuaberixPopupSelectEvent != null)
            {
                QuaberixPopupSelectEvent(listBox, new QuaberixPopupSelectArgs(item));
            }
        }
    }
}
