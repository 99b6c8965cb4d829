/*
 * One row of the price-volume distribution: a price level with its total, buy, sell and tie
 * volumes, drawing ratios, formatted text and direction. Like the owning view model, each property
 * keeps its value through the GetValue/SetValue pair of ViewModelBase; LastPrice is the only plain
 * field. Nothing in the class computes one member from another, so Amount, StrAmount, Rate, the
 * ratios and BuyProportion have to be set consistently by whoever fills the row.
 */
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    public class PriceVolumeItem : ViewModelBase
    {
        public int Index
        {
            get { return GetValue(() => Index); }
            set { SetValue(() => Index, value); }
        }

        public string Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }
        /// <summary>
        /// Numeric price kept beside the string Price as a public field, so it is not stored
        /// through SetValue and cannot be a binding target.
        /// </summary>
        public decimal LastPrice;

        public long Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }
        public string StrAmount
        {
            get { return GetValue(() => StrAmount); }
            set { SetValue(() => StrAmount, value); }
        }

        public string Rate
        {
            get { return GetValue(() => Rate); }
            set { SetValue(() => Rate, value); }
        }

        /// <summary>
        /// 卖数量
        /// </summary>
        public long SellAmount
        {
            get { return GetValue(() => SellAmount); }
            set { SetValue(() => SellAmount, value); }
        }


        /// <summary>
        /// 买数量
        /// </summary>
        public long BuyAmount
        {
            get { return GetValue(() => BuyAmount); }
            set { SetValue(() => BuyAmount, value); }
        }

        /// <summary>
        /// 平价数量
        /// </summary>
        public long TieAmount
        {
            get { return GetValue(() => TieAmount); }
            set { SetValue(() => TieAmount, value); }
        }

        /// <summary>
        /// 买数量比例，绘制使用
        /// </summary>
        public double BuyAmountRatio
        {
            // Stored as given; the row does not derive it from BuyAmount, so a change to BuyAmount
            // leaves this ratio unchanged.
            get { return GetValue(() => BuyAmountRatio); }
            set { SetValue(() => BuyAmountRatio, value); }
        }
        /// <summary>
        /// 卖数量比例，绘制使用
        /// </summary>
        public double SellAmountRatio
        {
            get { return GetValue(() => SellAmountRatio); }
            set { SetValue(() => SellAmountRatio, value); }
        }
        /// <summary>
        /// 内外比
        /// </summary>
        public string BuyProportion
        {
            get { return GetValue(() => BuyProportion); }
            set { SetValue(() => BuyProportion, value); }
        }

        public RiseDirection State
        {
            get { return GetValue(() => State); }
            set { SetValue(() => State, value); }
        }
        public bool IsCurrentPrice
        {
            // A flag independent of Price; nothing here compares Price with a current price to set
            // it.
            get { return GetValue(() => IsCurrentPrice); }
            set { SetValue(() => IsCurrentPrice, value); }
        }
    }
}
