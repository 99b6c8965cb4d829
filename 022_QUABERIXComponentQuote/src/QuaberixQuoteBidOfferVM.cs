/*
 * Holds the display state of one bid or offer row: price, amount, their difference, the brushes
 * and backgrounds that colour them, and flags for worth changes and order points. Most properties
 * go through ViewModelBase's GetValue and SetValue, keyed by the property named in the lambda.
 * AmountDiff and BidOfferInfo are plain auto-properties and do not use that store.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// QuaberixQuoteBidOfferVM
    /// </summary>     
    public class QuaberixQuoteBidOfferVM : ViewModelBase
    {
        /// <summary>
        /// 委托价格定价方式
        /// </summary>
        public PricePostionMode PricePostionMode
        {
            get
            {
                return GetValue(() => PricePostionMode);
            }
            set
            {
                SetValue(() => PricePostionMode, value);
            }
        }

        public string Index
        {
            get {  return GetValue(()=>Index);}
            set {  SetValue(()=>Index,value);}
        }
        public string Price
        {
            get {  return GetValue(()=>Price);}
            set {  SetValue(()=>Price,value);}
        }

        public SolidColorBrush PriceBrush
        {
            get {  return GetValue(()=>PriceBrush);}
            set {  SetValue(()=>PriceBrush,value);}
        }
        public string Amount
        {
            get {  return GetValue(()=>Amount);}
            set {  SetValue(()=>Amount,value);}
        }
        /// <summary>
        /// Amount is a string and AmountNumber a long, and nothing in this class keeps the two in
        /// step.
        /// </summary>
        public long AmountNumber
        {
            get { return GetValue(() => AmountNumber); }
            set { SetValue(() => AmountNumber, value); }
        }

        public SolidColorBrush AmountBrush
        {
            get {  return GetValue(()=>AmountBrush);}
            set {  SetValue(()=>AmountBrush,value);}
        }
        public long AmountDiff { get; set; }
        public string PriceAmountDiff
        {
            get {  return GetValue(()=>PriceAmountDiff);}
            set {  SetValue(()=>PriceAmountDiff,value);}
        }

        public SolidColorBrush PriceAmountDiffBrush
        {
            get {  return GetValue(()=>PriceAmountDiffBrush);}
            set {  SetValue(()=>PriceAmountDiffBrush,value);}
        }
        public BidOfferInfo BidOfferInfo { get; set; }

        public SolidColorBrush RowBackGroundColor
        {
            get {  return GetValue(()=>RowBackGroundColor);}
            set {  SetValue(()=>RowBackGroundColor,value);}
        }

        /// <summary>
        /// RemindBackground is typed Brush rather than SolidColorBrush like the other brush
        /// properties, so any kind of brush can be assigned.
        /// </summary>
        public Brush RemindBackground
        {
            get { return GetValue(() => RemindBackground); }
            set { SetValue(() => RemindBackground, value); }
        }

        public bool IsWorthChanged
        {
            get { return GetValue(() => IsWorthChanged); }
            set { SetValue(() => IsWorthChanged, value); }
        }
        public bool IsOrderPoint
        {
            get {  return GetValue(()=>IsOrderPoint);}
            set {  SetValue(()=>IsOrderPoint,value);}
        }


        /// <summary>
        /// DealModel and PricePostionMode use the same DealDirection and PricePostionMode types as
        /// OrderPoint's DealMode and PricePostionMode.
        /// </summary>
        public DealDirection DealModel
        {
            get { return GetValue(() => DealModel); }
            set { SetValue(() => DealModel, value); }
        }
        
    } 
}
