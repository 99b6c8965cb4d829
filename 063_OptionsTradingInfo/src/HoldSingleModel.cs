/*
 * Holds one position row: option code, name, type, covered property, side, quantity, frozen
 * amount, average open price and profit values. Every field except ExchangeType goes through the
 * inherited GetValue and SetValue helpers, and each accessor passes a lambda that names its own
 * property. ExchangeType is a plain auto-property, so assigning it skips SetValue. All values are
 * strings and are stored as given. Nothing here computes profit and loss or checks the stop line.
 */
using HSUCF.WPF.Core;
using System.Linq.Expressions;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 持仓与组合模型对象
    /// </summary>
    public class HoldSingleModel : ViewModelBase
    {
        /// 市场名称
        public string ExchangeType { get; set;} 

        /// <summary>
        /// 合约代码
        /// </summary>
        public string OptionCode 
        {
            get { return GetValue<string>(()=>OptionCode); }
            set { SetValue<string>(()=>OptionCode,value); }
        }

        /// <summary>
        /// 合约名称  
        /// </summary>  
        public string OptionName 
        {
            get { return GetValue<string>(()=>OptionName); }
            set { SetValue<string>(()=>OptionName,value); }
        }

        /// <summary>
        /// 期权类型  
        /// </summary>  
        public string OptionType
        {
            get { return GetValue<string>(()=>OptionType); }
            set { SetValue<string>(()=>OptionType,value); }
        }

        /// <summary>
        /// 备兑属性  
        /// </summary>  
        public string CoveredProperty
        {
            get { return GetValue<string>(() => CoveredProperty); }
            set { SetValue<string>(() => CoveredProperty, value); }
        }

        /// <summary>
        /// 买卖方向  
        /// </summary>  
        public string BuyOrSale
        {
            get { return GetValue<string>(()=>BuyOrSale); }
            set { SetValue<string>(()=>BuyOrSale,value); }
        }

        /// <summary>
        /// 持仓数量
        /// </summary>
        public string HoldAmount
        {
            // HoldAmount and FrozenEntrust are separate strings, and no available quantity is
            // derived from them here.
            get { return GetValue<string>(()=>HoldAmount); }
            set { SetValue<string>(()=>HoldAmount,value); }
        }

        /// <summary>
        /// 冻结
        /// </summary>
        public string FrozenEntrust
        {
            get { return GetValue<string>(()=>FrozenEntrust); }
            set { SetValue<string>(()=>FrozenEntrust,value); }
        }

        /// <summary>
        /// 开仓均价
        /// </summary>
        public string OpenAveragePrice
        {
            get { return GetValue<string>(()=>OpenAveragePrice); }
            set { SetValue<string>(()=>OpenAveragePrice,value); }
        }
  
        /// <summary>
        /// 持仓盈亏部分
        /// </summary>
        public string SingleProfitAndLoss
        {
            // SingleProfitAndLoss is stored text, not computed from OpenAveragePrice and
            // HoldAmount. A caller must reassign it when prices move.
            get { return GetValue<string>(()=>SingleProfitAndLoss); }
            set { SetValue<string>(()=>SingleProfitAndLoss,value); }
        }
    
        /// <summary>
        /// 止损线/止盈线
        /// </summary>
        public string StopProfitOrLoss
        {
            // StopProfitOrLoss holds a single string for either kind of line. Which one it means
            // is decided by whoever sets it.
            get { return GetValue<string>(()=>StopProfitOrLoss); }
            set { SetValue<string>(()=>StopProfitOrLoss,value); }
        }
    }
}
