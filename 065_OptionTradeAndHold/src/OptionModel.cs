/*
 * View-model classes for an option trading screen. Their properties keep values through the
 * ViewModelBase GetValue and SetValue helpers, with each property identified by a lambda naming
 * it. OptionModel describes an option account, with its underlying code, price, change percentage
 * and volatility held as strings. It also holds a collection of OptionNum entries for its strike
 * prices. OptionOrderModel holds the state of one order ticket: quote fields, direction, position,
 * entrust type, prices and amounts. EntrustType pairs an EnumEntrustType value with a display
 * name.
 */
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using CommonDataInterfaceCenter;
using OptionsCommonLibs;

namespace OptionTradeAndHold
{
    /// <summary>
    /// Every property here is a string except OptionNums, so numeric text such as the price or
    /// percentage is kept exactly as supplied. Any parsing is left to the code that reads it.
    /// </summary>
    public class OptionModel : ViewModelBase
    {
        /// <summary>
        /// 期权账户
        /// </summary>
        public string OptionId
        {
            get
            {
                // The getter and the setter pass the same property expression, so they address the
                // same stored value. A copied accessor that names a different property would read
                // or write that other property's slot.
                return GetValue<string>(() => OptionId);
            }
            set
            {
                SetValue<string>(() => OptionId, value);
            }
        }

        /// <summary>
        /// The setter replaces the whole collection. Items added to or removed from the
        /// ObservableCollection raise the collection's own change events and do not go through
        /// SetValue.
        /// </summary>
        public ObservableCollection<OptionNum> OptionNums
        {
            get
            {
                return GetValue<ObservableCollection<OptionNum>>(() => OptionNums);
            }
            set
            {
                SetValue(() => OptionNums, value);
            }
        }

        public string OptionName
        {
            get
            {
                return GetValue<string>(() => OptionName);
            }
            set
            {
                SetValue<string>(() => OptionName, value);
            }
        }

        public string OptionSimpleName
        {
            get
            {
                return GetValue<string>(() => OptionSimpleName);
            }
            set
            {
                SetValue<string>(() => OptionSimpleName, value);
            }
        }

        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string StockCode
        {
            get
            {
                return GetValue<string>(() => StockCode);
            }
            set
            {
                SetValue<string>(() => StockCode, value);
            }
        }

        /// <summary>
        /// 期权最新价
        /// </summary>
        public string OptionNewPrice
        {
            get
            {
                return GetValue<string>(() => OptionNewPrice);
            }
            set
            {
                SetValue<string>(() => OptionNewPrice, value);
            }
        }

        /// <summary>
        ///期权涨跌百分比
        /// </summary>
        public string OptionRiseAndFall
        {
            get
            {
                return GetValue<string>(() => OptionRiseAndFall);
            }
            set
            {
                SetValue<string>(() => OptionRiseAndFall, value);
            }
        }

        /// <summary>
        /// 期权内外值
        /// </summary>
        public string OptionRange
        {
            get
            {
                return GetValue<string>(() => OptionRange);
            }
            set
            {
                SetValue<string>(() => OptionRange, value);
            }
        }

        /// <summary>
        /// 期权历史波动率
        /// </summary>
        public string OptionHistoricalVolatility
        {
            get
            {
                return GetValue<string>(() => OptionHistoricalVolatility);
            }
            set
            {
                SetValue<string>(() => OptionHistoricalVolatility, value);
            }
        }
    }

    /// <summary>
    /// One item of OptionModel.OptionNums, carrying an id plus a full and a short strike-price
    /// name.
    /// </summary>
    public class OptionNum : ViewModelBase
    {
        public string OptionNumId
        {
            get
            {
                return GetValue<string>(() => OptionNumId);
            }
            set
            {
                SetValue<string>(() => OptionNumId, value);
            }
        }

        /// <summary>
        /// 行权价名称
        /// </summary>
        public string OptionNumName
        {
            get
            {
                return GetValue<string>(() => OptionNumName);
            }
            set
            {
                SetValue<string>(() => OptionNumName, value);
            }
        }


        /// <summary>
        /// 行权价简称
        /// </summary>
        public string OptionNumSimpleName
        {
            get
            {
                return GetValue<string>(() => OptionNumSimpleName);
            }
            set
            {
                SetValue<string>(() => OptionNumSimpleName, value);
            }
        }

    }

    /// <summary>
    /// The prices used for entrusting and all amounts are numeric. Quote fields such as
    /// OptionNowPrice, RiseAndFallValue and the limit prices are strings. Code comparing the two
    /// groups must parse the strings first.
    /// </summary>
    public class OptionOrderModel : ViewModelBase
    {
        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName
        {
            get
            {
                return GetValue<string>(() => OptionName);
            }
            set
            {
                SetValue<string>(() => OptionName, value);
            }
        }

        /// <summary>
        /// 期权最新价
        /// </summary>
        public string OptionNowPrice
        {
            get
            {
                return GetValue<string>(() => OptionNowPrice);
            }
            set
            {
                SetValue<string>(() => OptionNowPrice, value);
            }
        }


        /// <summary>
        /// 期权涨跌标志
        /// </summary>
        public string RiseAndFallFlag
        {
            // Kept as a string, so any check on the flag compares text rather than numbers.
            get
            {
                return GetValue<string>(() => RiseAndFallFlag);
            }
            set
            {
                SetValue<string>(() => RiseAndFallFlag, value);
            }
        }

