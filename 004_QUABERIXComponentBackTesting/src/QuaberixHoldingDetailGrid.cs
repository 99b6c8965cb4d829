/*
 * Shows a collection of holding details in a templated DataGrid, grouped by each item's OrderCode
 * property. The grid is found in the control template when the template is applied. From then on,
 * each new HoldingDetails value is pushed into the grid's ItemsSource, and its default collection
 * view gets an OrderCode grouping if it lacks one. A collection can be set before or after the
 * template is applied, so both paths set ItemsSource and grouping. OnApplyTemplate also creates
 * the expand-all and collapse-all commands, which act only by changing IsExpanded.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using HSUCF.WPF.Core;
using QUABERIX.Core;


namespace QUABERIX.Component.BackTesting
{
    public class QuaberixHoldingDetailGrid : ComponentBase
    {
        /// <summary>
        /// Template part named dataGridOrderDetail; it is null until OnApplyTemplate runs, so code
        /// that uses it must check first.
        /// </summary>
        private DataGrid dataGridOrderDetail;

        /// <summary>
        /// Only assigning a new value runs OnOrderDetailsChanged; adding or removing items in the
        /// same collection does not call the callback.
        /// </summary>
        public static DependencyProperty HoldingDetailsProperty = DependencyProperty.Register(
          "HoldingDetails", typeof(ObservableCollection<HoldingDetailModel>), typeof(QuaberixHoldingDetailGrid), new PropertyMetadata(OnOrderDetailsChanged));

        /// <summary>
        /// Defaults to 3 when not set.
        /// </summary>
        public static readonly DependencyProperty PricePricesionProperty =
            DependencyProperty.Register("PricePricesion", typeof(int), typeof(QuaberixHoldingDetailGrid),
                new PropertyMetadata(3));

        public static readonly DependencyProperty DisplayExpandButtonProperty =
            DependencyProperty.Register("DisplayExpandButton", typeof(bool), typeof(QuaberixHoldingDetailGrid),
                new PropertyMetadata(true));
        /// <summary>
        /// No default is given, so it starts as false.
        /// </summary>
        public static DependencyProperty IsExpandedProperty = DependencyProperty.Register(
           "IsExpanded", typeof(bool), typeof(QuaberixHoldingDetailGrid));

        public static DependencyProperty ExpandAllCommandProperty = DependencyProperty.Register(
           "ExpandAllCommand", typeof(ICommand), typeof(QuaberixHoldingDetailGrid));
        public static DependencyProperty CollapseAllCommandProperty = DependencyProperty.Register(
           "CollapseAllCommand", typeof(ICommand), typeof(QuaberixHoldingDetailGrid));
        static QuaberixHoldingDetailGrid()
        {
            // The default style is looked up by this type, so the theme needs a style keyed to
            // QuaberixHoldingDetailGrid.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixHoldingDetailGrid), new FrameworkPropertyMetadata(typeof(QuaberixHoldingDetailGrid)));
        }

        public QuaberixHoldingDetailGrid()
        {
        }

        /// <summary>
        /// Before the template is applied the grid field is null and nothing happens here;
        /// OnApplyTemplate later binds whatever collection is current. When HoldingDetails is set
        /// to null, ItemsSource becomes null, the default view is null, and the method returns
        /// after clearing the grid.
        /// </summary>
        private static void OnOrderDetailsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as QuaberixHoldingDetailGrid;
            if (grid == null) return;

            if (grid.dataGridOrderDetail != null)
            {
                grid.dataGridOrderDetail.ItemsSource = grid.HoldingDetails;
                var view =
                    (CollectionView)CollectionViewSource.GetDefaultView(grid.dataGridOrderDetail.ItemsSource);
                if (view == null) return;
                var groupDescription = new PropertyGroupDescription("OrderCode");
                // The default view is shared per collection, so assigning the same collection
                // again would otherwise stack a second OrderCode grouping level.
                if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == "OrderCode"))
                    view.GroupDescriptions.Add(groupDescription);
            }
        }

        public int PricePricesion
        {
            get { return (int)GetValue(PricePricesionProperty); }
            set { SetValue(PricePricesionProperty, value); }
        }

        public ObservableCollection<HoldingDetailModel> HoldingDetails
        {
            get { return (ObservableCollection<HoldingDetailModel>)GetValue(HoldingDetailsProperty); }
            set { SetValue(HoldingDetailsProperty, value); }
        }

        public bool DisplayExpandButton
        {
            get { return (bool)GetValue(DisplayExpandButtonProperty); }
            set { SetValue(DisplayExpandButtonProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
        public ICommand ExpandAllCommand
        {
            get { return (ICommand)GetValue(ExpandAllCommandProperty); }
            set { SetValue(ExpandAllCommandProperty, value); }
        }
        public ICommand CollapseAllCommand
        {
            get { return (ICommand)GetValue(CollapseAllCommandProperty); }
            set { SetValue(CollapseAllCommandProperty, value); }
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without a DataGrid named dataGridOrderDetail makes the next line throw,
            // so any replacement template must supply one.
            dataGridOrderDetail = GetTemplateChild("dataGridOrderDetail") as DataGrid;
            if (dataGridOrderDetail == null) throw new ArgumentNullException("dataGridOrderDetail");
            dataGridOrderDetail.MouseDoubleClick += DataGridOrderDetailMouseDoubleClick;
            // Covers a collection set before the template existed, when the change callback could
            // not reach the grid.
            if (this.HoldingDetails != null)
            {
                dataGridOrderDetail.ItemsSource = HoldingDetails;
                var view = (CollectionView)CollectionViewSource.GetDefaultView(dataGridOrderDetail.ItemsSource);
                var groupDescription = new PropertyGroupDescription("OrderCode");
                if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == "OrderCode"))
                    view.GroupDescriptions.Add(groupDescription);
            }
            // Setting false first means the final assignment always changes the value and raises a
            // change notification, even when IsExpanded was already true. For example, from true
            // it goes to false and then back to true, which gives two notifications. The collapse
            // command mirrors this toward false.
            this.ExpandAllCommand = new RelayCommand(() =>
            {
                IsExpanded = false;
                IsExpanded = true;
            });
            this.CollapseAllCommand = new RelayCommand(() => 
            {
                IsExpanded = true;
                IsExpanded = false;
            });
        }

        private async void DataGridOrderDetailMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.dataGridOrderDetail.SelectedItem != null)
            {
                var row = this.dataGridOrderDetail.ItemContainerGenerator.ContainerFromItem(
                    this.dataGridOrderDetail.SelectedItem) as FrameworkElement;
                if (row != null)
                {
                    var data = this.dataGridOrderDetail.SelectedItem as HoldingDetailModel;
                }
            }
        }
    }
}
