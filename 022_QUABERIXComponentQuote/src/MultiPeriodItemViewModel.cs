/*
 * Holds one item's display state: a selected StockChartType, a QuoteCode, single-day and
 * visibility flags, and a collection of StockChartType values. Most values are stored through the
 * base class's GetValue/SetValue, while the collection uses a plain field that the constructor
 * fills with an empty list.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    public class MultiPeriodItemViewModel : ViewModelBase
    {
        #region Properties
        public bool IsSingleDay { get { return GetValue(() => IsSingleDay); } set { SetValue(() => IsSingleDay, value); } }

        public bool IsVisible { get { return GetValue(() => IsVisible); } set { SetValue(() => IsVisible, value); } }

        /// <summary>
        /// Plain backing field, so assigning a new collection bypasses the base class's SetValue.
        /// </summary>
        ObservableCollection<StockChartType> _ChartTypeCollection;
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get
            {
                return _ChartTypeCollection;
            }

            set
            {
                _ChartTypeCollection = value;
            }
        }

        public StockChartType ChartType { get { return GetValue(() => ChartType); } set { SetValue(() => ChartType, value); } }

        public QuoteCode StockCodeKey { get { return GetValue(() => StockCodeKey); } set { SetValue(() => StockCodeKey, value); } }
        #endregion

        #region Constructors
        public MultiPeriodItemViewModel()
        {
            #region 初始化属性
            // Starts empty so callers can add chart types without a null check.
            _ChartTypeCollection = new ObservableCollection<StockChartType>();
            // Items start visible; IsSingleDay keeps its default of false.
            IsVisible = true;
            #endregion
        }
        #endregion
    }
}
