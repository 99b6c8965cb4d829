/*
 * Routed event arguments carrying one string, exposed as Name but stored in a field named for a
 * stock code.
 */
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteIndividualEventArgs : RoutedEventArgs
    {
        private string quaberixStockCode;
        /// <summary>
        /// 所选股票代码  添加 删除完成后  list显示最后一个代码
        /// </summary>
        public string Name
        {
            get { return quaberixStockCode; }
            set { quaberixStockCode = value; }
        }
    }
}