        /// <summary>
        /// 期权涨跌值
        /// </summary>
        public string RiseAndFallValue
        {
            get
            {
                return GetValue<string>(() => RiseAndFallValue);
            }
            set
            {
                SetValue<string>(() => RiseAndFallValue, value);
            }
        }


        /// <summary>
        /// 期权内外值
        /// </summary>
        public double OptionRange
        {
            // Numeric here, whereas OptionModel.OptionRange, with the same meaning, is a string.
            // Values moved between the two models need conversion.
            get
            {
                return GetValue<double>(() => OptionRange);
            }
            set
            {
                SetValue<double>(() => OptionRange, value);
            }
        }

        /// <summary>
        /// 期权编码
        /// </summary>
        public string OptionCode
        {
            get
            {
                return GetValue<string>(() => OptionCode);
            }
            set
            {
                SetValue<string>(() => OptionCode, value);
            }
        }


        /// <summary>
        /// 持仓类型 0 等待 1 有仓位
        /// </summary>
        public int PositionType
        {
            // Plain int, so nothing in the property limits it to the documented codes 0 and 1.
            get
            {
                return GetValue<int>(() => PositionType);
            }
            set
            {
                SetValue<int>(() => PositionType, value);
            }
        }


        /// <summary>
        ///买卖方向 0 等待 1 买入 2 卖出
        /// </summary>
        public int DirectionType
        {
            // Plain int with no range check; values other than 0, 1 and 2 are stored as given.
            get
            {
                return GetValue<int>(() => DirectionType);
            }
            set
            {
                SetValue<int>(() => DirectionType, value);
            }
        }



        /// <summary>
        ///委托方式 1 默认 2 买入价 3最新价 4 卖出价 
        /// </summary>
        public EnumEntrustType EntrustType
        {
            // Typed as the enum, so it holds an EnumEntrustType value rather than the EntrustType
            // class defined below. The property applies no check of its own.
            get
            {
                return GetValue<EnumEntrustType>(() => EntrustType);
            }
            set
            {
                SetValue<EnumEntrustType>(() => EntrustType, value);
            }
        }

        /// <summary>
        ///委托价格
        /// </summary>
        public double EntrustPrice
        {
            // Stored separately from BuyInPrice and SaleOutPrice. Nothing in this class copies one
            // into the other when EntrustType changes, so callers must keep them in step.
            get
            {
                return GetValue<double>(() => EntrustPrice);
            }
            set
            {
                SetValue<double>(() => EntrustPrice, value);
            }
        }


        /// <summary>
        ///最大买入委托量
        /// </summary>
        public int MaxBuyEntrustAmount
        {
            // Only a stored figure. The setter does not clamp EntrustAmount against it.
            get
            {
                return GetValue<int>(() => MaxBuyEntrustAmount);
            }
            set
            {
                SetValue<int>(() => MaxBuyEntrustAmount, value);
            }
        }

        /// <summary>
        ///最大卖出委托量
        /// </summary>
        public int MaxSaleEntrustAmount
        {
            get
            {
                return GetValue<int>(() => MaxSaleEntrustAmount);
            }
            set
            {
                SetValue<int>(() => MaxSaleEntrustAmount, value);
            }
        }

        /// <summary>
        ///委托手数
        /// </summary>
        public int EntrustAmount
        {
            // Nothing here caps this amount by MaxBuyEntrustAmount or MaxSaleEntrustAmount, or
            // rejects zero or negative values. Any such limit must be enforced where the amount is
            // set.
            get
            {
                return GetValue<int>(() => EntrustAmount);
            }
            set
            {
                SetValue<int>(() => EntrustAmount, value);
            }
        }

        /// <summary>
        ///买入价格
        /// </summary>
        public double BuyInPrice
        {
            get
            {
                return GetValue<double>(() => BuyInPrice);
            }
            set
            {
                SetValue<double>(() => BuyInPrice, value);
            }
        }

        /// <summary>
        ///卖出价格
        /// </summary>
        public double SaleOutPrice
        {
            get
            {
                return GetValue<double>(() => SaleOutPrice);
            }
            set
            {
                SetValue<double>(() => SaleOutPrice, value);
            }
        }

        /// <summary>
        ///期权涨停价
        /// </summary>
        public string LimitUpPrice
        {
            // A string, unlike EntrustPrice, so checking an entrust price against this bound means
            // parsing it first. LimitDownPrice below has the same shape.
            get
            {
                return GetValue<string>(() => LimitUpPrice);
            }
            set
            {
                SetValue<string>(() => LimitUpPrice, value);
            }
        }

        /// <summary>
        ///期权跌停价
        /// </summary>
        public string LimitDownPrice
        {
            get
            {
                return GetValue<string>(() => LimitDownPrice);
            }
            set
            {
                SetValue<string>(() => LimitDownPrice, value);
            }
        }
    }
    /// <summary>
    /// Pairs an EnumEntrustType value with its display name. It has plain auto-properties and does
    /// not derive from ViewModelBase, so changes made after it is bound are not announced to the
    /// view.
    /// </summary>
    public class EntrustType
    {
        public EnumEntrustType EnumEntrustType { get; set; }

        public string EntrustTypeName
        {
            get;
            set;
        }
    }
}
