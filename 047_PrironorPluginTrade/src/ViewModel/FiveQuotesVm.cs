/*
 * Keeps a five-level bid/ask display, a last-price row and a limit-price row in step with the
 * currently selected market snapshot. The constructor subscribes to the event aggregator, builds
 * fixed rows (five ask, five bid, one last, one limit) and takes the selection already held by the
 * order-entry view model. After that, a TradeHQCode message or a direct assignment switches
 * CurCode, whose setter moves the change subscription to the new snapshot and refills the rows
 * through SetQuote. Rows are written in place rather than replaced, so bound views keep the same
 * objects. Clicking a price row or a limit price publishes a BSPrice back onto the aggregator.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prironor.Plugin.Trade.Model;
using System.Collections.ObjectModel;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core.Services;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Common.Utilities;
using System;
namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 五档行情视图
    /// </summary>
    public class FiveQuotesVm : INotifyPropertyChanged, IHandle<TradeHQCode>
    {

        #region PropertyChanged INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性改变通知
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FiveQuotesVm()
        {
            //订阅事件总线上订阅的消息
            UcfContext.EventAggregator.Subscribe(this);
            AskPrice = new ObservableCollection<BSPrice>();
            BidPrice = new ObservableCollection<BSPrice>();
            LastPx = new ObservableCollection<BSPrice>();
            UDPx = new ObservableCollection<BSPrice>();

            // Fills each collection with its placeholder rows. This has to come before the CurCode
            // assignment below, because the setter calls SetQuote, which writes to indices 0
            // through 4 without adding rows.
            ClearDatas();
            // Starts from whatever product the order-entry view model already has selected, so a
            // selection made before this view model existed is shown at once.
            CurCode = OrderInsertWinVm.GetInstance().SelectedCode;
        }

        /// <summary>
        /// Backing field for CurCode; the setter keeps this view model subscribed to
        /// PropertyChanged of exactly this snapshot object.
        /// </summary>
        private RspQryHQSnapshot _CurCod =null;
        [MethodImpl(MethodImplOptions.NoInlining)]
        void curCode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs only for notifications from the snapshot held in _CurCod. A change named
            // lan_359 re-reads the whole snapshot into the rows. A change named lan_362 resets
            // every row through Clear with default arguments, which keeps labels but blanks code,
            // price, amount and limit prices. Other property names are ignored.
            if (e.PropertyName == "lan_359")
            {
                var quote = sender as RspQryHQSnapshot;
                SetQuote(quote);
            }
            else if (e.PropertyName == "lan_362")
            {
                Clear(AskPrice);
                Clear(BidPrice);
                Clear(LastPx);
                Clear(UDPx);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~FiveQuotesVm()
        {
            // Removes this instance from the aggregator subscription made in the constructor.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 当前选中的product
        /// </summary>
        public RspQryHQSnapshot CurCode
        {
            get
            {
                return _CurCod;
            }
            set
            {
                if (_CurCod != value)
                {
                    // Detaches from the old snapshot first, so its later changes can no longer
                    // rewrite the rows once a different product is selected.
                    if (_CurCod != null)
                    {
                        _CurCod.PropertyChanged -= new PropertyChangedEventHandler(curCode_PropertyChanged);
                    }
                    _CurCod = value;

                    // Blanks all rows before filling, so values from the previous product do not
                    // remain in slots the new snapshot does not cover. A null value leaves the
                    // rows blank.
                    Clear(AskPrice);
                    Clear(BidPrice);
                    Clear(LastPx);
                    Clear(UDPx);

                    if (_CurCod != null)
                    {
                        // _CurCod is already assigned here, so SetQuote's code comparison passes
                        // for this snapshot.
                        SetQuote(CurCode);
                        _CurCod.PropertyChanged += new PropertyChangedEventHandler(curCode_PropertyChanged);
                    }
                }
            }

        }

        public ObservableCollection<BSPrice> _AskPrice;
        /// <summary>
        /// 委卖价
        /// </summary>
        public ObservableCollection<BSPrice> AskPrice
        {
            get { return _AskPrice; }
            set
            {
                _AskPrice = value;
                this.RaisePropertyChanged("lan_314");
            }
        }

        private ObservableCollection<BSPrice> _BidPrice;
        /// <summary>
        /// 委买价
        /// </summary>
        public ObservableCollection<BSPrice> BidPrice
        {
            get { return _BidPrice; }
            set
            {
                _BidPrice = value;
                this.RaisePropertyChanged("lan_315");
            }
        }

        private ObservableCollection<BSPrice> _LastPx;
        /// <summary>
        /// 最新成交价
        /// </summary>
        public ObservableCollection<BSPrice> LastPx
        {
            get { return _LastPx; }
            set
            {
                _LastPx = value;
                this.RaisePropertyChanged("lan_410");
            }
        }

        private ObservableCollection<BSPrice> _UDPx;
        /// <summary>
        /// 涨跌停
        /// </summary>
        public ObservableCollection<BSPrice> UDPx
        {
            get { return _UDPx; }
            set
            {
                _UDPx = value;
                this.RaisePropertyChanged("lan_337");
            }
        }


        /// <summary>
        /// 设置产品的行情
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetQuote(RspQryHQSnapshot quote)
        {
            // Only the selected product may write to the rows. A null snapshot, no selection, or a
            // snapshot whose Code differs from CurCode.Code leaves everything unchanged, so
            // HQSnapshotRecv can be fed snapshots for any product.
            if (quote == null || CurCode == null)
            {
                return;
            }
            if (CurCode.Code != quote.Code)
            {
                return;
            }

            // For codes that IsExchCombCode reports true, only one bid and one ask are filled,
            // from BuyPx/BuyAmount and SalePx/SaleAmount. They go into bid slot 0 and ask slot 4,
            // the same slots the first grid entries occupy in the other branch. The remaining
            // eight slots keep what they had, which is blank right after a product switch.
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
                // Bid levels fill upward from index 0 in grid order, one row per entry. The grid
                // must not hold more entries than BidPrice has rows.
                int start = 0;
                if (quote.BidGrd != null)
                {
                    foreach (FiveRangeHQ tmpFive in quote.BidGrd)
                    {
                        BidPrice[start].Code = quote.Code;
                        BidPrice[start].Timestamp = quote.DataTimestamp;
                        BidPrice[start].Price = tmpFive.EntrustPx;
                        BidPrice[start].Digit = quote.Digits;
                        BidPrice[start].Amount = tmpFive.EntrustCount;
                        BidPrice[start].Exchange = quote.ExchangeType;

                        start++;
                    }
                }

                // Ask levels fill from index 4 toward 0, so the first offer entry lands in the
                // last ask row. With three offer entries, indices 4, 3 and 2 are written.
                start = 4;
                if (quote.OfferGrp != null)
                {
                    foreach (FiveRangeHQ tmpFive in quote.OfferGrp)
                    {
                        AskPrice[start].Code = quote.Code;
                        AskPrice[start].Timestamp = quote.DataTimestamp;
                        AskPrice[start].Price = tmpFive.EntrustPx;
                        AskPrice[start].Digit = quote.Digits;
                        AskPrice[start].Amount = tmpFive.EntrustCount;
                        AskPrice[start].Exchange = quote.ExchangeType;

                        start--;
                    }
                }

                // Blanks the bid rows past the last filled one. With three bid entries,
                // Clear(BidPrice, 3) resets indices 3 and 4. A null grid leaves the rows as they
                // were.
                if (quote.BidGrd != null && quote.BidGrd.Count < BidPrice.Count)
                    Clear(BidPrice, quote.BidGrd.Count);

                // Ask rows were filled from the end, so the leftover rows are at the front. Flag
                // -1 makes Clear reset indices 0 through Count - start - 1. For example, three
                // entries give 5 - 3 = 2, so indices 0 and 1 are reset (price and amount only).
                if (quote.OfferGrp != null && quote.OfferGrp.Count < AskPrice.Count)
                    Clear(AskPrice, quote.OfferGrp.Count, -1); 
            }

            // The last-price row is refreshed for every accepted snapshot, in both branches.
            LastPx[0].Code = quote.Code;
            LastPx[0].Timestamp = quote.DataTimestamp;
            LastPx[0].Price = quote.LastPx;
            LastPx[0].Digit = quote.Digits;
            LastPx[0].Amount = (ulong)quote.LastAmount;
            LastPx[0].Exchange = quote.ExchangeType;

            // The limit row carries the last price as its Price with amount 0, while UpPrice and
            // DownPrice hold the snapshot's limit prices.
            UDPx[0].Code = quote.Code;
            UDPx[0].Timestamp = quote.DataTimestamp;
            UDPx[0].Price = quote.LastPx;
            UDPx[0].Digit = quote.Digits;
            UDPx[0].Amount = 0;
            UDPx[0].Exchange = quote.ExchangeType;
            UDPx[0].UpPrice = quote.UpPx;
            UDPx[0].DownPrice = quote.DownPx;
        }
        /// <summary>
        /// 五档价格的单击事件,单击价格在快速下单时,带出合同单价相应字段
        /// </summary>
        public ICommand BPCLickCommand
        {
            get
            {
                // A new RelayCommand is built on each read of this property. The parameter is
                // expected to be a BSPrice row, which is published unchanged to subscribers of
                // BSPrice messages.
                return new RelayCommand<object>((obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }

                    BSPrice fiveRangeBSin = obj as BSPrice;
                    UcfContext.EventAggregator.Publish(fiveRangeBSin);
                });
            }
        }

        /// <summary>
        /// 涨跌停价格的单击命令,单击价格在快速下单时,带出合同单价相应字段
        /// </summary>
        public ICommand UDPriceCommand
        {
            get
            {
                return new RelayCommand<string>((obj) =>
                {
                    if (string.IsNullOrEmpty(obj))
                    {
                        return;
                    }

                    BSPrice PricerL = new BSPrice()
                    {
                        Label = ResourceUtility.LoadString("lan_337"),
                        Price = 0,
                        Amount = 0,
                        Code = string.Empty,
                        Exchange = string.Empty,
                        UpPrice = 0,
                        DownPrice = 0
                    };
                    PricerL.Price = Convert.ToDouble(obj);
                    UcfContext.EventAggregator.Publish(PricerL);
                });
            }
        }

        /// <summary>
        /// 接收现货数据信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HQSnapshotRecv(RspQryHQSnapshot value)
        {
            // All filtering happens in SetQuote: snapshots for other products are dropped there.
            SetQuote(value);
        }
        /// <summary>
        /// 选中产品改变的事件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MsgHandle(TradeHQCode value, string srcHandleID = null)
        {
            // Compares by reference. Re-sending the same snapshot object does nothing, while a
            // different object, even for the same code, goes through the setter, which clears and
            // refills the rows; the following SetQuote then applies the same snapshot once more. A
            // null HQ blanks all rows.
            if (CurCode != value.HQ)
            {
                CurCode = value.HQ;
                SetQuote(value.HQ);
            }
        }

        #region 私有方法

        /// <summary>
        /// 更改个数,清空后面的记录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Clear(ObservableCollection<BSPrice> result, int start = 0, int flag = 0)
        {
            // A null collection is ignored.
            if (result == null)
                return;

            //start为0的时候表示大于有效值得全update(清空数据)
            //start>0的时候表示大于有效值得清空数据
            //flag=-1的时候 表示清空start之前的数据

            if (flag == -1)
            {
                // Flag -1 walks from the front and resets the first Count - start rows. It zeroes
                // price and amount but keeps code and limit prices.
                for (int i = 0; i < result.Count - start; i++)
                {
                    result[i].Price = 0;
                    result[i].Amount = 0;
                }
            }
            else
            {
                // Otherwise resets from start to the end, so start 0 blanks the whole collection.
                // Label and Exchange are not touched here, so rows keep their captions.
                for (int i = start; i < result.Count; i++)
                {
                    result[i].Code = string.Empty;
                    result[i].Price = 0;
                    result[i].Amount = 0;
                    result[i].UpPrice = 0;
                    result[i].DownPrice = 0;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearDatas()
        {
            // Builds the fixed rows once, each labelled from a resource key. The order of the Add
            // calls decides which index, and so which caption, each SetQuote write lands on.
            // Reordering them changes which label shows which level.
            var askP0 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_312"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var askP1 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_311"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var askP2 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_310"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var askP3 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_309"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var askP4 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_308"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            AskPrice.Add(askP0);
            AskPrice.Add(askP1);
            AskPrice.Add(askP2);
            AskPrice.Add(askP3);
            AskPrice.Add(askP4);

            var bidP0 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_313"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var bidP1 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_314"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var bidP2 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_315"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var bidP3 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_316"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            var bidP4 = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_317"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            BidPrice.Add(bidP0);
            BidPrice.Add(bidP1);
            BidPrice.Add(bidP2);
            BidPrice.Add(bidP3);
            BidPrice.Add(bidP4);

            // LastPx and UDPx each hold a single row at index 0, which SetQuote writes directly.
            var lastPx = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_410"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty
            };
            LastPx.Add(lastPx);
            var udpx = new BSPrice()
            {
                Label = ResourceUtility.LoadString("lan_337"),
                Price = 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
                UpPrice = 0,
                DownPrice = 0
            };
            UDPx.Add(udpx);
        }
        #endregion
    }
}
