/*
 * Holds one entry in a quote-exchange selection list: the exchange code, its display name, a sort
 * position, a command to run and a checked flag. Only IsChecked raises PropertyChanged, so a bound
 * view refreshes when the selection changes. Changes to the other properties after binding are not
 * announced.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 行情交易所 更改类
    /// </summary>
    public class HqExchangeOpr : INotifyPropertyChanged
    {
        private bool _isCHECKED;
        private string _exchange;
        private string _exchangeName;
        private ICommand _hqExchangeCmd;
        private int _sortIndex;

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsChecked
        {
            get { return _isCHECKED; }
            set
            {
                _isCHECKED = value;
                // The event fires on every set, even when the value is unchanged. The literal name
                // must match the property exactly, or bindings will not refresh.
                this.NotifyPropertyChange("IsChecked");
            }
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }
        /// <summary>
        /// 交易所名称
        /// </summary>
        public string ExchangeName
        {
            get { return _exchangeName; }
            set { _exchangeName = value; }
        }
        /// <summary>
        /// 选择交易所
        /// </summary>
        public ICommand ExchangeCmd
        {
            get { return _hqExchangeCmd; }
            set { _hqExchangeCmd = value; }
        }
        /// <summary>
        /// 序号
        /// </summary>
        public int SortIndex
        {
            get { return _sortIndex; }
            set { _sortIndex = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChange(string propertyName)
        {
            // With no subscribers the event is null, so nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
