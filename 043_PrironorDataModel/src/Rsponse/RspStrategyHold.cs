/*
 * Holds one position row of a combination, as a response: error code and text, branch, combination
 * identity, account, asset and hold kinds, stock code, quantity, cost price, profit or loss, and a
 * position remark string. It implements INotifyPropertyChanged so bound views can refresh. Only
 * the setters of CombiNo, CombiName, ProductAccount, HoldAmount, CostPrice and IncomeBalance call
 * OnPropertyChanged; the rest store their value with no notification. Callers set values one
 * property at a time, and nothing here checks or derives a field.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{
    public class RspStrategyHold : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// Null until a listener subscribes; each notifying setter writes its field before firing
        /// this, so a handler that reads the property sees the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name. The null check lets the object work with no
        /// subscribers, where calling a null delegate would throw NullReferenceException.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// 错误代码
        /// </summary>
        private int _errorNo;
        /// <summary>
        /// Stored as given with no notification; a new instance reads 0 until set, and no code in
        /// this class interprets the value.
        /// </summary>
        public int ErrorNo
        {
            get { return this._errorNo; }
            set { this._errorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return this._errorInfo; }
            set { this._errorInfo = value; }
        }

        // <summary>
        // 营业部编号
        // </summary>
        private int _branchNo;
        public int BranchNo
        {
            get { return this._branchNo; }
            set { this._branchNo = value; }
        }

        // <summary>
        // 组合序号
        // </summary>
        private string _combineNo;
        public string CombiNo
        {
            get { return this._combineNo; }
            set
            {
                this._combineNo = value;
                this.OnPropertyChanged("CombineNo");
            }
        }

        // <summary>
        // 投资单元号
        // </summary>
        private string _traderId;
        public string TraderId
        {
            get { return this._traderId; }
            set { this._traderId = value; }
        }

        // <summary>
        // 组合名称
        // </summary>
        private string _combiName;
        public string CombiName
        {
            get { return this._combiName; }
            set
            {
                this._combiName = value;
                this.OnPropertyChanged("CombiName");
            }
        }

        // <summary>
        // 产品账户
        // </summary>
        private string _productAccount;
        public string ProductAccount
        {
            get { return this._productAccount; }
            set
            {
                this._productAccount = value;
                this.OnPropertyChanged("ProductAccount");
            }
        }

        // <summary>
        // 资产类型
        // </summary>
        private char _combiAssetKind;
        /// <summary>
        /// A char field, so an unset value reads '\0' rather than a blank or null; the same holds
        /// for CombiHoldType.
        /// </summary>
        public char CombiAssetKind
        {
            get { return this._combiAssetKind; }
            set { this._combiAssetKind = value; }
        }

        // <summary>
        // 交易类型
        // </summary>
        private string _exchangeType;
        public string ExchangeType
        {
            get { return this._exchangeType; }
            set { this._exchangeType = value; }
        }

        // <summary>
        // 货币类型
        // </summary>
        private string _moneyType;
        public string MoneyType
        {
            get { return this._moneyType; }
            set { this._moneyType = value; }
        }

        // <summary>
        // 股票代码
        // </summary>
        private string _stockCode;
        public string StockCode
        {
            get { return this._stockCode; }
            set { this._stockCode = value; }
        }

        // <summary>
        // 持有类型
        // </summary>
        private char _combiHoldType;
        public char CombiHoldType
        {
            get { return this._combiHoldType; }
            set { this._combiHoldType = value; }
        }

        // <summary>
        // 持有数量
        // </summary>
        private int _holdAmount;
        /// <summary>
        /// Every assignment raises the event, even when the new amount equals the old one, so a
        /// listener may see repeated notifications for the same value.
        /// </summary>
        public int HoldAmount
        {
            get { return this._holdAmount; }
            set
            {
                this._holdAmount = value;
                this.OnPropertyChanged("HoldAmount");
            }
        }

        // <summary>
        // 成本价
        // </summary>
        public double _costPrice;
        public double CostPrice
        {
            get { return this._costPrice; }
            set
            {
                this._costPrice = value;
                this.OnPropertyChanged("CostPrice");
            }
        }

        // <summary>
        // 盈亏金额
        // </summary>
        public double _incomeBalance;
        /// <summary>
        /// Stored as supplied and not computed from HoldAmount or CostPrice, so changing those
        /// leaves this value as it was.
        /// </summary>
        public double IncomeBalance
        {
            get { return this._incomeBalance; }
            set
            {
                this._incomeBalance = value;
                this.OnPropertyChanged("IncomeBalance");
            }
        }

        // <summary>
        // 持仓备注串
        // </summary>
        private string _positionStr;
        /// <summary>
        /// Kept as an opaque string; nothing in this class parses or builds it.
        /// </summary>
        public string PositionStr
        {
            get { return this._positionStr; }
            set { this._positionStr = value; }
        }
    }
}
