/*
 * Holds one leg of a composition: its code, name, exchange type, open/close and buy/sell flags,
 * hedge flag, order amount and the step price for same-direction orders. Only the Code, EntrustKp
 * and EntrustBs setters raise PropertyChanged. The other setters store their value without
 * notifying, so a bound view won't see those changes. The constructor fills in default flags and
 * the amount. Clone makes a shallow copy of the object.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 组合代码类
    /// </summary>
    public class CompositionCodeInfo : INotifyPropertyChanged
    {
        private string _code;
        private string _codeName;
        private string _exchangeType;

        private char _entrustKp;
        private char _entrustBs;
        private char _hedge;
        private int _entrustAmount;
        private double _stepPrice;

        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; RaisePropertyChanged("Code"); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string CodeName
        {
            get { return _codeName; }
            // Like ExchangeType, Hedge, EntrustAmount and StepPrice, this setter raises no
            // PropertyChanged.
            set { _codeName = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string ExchangeType
        {
            get { return _exchangeType; }
            set { _exchangeType = value; }
        }

        /// <summary>
        /// 委托开平
        /// </summary>
        public char EntrustKp
        {
            get { return _entrustKp; }
            set { _entrustKp = value; RaisePropertyChanged("EntrustKp"); }
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBs; }
            set { _entrustBs = value; RaisePropertyChanged("EntrustBs"); }
        }

        /// <summary>
        /// 套保
        /// </summary>
        public char Hedge
        {
            get { return _hedge; }
            set { _hedge = value; }
        }

        public int EntrustAmount
        {
            get { return _entrustAmount; }
            set { _entrustAmount = value; }
        }

        /// <summary>
        /// 同方向单子的步进价格
        /// </summary>
        public double StepPrice
        {
            get { return _stepPrice; }
            set { _stepPrice = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CompositionCodeInfo()
        {
            // No handler can be attached while the constructor runs, so these notifying setters
            // fire nothing here. The defaults are '0' for both flags, '9' for Hedge and 1 for the
            // amount.
            EntrustBs = '0';

            EntrustKp = '0';

            Hedge = '9';

            EntrustAmount = 1;
        }

        /// <summary>
        /// 克隆对象
        /// </summary>
        public CompositionCodeInfo Clone()
        {
            // MemberwiseClone copies every field shallowly, including the PropertyChanged
            // delegate. The clone therefore starts with the same subscribers the original had when
            // it was cloned.
            return (CompositionCodeInfo)this.MemberwiseClone();
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        private void RaisePropertyChanged(string e)
        {
            // The event field stays null until a handler subscribes, so with no subscribers
            // nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(e));
        }

        #endregion

    }
}
