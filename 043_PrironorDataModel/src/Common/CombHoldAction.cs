using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// A planned buy/sell, open/close action for a held position; only IsChecked notifies the UI.
    /// </summary>
    public class CombHoldAction:INotifyPropertyChanged
    {

        /// <summary>
        /// 指令编号，备用，暂未使用空
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 成交类型 买/卖
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 隐藏，持仓机械动作结果，可能无法成交
        /// </summary>
        public int RealAmount { get; set; }
        /// <summary>
        /// 隐藏，剩余类型，期望值，非实际值
        /// </summary>
        public int TemplateAmount { get; set; }
        /// <summary>
        /// 隐藏，差值
        /// </summary>
        public int Diff { get; set; }
        /// <summary>
        /// 动作类型 买、卖 b,s
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 动作类型 开仓、平仓 k,p
        /// </summary>
        public char EntrustKp { get; set; }
        /// <summary>
        /// 描述，卡单、价差无法成交，停止继续
        /// </summary>
        public string Tip { get; set; }
        /// <summary>
        /// 真实指令手数
        /// </summary>
        public int EntrustAmout { get; set; }
        /// <summary>
        /// 选择
        /// </summary>
        private bool _ischecked;
        /// <summary>
        /// Selection flag bound to the UI; every set raises a change, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _ischecked;
            }
            set
            {
                _ischecked = value;
                RaiseChange("IsChecked");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is read twice, so a handler removed on another thread between check and call
        /// can throw.
        /// </summary>
        private void RaiseChange(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

        }
    }
}
