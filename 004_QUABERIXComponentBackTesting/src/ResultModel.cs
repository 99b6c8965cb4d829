/*
 * Holds one key/value row of backtest results for display, with change notification through the
 * inherited SetProperty. Foreground is computed on each read: when UseUpDownColor is set, it
 * parses Value as a number, ignoring any trailing percent signs, and picks a brush by its sign.
 */
using System;
using System.Windows.Media;

namespace QUABERIX.Component.BackTesting
{
    public class ResultModel : ModelBase
    {
        private string _key;
        public string Key
        {
            get { return _key; }
            set { SetProperty(ref _key, value); }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        private bool _useUpDownColor;
        public bool UseUpDownColor
        {
            get { return _useUpDownColor; }
            set { SetProperty(ref _useUpDownColor, value); }
        }

        public Brush Foreground
        {
            get
            {
                if (UseUpDownColor)
                {
                    decimal decValue;
                    // Trailing '%' is trimmed so percentage text parses, e.g. "-3.2%" becomes -3.2
                    // and returns the down colour.
                    if (decimal.TryParse(Value.TrimEnd('%'), out decValue))
                    {
                        if (decValue > 0)
                            return _upColor;
                        else if (decValue < 0)
                            return _downColor;
                    }
                }
                // Reached when colouring is off, the value is exactly zero, or the text does not
                // parse as a decimal.
                return _defaultColor;
            }
        }

        private bool _showToolTip;
        public bool ShowToolTip
        {
            get { return _showToolTip; }
            set { SetProperty(ref _showToolTip, value); }
        }

        /// <summary>
        /// 上涨色
        /// </summary>
        static readonly SolidColorBrush _upColor = new SolidColorBrush(Color.FromRgb(255, 102, 112));
        /// <summary>
        /// 下跌色
        /// </summary>
        static readonly SolidColorBrush _downColor = new SolidColorBrush(Color.FromRgb(45, 231, 210));
        /// <summary>
        /// 默认色
        /// </summary>
        static readonly SolidColorBrush _defaultColor = new SolidColorBrush(Color.FromRgb(255, 255, 255));

        /// <summary>
        /// Sets Value before UseUpDownColor, but Foreground reads both only when it is queried, so
        /// their order does not change the result.
        /// </summary>
        public ResultModel(string key, string value, bool useUpDownColor) 
        {
            Key = key;
            Value = value;
            UseUpDownColor = useUpDownColor;
        }
    }
}
