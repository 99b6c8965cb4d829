/*
 * Holds one row of the strategy combination view: two legs, First and Second, each with code,
 * hedge type, buy/sell side, amounts and display text, plus combination number and type fields.
 * Only the hold amount, enable amount and display text of each leg raise PropertyChanged. The
 * other properties are plain auto-properties, so a bound view refreshes them only when the whole
 * object is rebound or another notification arrives.
 */
using System.ComponentModel;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 策略组合界面显示的对象
    /// </summary>
    public class CombinePreview : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the six notifying properties; assign through the properties, not
        /// these fields, or listeners miss the change.
        /// </summary>
        private int _firstHoldAmount;
        private int _firstEnableAmount;
        private string _firstDisplayInfo;
        private int _secondHoldAmount;
        private int _secondEnableAmount;
        private string _secondDisplayInfo;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null propertyName, the default, is by INotifyPropertyChanged convention read by
        /// listeners as all properties having changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // With no subscribers attached the change is silently dropped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 第一代码
        /// </summary>
        public string FirstCode { get; set; }
        /// <summary>
        /// 第一对冲类型 0:标的对冲,1:远期对冲
        /// </summary>
        public char FirstHedgeType { get; set; }
        /// <summary>
        /// 第一对冲类型名称 标的对冲,远期对冲
        /// </summary>
        public string FirstHedgeTypeName { get; set; }
        /// <summary>
        /// 第一持仓量
        /// </summary>
        public int FirstHoldAmount
        {
            get { return _firstHoldAmount; }
            set
            {
                // The equality guard means setting the current value again raises no event; for
                // example, setting 100 twice notifies once.
                if (_firstHoldAmount != value)
                {
                    _firstHoldAmount = value;
                    OnPropertyChanged("FirstHoldAmount");
                }
            }
        }
        /// <summary>
        /// The string passed to OnPropertyChanged must equal the property name exactly, or bindings
        /// listening for this property never refresh after a rename.
        /// </summary>
        public int FirstEnableAmount
        {
            get { return _firstEnableAmount; }
            set
            {
                if (_firstEnableAmount != value)
                {
                    _firstEnableAmount = value;
                    OnPropertyChanged("FirstEnableAmount");
                }
            }
        }
        /// <summary>
        /// 第一买卖类型
        /// </summary>
        public char FirstEntrustBs { get; set; }
        /// <summary>
        /// 第一买卖类型名称
        /// </summary>
        public string FirstEntrustBsName { get; set; }
        /// <summary>
        /// 第一代码显示信息
        /// </summary>
        public string FirstDisplayInfo
        {
            get { return _firstDisplayInfo; }
            set
            {
                // String != compares contents, so the same text in a new instance raises nothing,
                // while a change from null to an empty string does raise the event.
                if (_firstDisplayInfo != value)
                {
                    _firstDisplayInfo = value;
                    OnPropertyChanged("FirstDisplayInfo");
                }
            }
        }

        /// <summary>
        /// 第二代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 第二对冲类型 0:标的对冲,1:远期对冲
        /// </summary>
        public char SecondHedgeType { get; set; }
        /// <summary>
        /// 第二对冲类型名称 标的对冲,远期对冲
        /// </summary>
        public string SecondHedgeTypeName { get; set; }
        /// <summary>
        /// 第二持仓量
        /// </summary>
        public int SecondHoldAmount
        {
            get { return _secondHoldAmount; }
            set
            {
                if (_secondHoldAmount != value)
                {
                    _secondHoldAmount = value;
                    OnPropertyChanged("SecondHoldAmount");
                }
            }
        }
        /// <summary>
        /// Mirrors FirstEnableAmount for the second leg, with the same guard and notification rule.
        /// </summary>
        public int SecondEnableAmount
        {
            get { return _secondEnableAmount; }
            set
            {
                if (_secondEnableAmount != value)
                {
                    _secondEnableAmount = value;
                    OnPropertyChanged("SecondEnableAmount");
                }
            }
        }
        /// <summary>
        /// 第二买卖类型
        /// </summary>
        public char SecondEntrustBs { get; set; }
        /// <summary>
        /// 第二买卖类型名称
        /// </summary>
        public string SecondEntrustBsName { get; set; }
        /// <summary>
        /// 第二代码显示信息
        /// </summary>
        public string SecondDisplayInfo
        {
            get { return _secondDisplayInfo; }
            set
            {
                if (_secondDisplayInfo != value)
                {
                    _secondDisplayInfo = value;
                    OnPropertyChanged("SecondDisplayInfo");
                }
            }
        }

        /// <summary>
        /// 组合序号
        /// </summary>
        public int CombineNo { get; set; }
        /// <summary>
        /// 组成套利形式的字符串编码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 组合类型
        /// </summary>
        public string WeaveType { get; set; }
        /// <summary>
        /// 组合名称
        /// </summary>
        public string WeaveName { get; set; }
    }
}
