/*
 * Holds the display values for one quote snapshot cell: a label with its background brush, a value
 * text with its brush, a unit, a description and a stretch flag. Every property except IsStretch
 * reads and writes through the base class GetValue/SetValue helpers, keyed by a lambda naming the
 * property itself. IsStretch instead keeps its value in a plain field, so setting it makes no
 * base-class call.
 */
using HSUCF.WPF.Core;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSnapshotDataVM : ViewModelBase
    {
        #region Property Lable

        /// <summary>
        /// 抬头文字
        /// </summary>
        public string Lable
        {
            // The lambda must name this same property so that the getter reads the entry that
            // SetValue writes.
            get { return GetValue(() => Lable); }
            set { SetValue(() => Lable, value); }
        }

        /// <summary>
        /// 抬头的背景颜色
        /// </summary>
        public Brush LableBrush
        {
            get { return GetValue(() => LableBrush); }
            set { SetValue(() => LableBrush, value); }
        }

        #endregion

        #region Property Text
        /// <summary>
        /// 文本值
        /// </summary>
        public string Text
        {
            get { return GetValue(() => Text); }
            set { SetValue(() => Text, value); }
        }
        /// <summary>
        /// 文本色彩
        /// </summary>
        public Brush ValueBrush
        {
            get { return GetValue(() => ValueBrush); }
            set { SetValue(() => ValueBrush, value); }
        }

        #endregion

        #region Property Unit
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return GetValue(() => Unit); }
            set { SetValue(() => Unit, value); }
        }

        /// <summary>
        /// Unlike the other properties, changes here bypass SetValue and go straight to this field.
        /// </summary>
        private bool _IsStretch;
        /// <summary>
        /// 是否拉伸
        /// </summary>
        public bool IsStretch
        {
            get { return _IsStretch; }
            set { _IsStretch = value; }
        } 
        #endregion

        /// <summary>
        /// 描述
        /// </summary>
        public string Des
        {
            // The getter and setter use the same lambda key, as Lable, Text and Unit do.
            get { return GetValue(() => Des); }
            set { SetValue(() => Des, value); }
        }
    }
}
