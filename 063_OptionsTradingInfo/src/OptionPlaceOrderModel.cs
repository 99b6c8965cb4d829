using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 快速下单: the contract chosen in the order panel and the order being entered.
    /// </summary>
    public class OptionPlaceOrderModel : ViewModelBase
    {
        /// <summary>
        /// 是否已选择合约
        /// </summary>
        public bool HasSelectedOption { get { return GetValue(() => HasSelectedOption); } set { SetValue(() => HasSelectedOption, value); } }

        public string OptionCode { get { return GetValue(() => OptionCode); } set { SetValue(() => OptionCode, value); } }

        public string OptionName { get { return GetValue(() => OptionName); } set { SetValue(() => OptionName, value); } }

        /// <summary>
        /// 合约单位
        /// </summary>
        public string AmountPerHand { get { return GetValue(() => AmountPerHand); } set { SetValue(() => AmountPerHand, value); } }

        /// <summary>
        /// 最小价格变动单位
        /// </summary>
        public double OptPriceStep { get { return GetValue(() => OptPriceStep); } set { SetValue(() => OptPriceStep, value); } }

        /// <summary>
        /// 1 开仓, 2 平仓
        /// </summary>
        public int PositionType { get { return GetValue(() => PositionType); } set { SetValue(() => PositionType, value); } }

        /// <summary>
        /// 委托价格类型, one of EntrustPriceTypeEnum's names; "" once the price is typed by hand.
        /// </summary>
        public string EntrustPriceType { get { return GetValue(() => EntrustPriceType); } set { SetValue(() => EntrustPriceType, value); } }

        public double EntrustPrice { get { return GetValue(() => EntrustPrice); } set { SetValue(() => EntrustPrice, value); } }

        public string BuyInPrice { get { return GetValue(() => BuyInPrice); } set { SetValue(() => BuyInPrice, value); } }

        public string SaleOutPrice { get { return GetValue(() => SaleOutPrice); } set { SetValue(() => SaleOutPrice, value); } }

        /// <summary>
        /// 委托数量 (手)
        /// </summary>
        public int BusinessAmount { get { return GetValue(() => BusinessAmount); } set { SetValue(() => BusinessAmount, value); } }

        public int MinBusinessAmount { get { return GetValue(() => MinBusinessAmount); } set { SetValue(() => MinBusinessAmount, value); } }

        /// <summary>
        /// 可买数量 (查可开/查可平)
        /// </summary>
        public int AvailableBuyAmount { get { return GetValue(() => AvailableBuyAmount); } set { SetValue(() => AvailableBuyAmount, value); } }

        /// <summary>
        /// 可卖数量 (查可开/查可平)
        /// </summary>
        public int AvailableSaleAmount { get { return GetValue(() => AvailableSaleAmount); } set { SetValue(() => AvailableSaleAmount, value); } }

        public bool BuyInButtonIsEnabled { get { return GetValue(() => BuyInButtonIsEnabled); } set { SetValue(() => BuyInButtonIsEnabled, value); } }

        public bool SaleOutButtonIsEnabled { get { return GetValue(() => SaleOutButtonIsEnabled); } set { SetValue(() => SaleOutButtonIsEnabled, value); } }

        /// <summary>
        /// 备兑
        /// </summary>
        public bool IsCovered { get { return GetValue(() => IsCovered); } set { SetValue(() => IsCovered, value); } }

        /// <summary>
        /// 全额成交或撤销
        /// </summary>
        public bool IsFok { get { return GetValue(() => IsFok); } set { SetValue(() => IsFok, value); } }
    }
}
