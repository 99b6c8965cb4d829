/*
 * Holds the trade settings for the watched file: auto refresh, refresh time, volume range, order
 * percent, lots per order, the interval between orders and the retry interval. Each setter stores
 * its field and then calls RaisePropertyChanged with that property, so every assignment is
 * reported to listeners, even one that leaves the value unchanged. The class is marked
 * Serializable, so field-based serializers work on the private fields below rather than on the
 * properties.
 */
using System;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 文件监控设置类
    /// </summary>
    [Serializable]
    public class FileTraceSetting : ObservableObject
    {
        private bool isAutoRefresh;
        private int refreshTime;
        private int range;
        /// <summary>
        /// Backs OrderAmount; the field and property names differ.
        /// </summary>
        private int amount;
        private int orderInterval;
        private int orderPercent;
        private int _retryInterval;

        /// <summary>
        /// Sets the defaults: refresh off, RefreshTime 1, Range 10, OrderPercent 20, OrderAmount 5,
        /// OrderInterval 6 and RetryInterval 12. No units are fixed by this class.
        /// </summary>
        public FileTraceSetting()
        {
            this.isAutoRefresh = false;
            this.refreshTime = 1;
            this.range = 10;
            this.orderPercent = 20;
            this.amount = 5;
            this.orderInterval = 6;
            // Unlike the other defaults, this one goes through the property, so
            // RaisePropertyChanged is already called during construction.
            this.RetryInterval = 12;
        }

        #region 属性
        /// <summary>
        /// 文件是否自动刷新
        /// </summary>
        public bool IsAutoRefresh
        {
            get { return this.isAutoRefresh; }
            set
            {
                this.isAutoRefresh = value;
                this.RaisePropertyChanged(() => IsAutoRefresh);
            }
        }
        /// <summary>
        /// 自动刷新时间
        /// </summary>
        public int RefreshTime
        {
            get { return this.refreshTime; }
            set
            {
                this.refreshTime = value;
                this.RaisePropertyChanged(() => RefreshTime);
            }
        }
        /// <summary>
        /// 在交易面板上展示买一卖一的量超过该量的检查合约，进行预埋单下单
        /// </summary>
        public int Range
        {
            get { return this.range; }
            set
            {
                this.range = value;
                this.RaisePropertyChanged(() => Range);
            }
        }
        /// <summary>
        /// 要操作该合约单边的百分比
        /// </summary>
        public int OrderPercent
        {
            get { return this.orderPercent; }
            set
            {
                // The value is a whole number, so the default 20 means twenty percent of one side.
                // No check keeps it within 0 to 100.
                this.orderPercent = value;
                this.RaisePropertyChanged(() => OrderPercent);
            }
        }
        /// <summary>
        /// 一次下单操作几手
        /// </summary>
        public int OrderAmount
        {
            get { return this.amount; }
            set
            {
                this.amount = value;
                this.RaisePropertyChanged(() => OrderAmount);
            }
        }
        /// <summary>
        /// 操作多个合约中，每次操作间隔时间
        /// </summary>
        public int OrderInterval
        {
            get { return this.orderInterval; }
            set
            {
                this.orderInterval = value;
                this.RaisePropertyChanged(() => OrderInterval);
            }
        }
        /// <summary>
        /// 下单失败或部分成交时何时重试
        /// </summary>
        public int RetryInterval
        {
            get { return _retryInterval; }
            set
            {
                _retryInterval = value;
                this.RaisePropertyChanged(() => RetryInterval);
            }
        }

        #endregion
    }
}
