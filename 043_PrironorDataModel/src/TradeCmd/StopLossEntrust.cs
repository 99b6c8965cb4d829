/*
 * Holds the editable settings of a stop-loss order and reports changes to bound listeners through
 * INotifyPropertyChanged. Each notifying setter stores the value first and then calls
 * OnPropertyChanged with its own property name, so subscribers already read the new value when
 * notified. Five setters return early on an unchanged value, while the rest raise on every
 * assignment, even a repeated one. IsCmdServer and the last three auto-properties raise nothing,
 * so bindings to them do not refresh on change.
 */
using System.ComponentModel;

namespace Prironor.DataModel.TradeCmd
{
    public class StopLossEntrust : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers the null-conditional call does nothing; the default null name is, by
        /// the INotifyPropertyChanged convention, read as all properties having changed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this,new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// IsCmdServer's setter writes the field without notifying, so UI bound to it keeps showing
        /// the old value until refreshed some other way.
        /// </summary>
        private bool isCmdServer;

        public bool IsCmdServer
        {
            get => isCmdServer;
            set
            {
                isCmdServer = value;            
            }
        }

        private string _entrustCode;
        public string EntrustCode
        {
            get => _entrustCode;
            set
            {
                // String == compares by value, so assigning an equal code (or null over null)
                // returns early and raises no event.
                if (_entrustCode == value)
                {
                    return;
                }

                _entrustCode = value;

                OnPropertyChanged(nameof(EntrustCode));
            }
        }


        private string _exchangeType;

        public string ExchangeType
        {
            get { return _exchangeType; }
            // There is no equality check here, so setting the same exchange type again still fires
            // PropertyChanged.
            set {
                _exchangeType = value;
                OnPropertyChanged(nameof(ExchangeType));
            }
        }

        private char _entrustBS;

        public char EntrustBS
        {
            get => _entrustBS;
            set
            {
                if (_entrustBS == value)
                {
                    return;
                }

                _entrustBS = value;
                OnPropertyChanged(nameof(EntrustBS));
            }
        }

        private double _entrustAmount;
        public double EntrustAmount
        {
            get => _entrustAmount;

            // Every assignment notifies, including the same amount again, so listeners that
            // recompute on change run each time.
            set
            {
                _entrustAmount = value;
                OnPropertyChanged(nameof(EntrustAmount));
            }
        }

        private double _entrustPrice;
        public double EntrustPrice
        {
            get =>
                 _entrustPrice;
            set
            {
                _entrustPrice = value;

                OnPropertyChanged(nameof(EntrustPrice));
            }
        }

        private string _accountID;

        public string AccountID
        {
            get => _accountID;
            set
            {
                if (_accountID == value)
                {
                    return;
                }

                _accountID = value;
                OnPropertyChanged(nameof(AccountID));
            }
        }

        private char _hedge;

        public char Hedge
        {
            get => _hedge;
            set
            {
                if (_hedge == value)
                {
                    return;
                }

                _hedge = value;
                OnPropertyChanged(nameof(Hedge));
            }
        }

        private char _kpFlag;

        public char KpFlag
        {
            get => _kpFlag;
            set
            {
                if (_kpFlag == value)
                {
                    return;
                }

                _kpFlag = value;
                OnPropertyChanged(nameof(KpFlag));
            }
        }

        /// <summary>
        /// The IsUse flags and their tick values are separate properties with no link in this
        /// class: turning a flag off keeps its tick value, and setting a tick does not set the
        /// flag.
        /// </summary>
        private bool _isUseStopLossTick;

        public bool IsUseStopLossTick
        {
            get => _isUseStopLossTick;
            set
            {
                _isUseStopLossTick = value;
                OnPropertyChanged(nameof(IsUseStopLossTick));
            }
        }

        private double _stopLossTick;

        public double StopLossTick
        {
            get => _stopLossTick;
            set
            {
                _stopLossTick = value;
                OnPropertyChanged(nameof(StopLossTick));
            }
        }

        private bool _isUseTimeTick;

        public bool IsUseTimeTick
        {
            get => _isUseTimeTick;
            set
            {
                _isUseTimeTick = value;
                OnPropertyChanged(nameof(IsUseTimeTick));
            }
        }

        private double _timeTick;

        public double TimeTick
        {
            get => _timeTick;
            set
            {
                _timeTick = value;
                OnPropertyChanged(nameof(TimeTick));
            }
        }

        private char _stopPriceType;

        public char StopPriceType
        {
            get => _stopPriceType;
            set
            {
                _stopPriceType = value;
                OnPropertyChanged(nameof(StopPriceType));
            }
        }

        private double _toleranceTick;

        public double ToleranceTick
        {
            get => _toleranceTick;
            set
            {
                _toleranceTick = value;
                OnPropertyChanged(nameof(ToleranceTick));
            }
        }

        /// <summary>
        /// These auto-properties raise no PropertyChanged, unlike the properties above.
        /// </summary>
        public string StrategyNo { get; set; }

        public string ProductNo { get; set; }

        public string TraderId { get; set; }
    }
}
