/*
 * Carries the monitoring state of one arbitrage combination for display: identifiers, buy and sell
 * codes, latest prices, summed prices, earnings, trigger counts and an enable flag. Basis,
 * BuyLastPrice, SaleLastPrice, the four open and close price properties and IsEnable raise
 * PropertyChanged on every set, after the new value is stored. All other properties are plain
 * auto-properties, so a bound view shows their changes only when it reads them again. The class
 * does no computing of its own; whoever updates it must set each value, including sums and
 * earnings.
 */
using System;
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 合约信息
    /// </summary>
    public class MonitorInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties; assigning them directly skips the event.
        /// </summary>
        private double _basis;
        private double _buyLastPrice;
        private double _saleLastPrice;
        /// <summary>
        /// These four back OpenByLastPrice, OpenByRivalPrice, CloseByLastPrice and
        /// CloseByRivalPrice in that order, so the field names leave out the By.
        /// </summary>
        private double _openLastPrice;
        private double _openRivalPrice;
        private double _closeLastPrice;
        private double _closeRivalPrice;
        private bool _isEnable;
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProductAccount { get; set; }
        /// <summary>
        /// 套利合约Id
        /// </summary>
        public string CombId { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 套利合约名称
        /// </summary>
        public string CombName { get; set; }
        /// <summary>
        /// 基差
        /// </summary>
        public double Basis
        {
            get { return _basis; }
            set
            {
                // Stored before notifying so handlers read the new basis; an equal value still
                // raises the event.
                _basis = value;
                NotifyPropertyChanged("Basis");
            }
        }
        /// <summary>
        /// 手数
        /// </summary>
        public int Mul { get; set; }
        /// <summary>
        /// 买合约代码
        /// </summary>
        public string BuyCode { get; set; }
        /// <summary>
        /// 卖合约代码
        /// </summary>
        public string SaleCode { get; set; }
        /// <summary>
        /// 买价最新涨跌价
        /// </summary>
        public double BuyLastPrice
        {
            get { return _buyLastPrice; }
            set
            {
                _buyLastPrice = value;
                NotifyPropertyChanged("BuyLastPrice");
            }
        }
        /// <summary>
        /// 卖价最新涨跌价
        /// </summary>
        public double SaleLastPrice
        {
            get { return _saleLastPrice; }
            set
            {
                _saleLastPrice = value;
                NotifyPropertyChanged("SaleLastPrice");
            }
        }
        /// <summary>
        /// 买价最新价之和
        /// </summary>
        public double BuySumLastPrice { get; set; }
        /// <summary>
        /// 卖价最新价之和
        /// </summary>
        public double SaleSumLastPrice { get; set; }
        /// <summary>
        /// 买价对手价之和
        /// </summary>
        public double BuySumRivalPrice { get; set; }
        /// <summary>
        /// 卖价对手价之和
        /// </summary>
        public double SaleSumRivalPrice { get; set; }
        /// <summary>
        /// 总收益
        /// </summary>
        public double TotalMoney { get; set; }
        /// <summary>
        /// 买方收益
        /// </summary>
        public double BuyMoney { get; set; }
        /// <summary>
        /// 卖方收益
        /// </summary>
        public double SaleMoney { get; set; }
        /// <summary>
        /// 价格类型
        /// </summary>
        public PriceType PxType { get; set; }
        /// <summary>
        /// 当最新价之和满足开仓条件时
        /// </summary>
        public double OpenByLastPrice
        {
            get { return _openLastPrice; }
            set
            {
                // Any double is accepted as given; no range or NaN check is made before the event
                // fires.
                _openLastPrice = value;
                NotifyPropertyChanged("OpenByLastPrice");
            }
        }
        /// <summary>
        /// 当对手价满足开仓条件时
        /// </summary>
        public double OpenByRivalPrice
        {
            get { return _openRivalPrice; }
            set
            {
                _openRivalPrice = value;
                NotifyPropertyChanged("OpenByRivalPrice");
            }
        }
        /// <summary>
        /// 当最新价满足平仓条件时
        /// </summary>
        public double CloseByLastPrice
        {
            get { return _closeLastPrice; }
            set
            {
                _closeLastPrice = value;
                NotifyPropertyChanged("CloseByLastPrice");
            }
        }
        /// <summary>
        /// 当对手价满足平仓条件时
        /// </summary>
        public double CloseByRivalPrice
        {
            get { return _closeRivalPrice; }
            set
            {
                _closeRivalPrice = value;
                NotifyPropertyChanged("CloseByRivalPrice");
            }
        }
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set
            {
                _isEnable = value;
                NotifyPropertyChanged("IsEnable");
            }
        }
        /// <summary>
        /// 开仓触发次数
        /// </summary>
        public double OpenTrigger { get; set; }
        /// <summary>
        /// 平仓触发次数
        /// </summary>
        public double CloseTrigger { get; set; }
        /// <summary>
        /// 构造函数
        /// </summary>
        public MonitorInfo()
        {
            // False is already the bool default; the set goes through the property, but no handler
            // can be attached during construction, so no event is seen.
            IsEnable = false;
        }
        /// <summary>
        /// Raised with the property name as a plain string, so renaming a notifying property also
        /// needs the string in its setter changed, or bound views stop refreshing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String info)
        {
            // The check makes a set without subscribers do nothing instead of throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
