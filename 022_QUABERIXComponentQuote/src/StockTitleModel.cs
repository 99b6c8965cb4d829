/*
 * Holds what a quote chart's title shows: name, code, extra name text, price, change figures, rise
 * direction, and whether each signal marker and the change area appear. Every property reads and
 * writes through the base class's GetValue and SetValue, and the constructor gives each one except
 * NameExt a starting value.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 行情图的标题部分的实体类
    /// </summary>
    public class StockTitleModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// 股票名称
        /// </summary>
        public string Name
        {
            // Each accessor passes a lambda expression for its own property rather than a string
            // name.
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }
        public string NameExt
        {
            get { return GetValue(() => NameExt); }
            set { SetValue(() => NameExt, value); }
        }
        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }
        public string Change
        {
            get { return GetValue(() => Change); }
            set { SetValue(() => Change, value); }
        }
        public string ChangePct
        {
            get { return GetValue(() => ChangePct); }
            set { SetValue(() => ChangePct, value); }
        }
        /// <summary>
        /// Starts as RiseDirection.Normal.
        /// </summary>
        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }
        public bool ShowRSignal
        {
            get { return GetValue(() => ShowRSignal); }
            set { SetValue(() => ShowRSignal, value); }
        }
        public bool ShowTSignal
        {
            get { return GetValue(() => ShowTSignal); }
            set { SetValue(() => ShowTSignal, value); }
        }
        public bool ShowGSignal
        {
            get { return GetValue(() => ShowGSignal); }
            set { SetValue(() => ShowGSignal, value); }
        }
        public string GSignalName
        {
            get { return GetValue(() => GSignalName); }
            set { SetValue(() => GSignalName, value); }
        }
        public bool ShowChangeInfo
        {
            get { return GetValue(() => ShowChangeInfo); }
            set { SetValue(() => ShowChangeInfo, value); }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public StockTitleModel(string prefix)
        {
            // One prefix fills Name, Code and Price, so a new title shows that text in all three
            // until they are set again; with prefix "--" each reads "--".
            Name = prefix;
            State = RiseDirection.Normal;
            Code = prefix;
            Price = prefix;
            // Change and ChangePct start empty rather than with the prefix, so the change area
            // starts with no text even though ShowChangeInfo is on.
            Change = string.Empty;
            ChangePct = string.Empty;
            // All three signal markers start hidden and GSignalName starts empty.
            ShowRSignal = false;
            ShowTSignal = false;
            ShowChangeInfo = true;
            ShowGSignal = false;
            GSignalName = string.Empty;
        }
    }
}
