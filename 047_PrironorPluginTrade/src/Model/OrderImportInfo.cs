using System.Xml.Serialization;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 批量订单导入内容
    /// </summary>
    public class OrderImportInfo : ObservableObject
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isSelect;

        /// <summary>
        /// 资金账号
        /// </summary>
        private string _fundAccount;

        /// <summary>
        /// 交易所
        /// </summary>
        private string _exchange;

        /// <summary>
        /// 合约代码
        /// </summary>
        private string _contractCode;

        /// <summary>
        /// 买卖方向
        /// </summary>
        private char _bs;

        /// <summary>
        /// 开平方向
        /// </summary>
        private char _direction;

        /// <summary>
        /// 委托价格
        /// </summary>
        private double _entrustPrice;

        /// <summary>
        /// 委托量
        /// </summary>
        private double _entrustAmount;

        /// <summary>
        /// 投机套保
        /// </summary>
        private char _hedge;

        /// <summary>
        /// 委托属性
        /// </summary>
        private string _entrustProp;

        /// <summary>
        /// 止盈止损类型
        /// </summary>
        private char _weaveType;

        /// <summary>
        /// 机构产品外部编码
        /// </summary>
        private string _productNo;

        /// <summary>
        /// 交易策略号
        /// </summary>
        private string _strategyNo;

        /// <summary>
        /// 初始化<see cref="T:Mt.Plugin.Trade.Model.OrderImportInfo"/>类的新实例。
        /// </summary>
        public OrderImportInfo()
        {
            // Rows start selected, so an imported batch is included unless the user unticks a row.
            IsSelect = true;
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                // The equality check keeps a repeated assignment from raising a change notice.
                if (_isSelect != value)
                {
                    _isSelect = value;
                    // Only IsSelect notifies; edits to the other fields made after binding are not
                    // pushed to the screen.
                    RaisePropertyChanged("IsSelect"); 
                }
            }
        }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount
        {
            get { return _fundAccount; }
            // Plain setters: these fields are filled once from the import and read back, so no
            // change notice is raised.
            set { _fundAccount = value; }
        }

        /// <summary>
        /// 交易所
        /// </summary>
        public string Exchange
        {
            get { return _exchange; }
            set { _exchange = value; }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string ContractCode
        {
            get { return _contractCode; }
            set { _contractCode = value; }
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char Bs
        {
            get { return _bs; }
            // Kept as a single character code; the row stores it as given without checking it.
            set { _bs = value; }
        }

        /// <summary>
        /// 开平方向
        /// </summary>
        public char Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return _entrustPrice; }
            set { _entrustPrice = value; }
        }

        /// <summary>
        /// 委托量
        /// </summary>
        public double EntrustAmount
        {
            // Stored as double, so a fractional amount read from the import passes through
            // unchanged.
            get { return _entrustAmount; }
            set { _entrustAmount = value; }
        }

        /// <summary>
        /// 投机套保
        /// </summary>
        public char Hedge
        {
            get { return _hedge; }
            set { _hedge = value; }
        }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp
        {
            get { return _entrustProp; }
            set { _entrustProp = value; }
        }

        /// <summary>
        /// 止盈止损类型
        /// </summary>
        public char WeaveType
        {
            get { return _weaveType; }
            set { _weaveType = value; }
        }

        /// <summary>
        /// 机构产品外部编码
        /// </summary>
        public string ProductNo
        {
            get { return _productNo; }
            set { _productNo = value; }
        }

        /// <summary>
        /// 交易策略号
        /// </summary>
        public string StrategyNo
        {
            get { return _strategyNo; }
            set { _strategyNo = value; }
        }
    }
}
