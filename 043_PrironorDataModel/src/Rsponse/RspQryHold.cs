using System.ComponentModel;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspQryHold : IRequest, IRspErrorInfo, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A shallow copy: UserInfo is shared with the original, and the copy has no listeners.
        /// </summary>
        public RspQryHold Copy()
        {
            RspQryHold hold = (RspQryHold)MemberwiseClone();
            hold.PropertyChanged = null;
            return hold;
        }

        /// <summary>
        /// Zeroes the quantities and money figures of a position that is gone; the fields that
        /// identify it (account, exchange, code, direction, hedge) stay.
        /// </summary>
        public void ClearHoldData()
        {
            HoldAmount = 0;
            EnableAmount = 0;
            RealEnableAmount = 0;
            CurrentAmount = 0;
            CanCombAmount = 0;
            HoldIncome = 0;
            HoldIncomeFloat = 0;
            HoldMargin = 0;
            MarketValue = 0;
            TASPositionVolumn = 0;
        }

        private int _requestID;
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; OnPropertyChanged("RequestID"); }
        }

        private int _errorNo;
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; OnPropertyChanged("ErrorNo"); }
        }

        private string _errorInfo;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; OnPropertyChanged("ErrorInfo"); }
        }

        private char _accessPlatType;
        public char AccessPlatType
        {
            get { return _accessPlatType; }
            set { _accessPlatType = value; OnPropertyChanged("AccessPlatType"); }
        }

        private double _averagePrice;
        public double AveragePrice
        {
            get { return _averagePrice; }
            set { _averagePrice = value; OnPropertyChanged("AveragePrice"); }
        }

        private int _beginAmount;
        public int BeginAmount
        {
            get { return _beginAmount; }
            set { _beginAmount = value; OnPropertyChanged("BeginAmount"); }
        }

        private string _brokerId;
        public string BrokerId
        {
            get { return _brokerId; }
            set { _brokerId = value; OnPropertyChanged("BrokerId"); }
        }

        private double _canCombAmount;
        public double CanCombAmount
        {
            get { return _canCombAmount; }
            set { _canCombAmount = value; OnPropertyChanged("CanCombAmount"); }
        }

        private double _closeAmount;
        public double CloseAmount
        {
            get { return _closeAmount; }
            set { _closeAmount = value; OnPropertyChanged("CloseAmount"); }
        }

        private string _codeName;
        public string CodeName
        {
            get { return _codeName; }
            set { _codeName = value; OnPropertyChanged("CodeName"); }
        }

        private double _costBalace;
        public double CostBalace
        {
            get { return _costBalace; }
            set { _costBalace = value; OnPropertyChanged("CostBalace"); }
        }

        private double _costPrice;
        public double CostPrice
        {
            get { return _costPrice; }
            set { _costPrice = value; OnPropertyChanged("CostPrice"); }
        }

        private int _currentAmount;
        public int CurrentAmount
        {
            get { return _currentAmount; }
            set { _currentAmount = value; OnPropertyChanged("CurrentAmount"); }
        }

        private int _enableAmount;
        public int EnableAmount
        {
            get { return _enableAmount; }
            set { _enableAmount = value; OnPropertyChanged("EnableAmount"); }
        }

        private char _entrustBs;
        public char EntrustBs
        {
            get { return _entrustBs; }
            set { _entrustBs = value; OnPropertyChanged("EntrustBs"); }
        }

        private string _entrustCode;
        public string EntrustCode
        {
            get { return _entrustCode; }
            set { _entrustCode = value; OnPropertyChanged("EntrustCode"); }
        }

        private char _entrustKp;
        public char EntrustKp
        {
            get { return _entrustKp; }
            set { _entrustKp = value; OnPropertyChanged("EntrustKp"); }
        }

        private int _entrustSellAmount;
        public int EntrustSellAmount
        {
            get { return _entrustSellAmount; }
            set { _entrustSellAmount = value; OnPropertyChanged("EntrustSellAmount"); }
        }

        private string _exchangeType;
        public string ExchangeType
        {
            get { return _exchangeType; }
            set { _exchangeType = value; OnPropertyChanged("ExchangeType"); }
        }

        private int _frozenAmount;
        public int FrozenAmount
        {
            get { return _frozenAmount; }
            set { _frozenAmount = value; OnPropertyChanged("FrozenAmount"); }
        }

        private string _fundAccount;
        public string FundAccount
        {
            get { return _fundAccount; }
            set { _fundAccount = value; OnPropertyChanged("FundAccount"); }
        }

        private char _hedge;
        public char Hedge
        {
            get { return _hedge; }
            set { _hedge = value; OnPropertyChanged("Hedge"); }
        }

        private int _holdAmount;
        public int HoldAmount
        {
            get { return _holdAmount; }
            set { _holdAmount = value; OnPropertyChanged("HoldAmount"); }
        }

        private double _holdIncome;
        public double HoldIncome
        {
            get { return _holdIncome; }
            set { _holdIncome = value; OnPropertyChanged("HoldIncome"); }
        }

        private double _holdIncomeFloat;
        public double HoldIncomeFloat
        {
            get { return _holdIncomeFloat; }
            set { _holdIncomeFloat = value; OnPropertyChanged("HoldIncomeFloat"); }
        }

        private double _holdMargin;
        public double HoldMargin
        {
            get { return _holdMargin; }
            set { _holdMargin = value; OnPropertyChanged("HoldMargin"); }
        }

        private char _holdType;
        public char HoldType
        {
            get { return _holdType; }
            set { _holdType = value; OnPropertyChanged("HoldType"); }
        }

        private double _incomeBalance;
        public double IncomeBalance
        {
            get { return _incomeBalance; }
            set { _incomeBalance = value; OnPropertyChanged("IncomeBalance"); }
        }

        private double _keepCostPrice;
        public double KeepCostPrice
        {
            get { return _keepCostPrice; }
            set { _keepCostPrice = value; OnPropertyChanged("KeepCostPrice"); }
        }

        private double _lastPrice;
        public double LastPrice
        {
            get { return _lastPrice; }
            set { _lastPrice = value; OnPropertyChanged("LastPrice"); }
        }

        private double _marketValue;
        public double MarketValue
        {
            get { return _marketValue; }
            set { _marketValue = value; OnPropertyChanged("MarketValue"); }
        }

        private string _moneyType;
        public string MoneyType
        {
            get { return _moneyType; }
            set { _moneyType = value; OnPropertyChanged("MoneyType"); }
        }

        private int _oldCurrentAmount;
        public int OldCurrentAmount
        {
            get { return _oldCurrentAmount; }
            set { _oldCurrentAmount = value; OnPropertyChanged("OldCurrentAmount"); }
        }

        private double _openCost;
        public double OpenCost
        {
            get { return _openCost; }
            set { _openCost = value; OnPropertyChanged("OpenCost"); }
        }

        private char _optionType;
        public char OptionType
        {
            get { return _optionType; }
            set { _optionType = value; OnPropertyChanged("OptionType"); }
        }

        private string _positionStr;
        public string PositionStr
        {
            get { return _positionStr; }
            set { _positionStr = value; OnPropertyChanged("PositionStr"); }
        }

        private string _prodAccount;
        public string ProdAccount
        {
            get { return _prodAccount; }
            set { _prodAccount = value; OnPropertyChanged("ProdAccount"); }
        }

        private char _productType;
        public char ProductType
        {
            get { return _productType; }
            set { _productType = value; OnPropertyChanged("ProductType"); }
        }

        private double _realBuyAmount;
        public double RealBuyAmount
        {
            get { return _realBuyAmount; }
            set { _realBuyAmount = value; OnPropertyChanged("RealBuyAmount"); }
        }

        private int _realEnableAmount;
        public int RealEnableAmount
        {
            get { return _realEnableAmount; }
            set { _realEnableAmount = value; OnPropertyChanged("RealEnableAmount"); }
        }

        private double _realOpenBalance;
        public double RealOpenBalance
        {
            get { return _realOpenBalance; }
            set { _realOpenBalance = value; OnPropertyChanged("RealOpenBalance"); }
        }

        private double _realSellAmount;
        public double RealSellAmount
        {
            get { return _realSellAmount; }
            set { _realSellAmount = value; OnPropertyChanged("RealSellAmount"); }
        }

        private double _tASPositionPrice;
        public double TASPositionPrice
        {
            get { return _tASPositionPrice; }
            set { _tASPositionPrice = value; OnPropertyChanged("TASPositionPrice"); }
        }

        private double _tASPositionVolumn;
        public double TASPositionVolumn
        {
            get { return _tASPositionVolumn; }
            set { _tASPositionVolumn = value; OnPropertyChanged("TASPositionVolumn"); }
        }

        private string _traderId;
        public string TraderId
        {
            get { return _traderId; }
            set { _traderId = value; OnPropertyChanged("TraderId"); }
        }

        private int _uncomeBuyAmount;
        public int UncomeBuyAmount
        {
            get { return _uncomeBuyAmount; }
            set { _uncomeBuyAmount = value; OnPropertyChanged("UncomeBuyAmount"); }
        }

        private int _uncomeSellAmount;
        public int UncomeSellAmount
        {
            get { return _uncomeSellAmount; }
            set { _uncomeSellAmount = value; OnPropertyChanged("UncomeSellAmount"); }
        }

        private string _underlyingCode;
        public string UnderlyingCode
        {
            get { return _underlyingCode; }
            set { _underlyingCode = value; OnPropertyChanged("UnderlyingCode"); }
        }

        private Prironor.DataModel.Common.UserBase _userInfo;
        public Prironor.DataModel.Common.UserBase UserInfo
        {
            get { return _userInfo; }
            set { _userInfo = value; OnPropertyChanged("UserInfo"); }
        }
    }
}
