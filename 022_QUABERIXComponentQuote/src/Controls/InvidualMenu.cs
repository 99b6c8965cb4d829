/*
 * Holds one individual menu entry as a view model with three values: an identifier, a display name
 * and a stock count. Each property reads and writes through the base class's GetValue and
 * SetValue, keyed by a lambda that names the property.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote.Controls
{
    /// <summary>
    /// 個別メニュー
    /// </summary>
    public class InvidualMenu : ViewModelBase
    {
        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return GetValue(() => ID); }
            set { SetValue(() => ID, value); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 銘柄数
        /// </summary>
        public int StockCount
        {
            get { return GetValue(() => StockCount); }
            set { SetValue(() => StockCount, value); }
        }
    }
}
