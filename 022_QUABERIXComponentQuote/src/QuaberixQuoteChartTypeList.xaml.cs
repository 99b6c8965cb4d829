/*
 * Keeps a public SelectItem in step with an inner Selector and folds several chart types behind
 * one MultiItem entry. A type found in ItemsSource is selected directly. Any other type is stored
 * in MultiSelectItem, and the Selector shows MultiItem instead. When the user picks in the
 * Selector, a plain entry becomes SelectItem, while picking MultiItem sets SelectItem to the
 * remembered MultiSelectItem.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteChartTypeList.xaml 
    /// </summary>
    public partial class QuaberixQuoteChartTypeList : UserControl
    {
        public static readonly DependencyProperty ItemsSourceProptery = DependencyProperty.Register( "ItemsSource", typeof( ObservableCollection<StockChartType> ), typeof( QuaberixQuoteChartTypeList ), new PropertyMetadata( null ) );
        public static readonly DependencyProperty MultiItemsSourceProptery = DependencyProperty.Register( "MultiItemsSource", typeof( ObservableCollection<StockChartType> ), typeof( QuaberixQuoteChartTypeList ), new PropertyMetadata( null ) );
        public static readonly DependencyProperty MultiSelectItemProptery = DependencyProperty.Register( "MultiSelectItem", typeof( StockChartType ), typeof( QuaberixQuoteChartTypeList ), new PropertyMetadata( default( StockChartType ) ) );
        /// <summary>
        /// This change callback runs only when the value changes, not for the MultiDay default.
        /// Contains needs ItemsSource to be non-null. For example, if ItemsSource holds a day type
        /// and MultiItem, a new value that is absent from it goes to MultiSelectItem and the
        /// Selector shows MultiItem.
        /// </summary>
        public static readonly DependencyProperty SelectItemProptery = DependencyProperty.Register( "SelectItem", typeof( StockChartType ), typeof( QuaberixQuoteChartTypeList ), new PropertyMetadata( StockChartType.MultiDay, ( a, b ) =>
                {
                    QuaberixQuoteChartTypeList c = a as QuaberixQuoteChartTypeList;
                    if( c == null ) return;

                    StockChartType item = (StockChartType)b.NewValue;
                    if( c.ItemsSource.Contains( item ) )
                    {
                        // This can raise SelectionChanged, whose handler writes the same value
                        // back to SelectItem. WPF treats that as no change, so the callback does
                        // not loop.
                        c.Selector.SelectedItem = item;
                    }
                    else
                    {
                        c.MultiSelectItem = item;
                        // If this triggers SelectionChanged, the handler sets SelectItem to
                        // MultiSelectItem, which equals the current value, so no further callback
                        // follows.
                        c.Selector.SelectedItem = c.MultiItem;
                    }
                } ) );
        public static readonly DependencyProperty ItemWidthProptery = DependencyProperty.Register( "ItemWidth", typeof( double ), typeof( QuaberixQuoteChartTypeList ), new PropertyMetadata( 52.0 ) );

        public ObservableCollection<StockChartType> ItemsSource
        {
            get { return (ObservableCollection<StockChartType>)GetValue( ItemsSourceProptery ); }
            set { SetValue( ItemsSourceProptery, value ); }
        }

        public ObservableCollection<StockChartType> MultiItemsSource
        {
            get { return (ObservableCollection<StockChartType>)GetValue( MultiItemsSourceProptery ); }
            set { SetValue( MultiItemsSourceProptery, value ); }
        }

        public StockChartType MultiSelectItem
        {
            get { return (StockChartType)GetValue( MultiSelectItemProptery ); }
            set { SetValue( MultiSelectItemProptery, value ); }
        }

        public StockChartType SelectItem
        {
            get { return (StockChartType)GetValue( SelectItemProptery ); }
            set { SetValue( SelectItemProptery, value ); }
        }

        public double ItemWidth
        {
            get { return (double)GetValue( ItemWidthProptery ); }
            set { SetValue( ItemWidthProptery, value ); }
        }

        /// <summary>
        /// This is a plain field rather than a dependency property, so it cannot be bound and
        /// changing it does not update the Selector.
        /// </summary>
        private StockChartType multiItem;

        /// <summary>
        /// 多日線使用的
        /// </summary>
        public StockChartType MultiItem
        {
            get { return multiItem; }
            set { multiItem = value; }
        }

        public QuaberixQuoteChartTypeList()
        {
            InitializeComponent();

            // Empty per-instance collections keep the SelectItem callback's Contains call from
            // meeting null before a caller supplies items.
            ItemsSource = new ObservableCollection<StockChartType>();
            MultiItemsSource = new ObservableCollection<StockChartType>();
            Selector.SelectionChanged += Selector_SelectionChanged;
        }

        void Selector_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            // Events that only remove a selection carry no added item and are ignored, so clearing
            // the Selector leaves SelectItem unchanged.
            if( e.AddedItems.Count == 0 ) return;
            StockChartType item = (StockChartType)e.AddedItems[0];
            // For example, picking a day type sets SelectItem to it, while picking MultiItem
            // restores the multi type last stored in MultiSelectItem.
            if( item != MultiItem )
            {
                SelectItem = item;
                return;
            }
            SelectItem = MultiSelectItem;
        }
    }
}
