/*
 * Holds one price level of an order book for display: contract code, level label, price, quantity,
 * decimal-place count, up and down points, and exchange. Most setters store the value and then
 * raise PropertyChanged with a property name, so a bound view can refresh that cell. Timestamp and
 * Label are plain storage and raise no notification.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 买卖价格结构。
    /// </summary>
    public class BSPrice : INotifyPropertyChanged
    {
        /// <summary>
        /// 时间戳
        /// </summary>
        private uint _timestamp;

        /// <summary>
        /// 合约代码。
        /// </summary>
        private string _code;

        /// <summary>
        /// 委托方向--显示名称（"买1","买2"..."买5"、"卖1","卖2"...,"卖5"）。
        /// </summary>
        private string _label;

        /// <summary>
        /// 申买(卖)价格。
        /// </summary>
        private double _price;

        /// <summary>
        /// 小数点位数。
        /// </summary>
        private int _digit;

        /// <summary>
        /// 上涨点数。
        /// </summary>
        private double _upPrice;

        /// <summary>
        /// 下跌点数。
        /// </summary>
        private double _downPrice;

        /// <summary>
        /// 本档量。
        /// </summary>
        private ulong _amount;

        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _exchange;

        /// <summary>
        /// 属性变化通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性变化
        /// </summary>
        /// <param name="propertyName">属性名称.</param>
        private void OnPropertyChanged(String propertyName)
        {
            // With no subscribers the event is null, so this check turns notification into a no-op
            // instead of a throw when nothing is bound.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 时间戳
        /// </summary>
        public uint Timestamp
        {
            get { return _timestamp; }
            // Setting Timestamp raises no notification, so a view bound to it does not see later
            // changes.
            set { _timestamp = value; }
        }

        /// <summary>
        /// 合约代码。
        /// </summary>
        public string Code
        {
            get { return _code; }
            set 
            { 
                // Setters in this class notify on every assignment, even when the new value equals
                // the old one, so a repeated update with the same value still reaches subscribers.
                _code = value;
                OnPropertyChanged("Code");
            }
        }

        /// <summary>
        /// 委托方向--显示名称（"买1","买2"..."买5"、"卖1","卖2"...,"卖5"）。
        /// </summary>
        public string Label
        {
            get { return _label; }
            // Label is stored without notification, so changing it after binding does not update
            // the display.
            set { _label = value; }
        }

        /// <summary>
        /// 申买(卖)价格。
        /// </summary>
        public double Price
        {
            get { return _price; }
            set
            {
                _price = value;
                OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// 小数点位数。
        /// </summary>
        public int Digit
        {
            get { return _digit; }
            set
            {
                // Digit only records the decimal-place count; nothing in this class rounds or
                // formats Price with it.
                _digit = value;
                OnPropertyChanged("Digit");
            }
        }

        /// <summary>
        /// 高
        /// </summary>
        public double UpPrice
        {
            get { return _upPrice; }
            set
            {
                _upPrice = value;
                OnPropertyChanged("UpPrice");
            }
        }

        /// <summary>
        /// 低
        /// </summary>
        public double DownPrice
        {
            get { return _downPrice; }
            set
            {
                _downPrice = value;
                OnPropertyChanged("DownPrice");
            }
        }

        /// <summary>
        /// 申买(卖)量。
        /// </summary>
        public ulong Amount
        {
            get { return _amount; }
            set
            {
                // Amount is unsigned, so a level quantity cannot be negative; zero is stored as
                // is.
                _amount = value;
                OnPropertyChanged("Amount");
            }
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string Exchange
        {
            get { return _exchange; }
            set
            {
                _exchange = value;
                OnPropertyChanged("ExchangeTag");
            }
        }
    }
}
