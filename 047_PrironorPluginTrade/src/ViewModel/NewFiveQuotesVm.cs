/*
 * Drives a five-level quote panel through four observable row collections: five ask rows, five bid
 * rows, one last-price row and one price-limit row. The constructor builds these rows once, and
 * after that only the fields of those row objects are overwritten. A snapshot assigned through
 * CurrentCode or SetCurrentCode is copied into the rows by UpdateQuote. The view model then
 * listens to that snapshot's PropertyChanged, so a later "BSPriceChanged" refreshes the rows and
 * an "HQChanged" blanks them. SetNoneQuotePriceToZero does the blanking, either for whole
 * collections or only for levels the snapshot did not supply. A second group of properties lets
 * the panel be collapsed to a narrow strip and reopened through CloseOpenCmd.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Keys;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 五档行情VM
    /// </summary>
    public class NewFiveQuotesVm : INotifyPropertyChanged
    {
        #region PropertyChangedEventHandler

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// The collections must exist before InitBuySellCollection runs, because it adds the rows
        /// to them. After it returns, every fixed index that UpdateQuote uses exists: 0 to 4 for
        /// bids and asks, and 0 for the other two.
        /// </summary>
        public NewFiveQuotesVm()
        {
            QuoteWidth = 230;
            QuoteHeight = 260;
            QuoteVisibility = Visibility.Visible;
            QuoteWidth = 230;
            CloseOpenTxt = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.QUOTATION_QUOTE_STYLE_CLOSE);
            //注册一个事件
            UcfContext.EventAggregator.Subscribe(this, (string)null);

            AskPrice = new ObservableCollection<BSPrice>();
            BidPrice = new ObservableCollection<BSPrice>();
            LastPx = new ObservableCollection<BSPrice>();
            UDPx = new ObservableCollection<BSPrice>();
            InitBuySellCollection();
        }

        #region 属性

        /// <summary>
        /// Five sell-side rows. UpdateQuote writes the first offer level into index 4 and moves
        /// toward index 0, so any collection assigned here needs at least five rows.
        /// </summary>
        private ObservableCollection<BSPrice> _AskPrice;
        public ObservableCollection<BSPrice> AskPrice
        {
            get { return _AskPrice; }
            set
            {
                 _AskPrice = value; 
                RaisePropertyChanged("AskPrice");
            }
        }

        /// <summary>
        /// Five buy-side rows, filled by UpdateQuote from index 0 upward, one row per bid level.
        /// </summary>
        private ObservableCollection<BSPrice> _BidPrice;
        public ObservableCollection<BSPrice> BidPrice
        {
            get { return _BidPrice; }
            set 
            { 
                _BidPrice = value;
                RaisePropertyChanged("BidPrice");
            }
        }

        /// <summary>
        /// Single row holding the last traded price and amount.
        /// </summary>
        private ObservableCollection<BSPrice> _LastPx;
        
        public ObservableCollection<BSPrice> LastPx
        {
            get { return _LastPx; }
            set 
            { 
                _LastPx = value;
                RaisePropertyChanged("LastPx");
            }
        }
        /// <summary>
        /// Single row that carries the last price plus the upper and lower limit prices.
        /// UpdateQuote sets its Amount to 0 on every update.
        /// </summary>
        private ObservableCollection<BSPrice> _UDPx;

        public ObservableCollection<BSPrice> UDPx
        {
            get { return _UDPx; }
            set
            {
                _UDPx = value;
                RaisePropertyChanged("UDPx");
            }
        }
        /// <summary>
        /// Snapshot currently shown. While it is held, its PropertyChanged is routed to
        /// _CurrentQuotation_PropertyChanged.
        /// </summary>
        private RspQryHQSnapshot _CurrentCode;

        public RspQryHQSnapshot CurrentCode
        {
            get { return _CurrentCode; }
            // The handler moves from the old snapshot to the new one only when the reference
            // changes. The rows, however, are blanked on every assignment and then refilled from
            // the new snapshot, so assigning null leaves every row at zero with an empty code.
            set
            {
                if (_CurrentCode != value)
                {
                    if (_CurrentCode != null)
                    {
                        _CurrentCode.PropertyChanged -= _CurrentQuotation_PropertyChanged;
                    }
                    _CurrentCode = value;
                }
                SetNoneQuotePriceToZero(AskPrice);
                SetNoneQuotePriceToZero(BidPrice);
                SetNoneQuotePriceToZero(LastPx);
                SetNoneQuotePriceToZero(UDPx);
                if (_CurrentCode != null)
                {
                    UpdateQuote(_CurrentCode);
                    _CurrentCode.PropertyChanged += _CurrentQuotation_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// 更新行情
        /// </summary>
        public void SetCurrentCode(RspQryHQSnapshot code)
          {
            // Assigning through the CurrentCode setter already blanks and refills the rows. The
            // blanking below runs after that, and the UpdateQuote call that follows refills them
            // again. Either way the rows end up showing the snapshot, whether or not it changed.
            if (this.CurrentCode != code)
            {
                CurrentCode = code;
                SetNoneQuotePriceToZero(AskPrice);
                SetNoneQuotePriceToZero(BidPrice);
                SetNoneQuotePriceToZero(LastPx);
                SetNoneQuotePriceToZero(UDPx);
            }
            if (this.CurrentCode != null)
            {
                UpdateQuote(this.CurrentCode);
            }
        }

        /// <summary>
        /// 更新行情
        /// </summary>
        /// <param name="quote"></param>
        public void UpdateQuote(RspQryHQSnapshot quote)
        {
            // A snapshot whose Code differs from the one shown is ignored, so a notification from
            // another code cannot overwrite the rows.
            if (quote == null || CurrentCode == null)
            {
                return;
            }

            if (CurrentCode.Code != quote.Code)
            {
                return;
            }

            // For codes the public data service reports as exchange combination codes, only one
            // buy price and amount (BuyPx, BuyAmount) and one sale price and amount (SalePx,
            // SaleAmount) are written, into bid row 0 and ask row 4. The other eight rows keep
            // whatever values they already held.
            if (PublicDataService.GetInstance().IsExchCombCode(quote.Code, ""))
            {
                BidPrice[0].Code = quote.Code;
                BidPrice[0].Timestamp = quote.DataTimestamp;
                BidPrice[0].Price = quote.BuyPx;
                BidPrice[0].Digit = quote.Digits;
                BidPrice[0].Amount = (uint)quote.BuyAmount;
                BidPrice[0].Exchange = quote.ExchangeType;

                AskPrice[4].Code = quote.Code;
                AskPrice[4].Timestamp = quote.DataTimestamp;
                AskPrice[4].Price = quote.SalePx;
                AskPrice[4].Digit = quote.Digits;
                AskPrice[4].Amount = (uint)quote.SaleAmount;
                AskPrice[4].Exchange = quote.ExchangeType;
            }
            else
            {

                // Bid levels are written in order starting at row 0, so BidGrd may hold at most
                // five entries, the number of bid rows.
                int index = 0;
                if (quote.BidGrd!=null)
                {
                  
                    foreach (var bid in quote.BidGrd)
                    {
                        BidPrice[index].Code = quote.Code;
                        BidPrice[index].Timestamp = quote.DataTimestamp;
                        BidPrice[index].Price = bid.EntrustPx;
                        BidPrice[index].Digit = quote.Digits;
                        BidPrice[index].Amount = bid.EntrustCount;
                        BidPrice[index].Exchange = quote.ExchangeType;
                        index++;
                    }

                }
                // Offer levels are written in reverse: the first goes into row 4 and each
                // following level one row higher. With three offers, rows 4, 3 and 2 are filled.
                index = 4;
                if (quote.OfferGrp != null)
                {
                    foreach (var ask in quote.OfferGrp)
                    {
                        AskPrice[index].Code = quote.Code;
                        AskPrice[index].Timestamp = quote.DataTimestamp;
                        AskPrice[index].Price = ask.EntrustPx;
                        AskPrice[index].Digit = quote.Digits;
                        AskPrice[index].Amount = ask.EntrustCount;
                        AskPrice[index].Exchange = quote.ExchangeType;
                        index--;
                    }
                }
              

                // Rows past the supplied depth are blanked. With three bid levels,
                // SetNoneQuotePriceToZero(BidPrice, 3) clears rows 3 and 4. When BidGrd is null,
                // no bid row is cleared.
                if (quote.BidGrd != null && quote.BidGrd.Count < BidPrice.Count)
                {
                    SetNoneQuotePriceToZero(BidPrice, quote.BidGrd.Count);
                }

                // The -1 selects the top-down branch. With three offers, 5 - 3 = 2, so rows 0 and
                // 1 get Price and Amount zeroed, which are exactly the rows the reverse loop left
                // unfilled. Their Code is kept.
                if (quote.OfferGrp != null && quote.OfferGrp.Count < AskPrice.Count)
                {
                    SetNoneQuotePriceToZero(AskPrice, quote.OfferGrp.Count, -1);
                }

            }
            // The last-price row is filled for every code, including combination codes.
            LastPx[0].Code = quote.Code;
            LastPx[0].Timestamp = quote.DataTimestamp;
            LastPx[0].Price = quote.LastPx;
            LastPx[0].Digit = quote.Digits;
            LastPx[0].Amount = (ulong)quote.LastAmount;
            LastPx[0].Exchange = quote.ExchangeType;

                                                                               
            // The limit row reuses the last price as its Price and carries the upper and lower
            // limits in UpPrice and DownPrice.
            UDPx[0].Code = quote.Code;
            UDPx[0].Timestamp = quote.DataTimestamp;
            UDPx[0].Price = quote.LastPx;
            UDPx[0].Digit =quote.Digits;
            UDPx[0].Amount =0;
            UDPx[0].Exchange = quote.ExchangeType;
            UDPx[0].UpPrice = quote.UpPx;
            UDPx[0].DownPrice = quote.DownPx;
        }

        /// <summary>
        /// 如果报价 为0 显示的时候不显示数据
        /// </summary>
        /// <param name="PriceQuote"></param>
        private void SetNoneQuotePriceToZero(ObservableCollection<BSPrice> PriceQuote, int i = 0, int start = 0)
        {
            // With the default arguments, every row from index 0 is blanked. In the forward mode,
            // i is the first row to clear. When start is -1, i is instead the number of filled
            // rows at the bottom, and only the first Count - i rows are cleared.
            if (PriceQuote == null)
            {
                return;
            }
            if (start == -1)
            {
                // The top-down mode zeroes only Price and Amount and leaves Code and the limit
                // prices in place.
                for (int a = 0; a < PriceQuote.Count - i; a++)
                {
                    PriceQuote[a].Price = 0;
                    PriceQuote[a].Amount = 0;

                }
            }
            else
            {
                // The forward mode also empties Code and the limit prices. Timestamp, Digit,
                // Exchange and Label stay as they were.
                while (i < PriceQuote.Count)
                {
                    PriceQuote[i].Code = string.Empty;
                    PriceQuote[i].Price = 0;
                    PriceQuote[i].Amount = 0;
                    PriceQuote[i].UpPrice = 0;
                    PriceQuote[i].DownPrice = 0;
                    i++;
                }
            }


        }

        #endregion

        #region 方法

        /// <summary>
        /// Adds exactly five ask rows, five bid rows and one row each to LastPx and UDPx, each with
        /// a localized label and a zero price. These row objects are reused for the life of the
        /// view model.
        /// </summary>
        private void InitBuySellCollection()
        {


            BSPrice AskItem1 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.CURRENT_COMPLETE_ASK_PRICE1),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice AskItem2 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.CURRENT_COMPLETE_ASK_PRICE2),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice AskItem3 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.CURRENT_COMPLETE_ASK_PRICE3),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice AskItem4 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.CURRENT_COMPLETE_ASK_PRICE4),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice AskItem5 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.CURRENT_COMPLETE_ASK_PRICE5),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            // Ask rows are added in label order, so index 0 carries the PRICE1 label, while
            // UpdateQuote places the first offer level at index 4.
            AskPrice.Add(AskItem1);
            AskPrice.Add(AskItem2);
            AskPrice.Add(AskItem3);
            AskPrice.Add(AskItem4);
            AskPrice.Add(AskItem5);

            BSPrice BidItem1 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.COMMON_BUY_PRICE1),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice BidItem2 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.COMMON_BUY_PRICE2),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice BidItem3 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.COMMON_BUY_PRICE3),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice BidItem4 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.COMMON_BUY_PRICE4),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BSPrice BidItem5 = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.COMMON_BUY_PRICE5),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            BidPrice.Add(BidItem1);
            BidPrice.Add(BidItem2);
            BidPrice.Add(BidItem3);
            BidPrice.Add(BidItem4);
            BidPrice.Add(BidItem5);

            BSPrice lastItem = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.QUOTATION_CURRENT_PRICE),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
            };
            LastPx.Add(lastItem);
            BSPrice udpItem = new BSPrice()
            {
                Label = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.QUOTE_LIMIT),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
                UpPrice = 0,
                DownPrice = 0,
            };
            UDPx.Add(udpItem);
        }
        #endregion




        #region QuoteStyle
        /// <summary>
        /// Changed together with QuoteWidth and CloseOpenTxt by DoCloseBtnChick. A notification is
        /// raised only when the value actually changes.
        /// </summary>
        private Visibility _QuoteVisibility;

        public Visibility QuoteVisibility
        {
            get { return _QuoteVisibility; }
            set
            {
                if (_QuoteVisibility != value)
                {
                    _QuoteVisibility = value;
                    RaisePropertyChanged("QuoteVisibility");
                }
            }
        }
        /// <summary>
        /// 230 while the panel is visible and 16 while it is collapsed.
        /// </summary>
        private double _QuoteWidth;

        public double QuoteWidth
        {
            get { return _QuoteWidth; }
            set 
            {
                if (_QuoteWidth != value)
                {
                    _QuoteWidth = value;
                    RaisePropertyChanged("QuoteWidth");
                }
            }
        }

        //quote height
        private double _QuoteHeight;

        /// <summary>
        /// Set to 260 in the constructor and not changed anywhere else in this class.
        /// </summary>
        public double QuoteHeight
        {
            get { return _QuoteHeight; }
            set
            {
                if (_QuoteHeight != value)
                {
                    _QuoteHeight = value;
                    RaisePropertyChanged("QuoteHeight");
                }
            }
        }

        /// <summary>
        /// Button caption: the close text while the panel is visible and the open text while it is
        /// collapsed.
        /// </summary>
        private string _CloseOpenTxt;

        public string CloseOpenTxt
        {
            get { return _CloseOpenTxt; }
            set 
            { 
                _CloseOpenTxt = value;
                RaisePropertyChanged("CloseOpenTxt");
            }
        }

        /// <summary>
        /// Each read creates a new RelayCommand around DoCloseBtnChick. The command holds no state,
        /// so every toggle decides from the current QuoteVisibility.
        /// </summary>
        public ICommand CloseOpenCmd
        {
            get
            {
                return new RelayCommand(DoCloseBtnChick);
            }
        }
        #endregion
        #region Event


        /// <summary>
        /// A sender that is not an RspQryHQSnapshot casts to null, and UpdateQuote then returns
        /// without changing anything. "HQChanged" blanks all four collections without refilling
        /// them. Any other property name is ignored.
        /// </summary>
        private void _CurrentQuotation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "BSPriceChanged")
            { 
                var currentQuote=sender as RspQryHQSnapshot;
                UpdateQuote(currentQuote);
            }
            else if (e.PropertyName == "HQChanged")
            {
                SetNoneQuotePriceToZero(AskPrice);
                SetNoneQuotePriceToZero(BidPrice);
                SetNoneQuotePriceToZero(LastPx);
                SetNoneQuotePriceToZero(UDPx);
            }
        }
        /// <summary>
        /// Flips between visible (width 230, close caption) and collapsed (width 16, open caption).
        /// Both branches set all three properties, so width, visibility and caption stay in step.
        /// </summary>
        private void DoCloseBtnChick()
        {
            if (QuoteVisibility == Visibility.Visible)
            {
                QuoteVisibility = Visibility.Collapsed;
                QuoteWidth = 16;
                CloseOpenTxt = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.QUOTATION_QUOTE_STYLE_OPEN);
   
            }
            else
            {
                QuoteVisibility = Visibility.Visible;
                QuoteWidth = 230;
                CloseOpenTxt = ResourceUtility.LoadString(Prironor.DataModel.Language.Language.QUOTATION_QUOTE_STYLE_CLOSE);
            }
    
        }
        #endregion
    }
}
