/*
 * Bindable row for an order-record grid. It carries the same nine properties, with the same types
 * and the same order, as BusinessDetailEntity: a checkbox flag, stock name and code, order time,
 * direction, price and quantity, filled quantity and state. Each property delegates to the
 * ViewModelBase GetValue and SetValue helpers with a lambda that names the property, so the class
 * holds no fields of its own.
 */
using System.Linq.Expressions;
using HSUCF.WPF.Core;
using System.Runtime.CompilerServices;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// 委托记录数据实体
    /// </summary>
    public class EntrustDetailEntity : ViewModelBase
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            // The lambda must name this same property; copying a line without changing the lambda
            // would quietly share storage with another property.
            get { return GetValue<bool>(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }
        }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return GetValue<string>(() => StockName); }
            set { SetValue(() => StockName, value); }
        }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode
        {
            get { return GetValue<string>(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string EntrustTime
        {
            get { return GetValue<string>(() => EntrustTime); }
            set { SetValue(() => EntrustTime, value); }
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        public string EntrustDirection
        {
            get { return GetValue<string>(() => EntrustDirection); }
            set { SetValue(() => EntrustDirection, value); }
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        public decimal EntrustPrice
        {
            get { return GetValue<decimal>(() => EntrustPrice); }
            set { SetValue(() => EntrustPrice, value); }
        }
        /// <summary>
        /// Ordered quantity as an int, beside BusinessAmount below, so a partial fill shows up as
        /// BusinessAmount being less than EntrustAmount.
        /// </summary>
        public int EntrustAmount
        {
            get { return GetValue<int>(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount
        {
            get { return GetValue<int>(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        public string EntrustState
        {
            // Free text rather than an enum, so the grid shows whatever state string the producer
            // assigns.
            get { return GetValue<string>(() => EntrustState); }
            set { SetValue(() => EntrustState, value); }
        }
    }
}
