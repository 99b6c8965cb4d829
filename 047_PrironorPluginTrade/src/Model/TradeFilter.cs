/*
 * Defines observable trade filters. The abstract TradeFilter holds a multiplier, an allow-trade
 * flag and a display name, and three concrete filters select by exchange, by product, or by
 * contract code together with exchange. Each parameterized constructor sets the display name and
 * the key, sets Multiple to 1 and leaves trading disallowed. The parameterless constructors set
 * nothing, so Multiple stays 0 and the strings stay null. Two empty classes at the end derive from
 * TradeHQCode without adding members.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Every setter stores the value and calls RaisePropertyChanged, whether or not the value
    /// changed.
    /// </summary>
    public abstract class TradeFilter : ObservableObject
    {
        private double _multiple;
        private bool _allowTrade;
        private string _displayName;

        #region Bind
        /// <summary>
        /// 浮动点
        /// </summary>
        public double Multiple
        {
            get { return _multiple; }
            set
            {
                _multiple = value;
                RaisePropertyChanged(() => Multiple);
            }
        }
        /// <summary>
        /// 是否允许交易
        /// </summary>
        public bool AllowTrade
        {
            get { return _allowTrade; }
            set
            {
                _allowTrade = value;
                RaisePropertyChanged(() => AllowTrade);
            }
        }
        /// <summary>
        /// 展示名称
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                RaisePropertyChanged(() => DisplayName);
            }
        }

        #endregion

    }

    public class ExchangeFilter : TradeFilter
    {
        private string _exchange;

        #region Bind
        /// <summary>
        /// 交易所(期货,期权,可转债)
        /// </summary>
        public string Exchange
        {
            get { return _exchange; }
            set
            {
                _exchange = value;
                RaisePropertyChanged(() => Exchange);
            }
        }

        #endregion

        public ExchangeFilter(string exchange, string name)
        {
            DisplayName = name;
            Exchange = exchange;
            Multiple = 1;
            // A new exchange filter starts with trading off, so an entry has to be switched on
            // explicitly.
            AllowTrade = false;
        }

        /// <summary>
        /// Leaves Exchange and DisplayName null and Multiple at 0, unlike the constructor above.
        /// </summary>
        public ExchangeFilter()
        {
        }
    }

    public class ProductFilter : TradeFilter
    {
        private string _product;

        public ProductFilter()
        {
        }

        /// <summary>
        /// Uses the same starting values as ExchangeFilter: Multiple 1 and trading off.
        /// </summary>
        public ProductFilter(string product, string name)
        {
            DisplayName = name;
            Product = product;
            Multiple = 1;
            AllowTrade = false;
        }

        #region Bind
        /// <summary>
        /// 品种
        /// </summary>
        public string Product
        {
            get { return _product; }
            set
            {
                _product = value;
                RaisePropertyChanged(() => Product);
            }
        }
        #endregion
    }

    public class ContractFilter : TradeFilter
    {
        private string _code;
        private string _exchange;

        public ContractFilter()
        {
        }

        /// <summary>
        /// Holds both the code and the exchange, because the code alone does not say which exchange
        /// it belongs to.
        /// </summary>
        public ContractFilter(string code, string exchange, string displayName)
        {
            DisplayName = displayName;
            Code = code;
            Exchange = exchange;
            Multiple = 1;
            AllowTrade = false;
        }

        #region Bind

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                RaisePropertyChanged(() => Code);
            }
        }

        public string Exchange
        {
            get { return _exchange; }
            set
            {
                _exchange = value;
                RaisePropertyChanged(() => Exchange);
            }
        }

        #endregion
    }

    /// <summary>
    /// Adds no members to TradeHQCode.
    /// </summary>
    public class OptionTradeHQCode : TradeHQCode
    {
    }
    /// <summary>
    /// Also adds no members to TradeHQCode.
    /// </summary>
    public class SecuTradeHQCode : TradeHQCode
    {
    }
}
