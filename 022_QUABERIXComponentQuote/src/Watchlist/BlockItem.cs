using HSUCF.WPF.Core;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 所属板块列表的一行
    /// </summary>
    public class BlockItem : ViewModelBase
    {
        /// <summary>板块代码</summary>
        public string BlockCode
        {
            get { return GetValue(() => BlockCode); }
            set { SetValue(() => BlockCode, value); }
        }

        /// <summary>板块名称</summary>
        public string BlockName
        {
            get { return GetValue(() => BlockName); }
            set { SetValue(() => BlockName, value); }
        }

        /// <summary>板块市场代码</summary>
        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        /// <summary>板块类型简称</summary>
        public string Abbr
        {
            get { return GetValue(() => Abbr); }
            set { SetValue(() => Abbr, value); }
        }

        /// <summary>涨幅</summary>
        public string Gains
        {
            get { return GetValue(() => Gains); }
            set { SetValue(() => Gains, value); }
        }

        /// <summary>涨幅颜色</summary>
        public SolidColorBrush GainsForeground
        {
            get { return GetValue(() => GainsForeground); }
            set { SetValue(() => GainsForeground, value); }
        }
    }
}
