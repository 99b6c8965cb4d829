/*
 * Once loaded, this chart-type item shows either its text part or its combo-box part, chosen by
 * its data context. A context equal to MultiItem shows the combo box and collapses the text. Any
 * other context shows the text, and a null context collapses both. The dependency properties hold
 * the combo source, the type that triggers the combo, and a selected type, and both types default
 * to MultiDay.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteChartTypeItem.xaml 
    /// </summary>
    public partial class QuaberixQuoteChartTypeItem : UserControl
    {
        /// <summary>
        /// Makes the handler decide only once, because WPF can raise Loaded again when the control
        /// is re-attached to the visual tree.
        /// </summary>
        private bool _IsLoaded = false;

        public static readonly DependencyProperty MultiItemsSourceProptery = DependencyProperty.Register( "MultiItemsSource", typeof( ObservableCollection<StockChartType> ), typeof( QuaberixQuoteChartTypeItem ), new PropertyMetadata( null ) );
        public static readonly DependencyProperty MultiItemProptery = DependencyProperty.Register( "MultiItem", typeof( StockChartType ), typeof( QuaberixQuoteChartTypeItem ), new PropertyMetadata( StockChartType.MultiDay ) );
        public static readonly DependencyProperty MultiSelectItemProptery = DependencyProperty.Register( "MultiSelectItem", typeof( StockChartType ), typeof( QuaberixQuoteChartTypeItem ), new PropertyMetadata( StockChartType.MultiDay ) );
        public ObservableCollection<StockChartType> MultiItemsSource
        {
            get { return (ObservableCollection<StockChartType>)GetValue( MultiItemsSourceProptery ); }
            set { SetValue( MultiItemsSourceProptery, value ); }
        }

        public StockChartType MultiItem
        {
            get { return (StockChartType)GetValue( MultiItemProptery ); }
            set { SetValue( MultiItemProptery, value ); }
        }

        public StockChartType MultiSelectItem
        {
            get { return (StockChartType)GetValue( MultiSelectItemProptery ); }
            set { SetValue( MultiSelectItemProptery, value ); }
        }

        public QuaberixQuoteChartTypeItem()
        {
            InitializeComponent();

            Loaded += QuaberixQuoteChartTypeItem_Loaded;
        }

        private bool _IsSelectMulti = false;
        private void QuaberixQuoteChartTypeItem_Loaded( object sender, RoutedEventArgs e )
        {
            if( _IsLoaded ) return;
            _IsLoaded = true;
            // With no context there is nothing to display, so both parts stay collapsed.
            if( this.DataContext == null )
            {
                PART_ComboBox.Visibility = System.Windows.Visibility.Collapsed;
                PART_Txt.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            // The cast assumes a non-null context is a StockChartType and throws
            // InvalidCastException otherwise. MultiItem is read only at load time, so it must be
            // set before the control loads. Later changes do not swap the parts. With the default,
            // an item whose context is MultiDay gets the combo box.
            if( (StockChartType)this.DataContext == MultiItem )
            {
                _IsSelectMulti = true;
                PART_Txt.Visibility = System.Windows.Visibility.Collapsed;
                PART_ComboBox.Visibility = System.Windows.Visibility.Visible;

            }
            else
            {
                PART_Txt.Visibility = System.Windows.Visibility.Visible;
                PART_ComboBox.Visibility = System.Windows.Visibility.Collapsed;
            }

        }
    }
}
