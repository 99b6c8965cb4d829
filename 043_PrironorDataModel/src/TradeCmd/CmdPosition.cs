/*
 * Holds one strategy position for an exchange instrument and direction, together with its volumes,
 * cost and profit figures. Each setter stores a value only when it differs from the current one
 * and then raises PropertyChanged with the property's name, so listeners hear about each field
 * separately. All values are kept in private fields, so every change made from outside goes
 * through a setter and is announced. The profit figures are stored exactly as set: nothing here
 * adds PositionProfit and CloseProfit into Profit or recalculates anything when volumes or prices
 * change.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    public class CmdPosition : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Strategy, exchange and instrument are plain strings that start as null; the class
        /// accepts any value, including null and empty.
        /// </summary>
        string _StrategyID;
        /// <summary>
        /// 策略编号
        /// </summary>
        public string StrategyID
        {
            get
            {
                return _StrategyID;
            }
            set
            {
                if (value != _StrategyID)
                {
                    _StrategyID = value;
                    OnPropertyChanged("StrategyID");
                }
            }
        }
        string _ExchangeID;
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return _ExchangeID;
            }
            set
            {
                if (value != _ExchangeID)
                {
                    _ExchangeID = value;
                    OnPropertyChanged("ExchangeID");
                }
            }
        }
        string _InstrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return _InstrumentID;
            }
            set
            {
                if (value != _InstrumentID)
                {
                    _InstrumentID = value;
                    OnPropertyChanged("InstrumentID");
                }
            }
        }
        /// <summary>
        /// The documented 0 and 1 are the characters '0' and '1', since this is a char; a new
        /// instance holds '\0', which is neither, so an unset direction can be told apart from a
        /// long one.
        /// </summary>
        char _Direction;
        /// <summary>
        /// 方向 ( 0：多方，1：空方)
        /// </summary>
        public char Direction
        {
            get
            {
                return _Direction;
            }
            set
            {
                if (value != _Direction)
                {
                    _Direction = value;
                    OnPropertyChanged("Direction");
                }
            }
        }
        /// <summary>
        /// Volumes are whole numbers held in an int, unlike the double amounts of the order
        /// classes; nothing here keeps CloseVolume at or below PositionVolume.
        /// </summary>
        int _PositionVolume;
        /// <summary>
        /// 持仓数量
        /// </summary>
        public int PositionVolume
        {
            get
            {
                return _PositionVolume;
            }
            set
            {
                if (value != _PositionVolume)
                {
                    _PositionVolume = value;
                    OnPropertyChanged("PositionVolume");
                }
            }
        }
        int _CloseVolume;
        /// <summary>
        /// 平仓数量
        /// </summary>
        public int CloseVolume
        {
            get
            {
                return _CloseVolume;
            }
            set
            {
                if (value != _CloseVolume)
                {
                    _CloseVolume = value;
                    OnPropertyChanged("CloseVolume");
                }
            }
        }
        double _PositionPrice;
        /// <summary>
        /// 持仓成本
        /// </summary>
        public double PositionPrice
        {
            get
            {
                return _PositionPrice;
            }
            set
            {
                // Setting 0 on a fresh instance raises nothing because the field already holds 0;
                // setting NaN raises on every call, since NaN never equals itself.
                if (value != _PositionPrice)
                {
                    _PositionPrice = value;
                    OnPropertyChanged("PositionPrice");
                }
            }
        }
        double _PositionProfit;
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double PositionProfit
        {
            get
            {
                return _PositionProfit;
            }
            set
            {
                if (value != _PositionProfit)
                {
                    _PositionProfit = value;
                    OnPropertyChanged("PositionProfit");
                }
            }
        }
        double _CloseProfit;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double CloseProfit
        {
            get
            {
                return _CloseProfit;
            }
            set
            {
                if (value != _CloseProfit)
                {
                    _CloseProfit = value;
                    OnPropertyChanged("CloseProfit");
                }
            }
        }
        /// <summary>
        /// Profit is independent of PositionProfit and CloseProfit. If PositionProfit is 120.5 and
        /// CloseProfit is -20, Profit keeps whatever value was last assigned until a caller sets it
        /// to 100.5.
        /// </summary>
        double _Profit;
        /// <summary>
        /// 总盈亏
        /// </summary>
        public double Profit
        {
            get
            {
                return _Profit;
            }
            set
            {
                if (value != _Profit)
                {
                    _Profit = value;
                    OnPropertyChanged("Profit");
                }
            }
        }
    }
}
