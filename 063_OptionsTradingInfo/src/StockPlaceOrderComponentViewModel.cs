/*
 * Drives an order-entry form for buying or selling one security chosen from a list. The
 * constructor builds that list from the codes TradeUtility returns and their cached market
 * snapshots, selects the first one and subscribes to a live quote feed. InitForm is the shared
 * step: it refreshes the suggested price for the chosen quote type and copies the selected code
 * into the form model. A selection made in the combo box is also published to the price panel,
 * while a code arriving through MsgHandle only updates this form. A manual-price flag, set when
 * the price box gains focus, stops feed updates from overwriting a typed price; Submit confirms
 * the order in a dialog, sends it and reports a failed result.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.DataModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace OptionsTradingInfo
{
    /// <summary>
    /// Implements IHandle&lt;string&gt; so the event aggregator can deliver stock codes to
    /// MsgHandle under currentHandleId.
    /// </summary>
    public class StockPlaceOrderComponentViewModel : ViewModelBase, IHandle<string>
    {
        #region properties

        /// <summary>
        /// Form state that every command reads and writes: code, quote type, price text and
        /// quantities. InitForm, ResetForm and the focus commands change its fields in place rather
        /// than replacing the object.
        /// </summary>
        public StockPlaceOrderComponentModel CurrentStockPlaceOrderComponentModel
        {
            get
            {
                return GetValue<StockPlaceOrderComponentModel>(() => CurrentStockPlaceOrderComponentModel);
            }
            set
            {
                SetValue<StockPlaceOrderComponentModel>(() => CurrentStockPlaceOrderComponentModel, value);
            }
        }

        public List<string> ShareholderCodes
        {
            get
            {
                return GetValue<List<string>>(() => ShareholderCodes);
            }
            set
            {
                SetValue<List<string>>(() => ShareholderCodes, value);
            }
        }

        /// <summary>
        /// Item source for the quote-type list, filled once in the constructor.
        /// </summary>
        public List<string> EntrustPriceTypes
        {
            get
            {
                return GetValue<List<string>>(() => EntrustPriceTypes);
            }
            set
            {
                SetValue<List<string>>(() => EntrustPriceTypes, value);
            }
        }

        /// <summary>
        /// Filled once in the constructor, in the order GetOptionType returns the codes; the index
        /// passed to ETFSelectionChanged is an index into this collection.
        /// </summary>
        public ObservableCollection<StockComboBoxModel> StockComboBoxModels
        {
            get
            {
                return GetValue<ObservableCollection<StockComboBoxModel>>(() => StockComboBoxModels);
            }
            set
            {
                SetValue<ObservableCollection<StockComboBoxModel>>(() => StockComboBoxModels, value);
            }
        }

        /// <summary>
        /// The security the form works on; UpdateSecTickData ignores quotes for any other code, and
        /// Submit takes the exchange type and name from this item.
        /// </summary>
        public StockComboBoxModel SelectedStockComboBoxModel
        {
            get
            {
                return GetValue<StockComboBoxModel>(() => SelectedStockComboBoxModel);
            }
            set
            {
                SetValue<StockComboBoxModel>(() => SelectedStockComboBoxModel, value);
            }
        }

        /// <summary>
        /// 区分是买还是卖 默认是买 1: 买入， 2:卖出
        /// </summary>
        public char EntrustBs = '1';

        #endregion properties

        #region construct

        public StockPlaceOrderComponentViewModel()
        {
          
            // Registering under currentHandleId names this component as the source in InitForm's
            // publish and lets other components address MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            // Quote types are the enum's member names, but InitForm's switch compares against
            // literal strings, so a renamed enum member would no longer match a case.
            EntrustPriceTypes = Enum.GetNames(typeof(StockEntrustPriceTypeEnum)).ToList();
            // Starts in opposite-price mode with quantity 100; StockCode and PurchasePrice are
            // filled by InitForm below.
            CurrentStockPlaceOrderComponentModel = new StockPlaceOrderComponentModel
            {
                ShareholderCode = "",
                StockCode = "",
                EntrustPriceType = "对手价",
                PurchasePrice = "",
                MaxAvailableQuantity = 111,
                PurchaseQuantity = 100
            };

            StockComboBoxModels = new ObservableCollection<StockComboBoxModel>();
            Dictionary<string, CommonSecMarketInfo> resultMap = TradeUtility.getInstance().GetMarketSecData();
            // Each code from GetOptionType must be a key in the snapshot map, otherwise the
            // indexer throws KeyNotFoundException and construction fails.
            TradeUtility.getInstance().GetOptionType().ForEach(item =>
            {
                CommonSecMarketInfo info = resultMap[item];
                // DisplayValue is the name followed by the code in parentheses; the last and best
                // prices are converted to doubles, while the up and down limits are stored as
                // received.
                StockComboBoxModels.Add(new StockComboBoxModel
                {
                    DisplayValue = info.stock_name + "(" + info.stock_code + ")",
                    StockCode = info.stock_code,
                    StockName = info.stock_name,
                    LastPrice = HSWinnerUtils.StringToDouble(info.last_price),
                    BuyPrice1 = HSWinnerUtils.StringToDouble(info.buy_price1),
                    SalePrice1 = HSWinnerUtils.StringToDouble(info.sale_price1),
                    //涨跌范围
                    OptUpPrice = info.opt_up_price,
                    OptDownPrice = info.opt_down_price,
                    ExchangeType = info.exchange_type
                });
            });

            // Indexing 0 throws if GetOptionType returned no codes; InitForm is called with false,
            // so the price panel is not told about this initial selection.
            SelectedStockComboBoxModel = StockComboBoxModels[0];
            InitForm(resultMap[SelectedStockComboBoxModel.StockCode], false);
                 
            var commonFilter = new CommonSecOptionMarketFilter()
            {
                Id = currentHandleId
            };
            // Removing the handler before adding it keeps a single registration of
            // UpdateSecTickData on this filter.
            commonFilter.EventName -= new CommonSecMarketInfoReceivedHander(UpdateSecTickData);
            commonFilter.EventName += new CommonSecMarketInfoReceivedHander(UpdateSecTickData);
         
            // From here on, quotes arrive through UpdateSecTickData.
            TradeUtility.getInstance().GetAllSecMarket(commonFilter);
        }

        /// <summary>
        /// 行情更新
        /// </summary>
        /// <param name="secMarketInfo"></param>
        private void UpdateSecTickData(CommonSecMarketInfo secMarketInfo)
        {
            // Only quotes for the selected code refresh the form; quotes for every other code are
            // ignored.
            if (secMarketInfo.stock_code.Equals(SelectedStockComboBoxModel.StockCode))
            {
                InitForm(secMarketInfo, false);
            }
        }

        #endregion construct

        #region private method

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="commonSecMarketInfo"></param>
        /// <param name="flag">是否要主动推送订阅消息</param>
        private void InitForm(CommonSecMarketInfo commonSecMarketInfo, bool flag)
        {
            // Prices are padded to at least five characters: "0.5" becomes "0.500", "1" gets a
            // point and becomes "1.000", and "12.345" is left as is.
            string szsj = commonSecMarketInfo.sale_price1.Contains(".") ? commonSecMarketInfo.sale_price1.PadRight(5, '0') : (commonSecMarketInfo.sale_price1 + ".").PadRight(5, '0');
            string mrsj = commonSecMarketInfo.buy_price1.Contains(".") ? commonSecMarketInfo.buy_price1.PadRight(5, '0') : (commonSecMarketInfo.buy_price1 + ".").PadRight(5, '0');
            string lastPrice = commonSecMarketInfo.last_price.Contains(".") ? commonSecMarketInfo.last_price.PadRight(5, '0') : (commonSecMarketInfo.last_price + ".").PadRight(5, '0');

            // Skipped while the user is typing a price (the flag set by PurchasePriceGotFocus) and
            // in limit-price mode, so a typed price survives feed updates.
            if (purchasePriceFlag == false && !(CurrentStockPlaceOrderComponentModel.EntrustPriceType == "限价"))
            {
                // For opposite price, buying (EntrustBs '1') takes sale_price1 and selling takes
                // buy_price1; queue price does the reverse. Any other type leaves the price
                // unchanged.
                switch (CurrentStockPlaceOrderComponentModel.EntrustPriceType)
                {
                    case "对手价":
                        CurrentStockPlaceOrderComponentModel.PurchasePrice = EntrustBs == '1' ? szsj : mrsj;
                        break;
                    case "最新价":
                        CurrentStockPlaceOrderComponentModel.PurchasePrice = lastPrice;
                        break;
                    case "挂单价":
                        CurrentStockPlaceOrderComponentModel.PurchasePrice = EntrustBs == '1' ? mrsj : szsj;
                        break;
                }
            }
            // Runs on every call, even when the price was left alone.
            CurrentStockPlaceOrderComponentModel.StockCode = SelectedStockComboBoxModel.StockCode;

            if (flag)
            {
                // Only ETFSelectionChanged passes true; MsgHandle and feed updates pass false, so
                // a code that arrived from elsewhere is not published back.
                UcfContext.EventAggregator.Publish(SelectedStockComboBoxModel.StockCode, true, currentHandleId,StockPriceInfoComponentViewModel.CurrentHandleId);
            }
        }

        #endregion

        #region IHandle<string> implement

        public static readonly string currentHandleId = "StockPlaceOrderComponentViewModel";

        /// <summary>
        /// Handles a code pushed through the event aggregator. It clears the manual-price flag and
        /// returns to opposite-price mode before recomputing, so any typed price is replaced.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            purchasePriceFlag = false;
            // Single throws if no item, or more than one item, has this code.
            SelectedStockComboBoxModel = StockComboBoxModels.Single(item => item.StockCode.Equals(value));
            CurrentStockPlaceOrderComponentModel.EntrustPriceType = "对手价";
            Dictionary<string, CommonSecMarketInfo> resultMap = TradeUtility.getInstance().GetMarketSecData();
            CommonSecMarketInfo info = resultMap[value];
            InitForm(info, false);
        }
        
        #endregion

        #region command

        public ICommand ETFSelectionChanged
        {
            get
            {
                // The argument is the combo box's selected index; -1, meaning nothing is selected,
                // is ignored.
                return new RelayCommand<int>(selectedIndex =>
                {
                    if (selectedIndex > -1)
                    {
                        SelectedStockComboBoxModel = StockComboBoxModels[selectedIndex];
                        CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetMarketSecData()[SelectedStockComboBoxModel.StockCode];
                        InitForm(commonSecMarketInfo, true);
                    }

                }
                );
            }
        }

        public ICommand TypeSelectionChanged
        {
            get
            {
                return new RelayCommand<int>(selectedIndex =>
                {
                    // Recomputes the price for the newly chosen quote type; the index is used only
                    // for the -1 check.
                    if (selectedIndex > -1 && SelectedStockComboBoxModel.StockCode != "")
                    {
                        CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetMarketSecData()[SelectedStockComboBoxModel.StockCode];
                        InitForm(commonSecMarketInfo, false);
                    }

                }
                );
            }
        }
 

        public ICommand ResetForm
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        // Unlike InitForm, the reset price is always the last price, even though
                        // the type is set back to opposite price.
                        SelectedStockComboBoxModel = StockComboBoxModels[0];
                        CurrentStockPlaceOrderComponentModel.EntrustPriceType = "对手价";
                        CurrentStockPlaceOrderComponentModel.PurchaseQuantity = 100;
                        CommonSecMarketInfo commonSecMarketInfo = TradeUtility.getInstance().GetMarketSecData()[SelectedStockComboBoxModel.StockCode];
                        string szsj = commonSecMarketInfo.last_price.Contains(".") ? commonSecMarketInfo.last_price.PadRight(5, '0') : (commonSecMarketInfo.last_price + ".").PadRight(5, '0');
                        CurrentStockPlaceOrderComponentModel.PurchasePrice = szsj;
                        CurrentStockPlaceOrderComponentModel.StockCode = SelectedStockComboBoxModel.StockCode;
                    }
                );
            }
        }

        public ICommand Submit
        {
            get
            {
                // The lambda parameter EntrustBs shadows the field, so the direction comes from
                // the command parameter; '1' is treated as buy and any other char as sell.
                return new  RelayCommand<char>( EntrustBs =>
                    {
                        StringBuilder sb = new StringBuilder();

                        string bsFlag = EntrustBs.Equals('1') ? "买入" : "卖出";
                        sb.Append("买卖方向: " + bsFlag + "\n");
                        sb.Append("证券代码: " + CurrentStockPlaceOrderComponentModel.StockCode + "\n");
                        sb.Append("报价方式: " + CurrentStockPlaceOrderComponentModel.EntrustPriceType + "\n");
                        sb.Append(bsFlag + "价格: " + CurrentStockPlaceOrderComponentModel.PurchasePrice + "\n");
                        sb.Append(bsFlag + "数量: " + CurrentStockPlaceOrderComponentModel.PurchaseQuantity + "\n");
                        // Cancel is the default button, and the order is sent only on OK.
                        MessageBoxResult  result = HsMessageBox.Show(CommonFields.currentTradeWindow(), sb.ToString(), bsFlag + "提示",
                            MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.Cancel);

                        if (result == MessageBoxResult.OK)
                        {
                            CommonEntrustInfo commonEntrustInfo = new CommonEntrustInfo()
                                                                      {
                                                                           
                                AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                                OptionCode = CurrentStockPlaceOrderComponentModel.StockCode,
                                EntrustAmount = CurrentStockPlaceOrderComponentModel.PurchaseQuantity,
                                EntrustPrice = HSWinnerUtils.StringToDouble(CurrentStockPlaceOrderComponentModel.PurchasePrice),
                                EntrustBs = EntrustBs,
                                ExchangeType = SelectedStockComboBoxModel.ExchangeType
                            };

                            // PurchasePrice is text, so it is parsed back to a double for the
                            // order.
                            Dictionary<string, CommonEntrustReturn> resultMap = TradeUtility.getStockInstance().SendEntrust(commonEntrustInfo);
                            
                           // The result map is keyed by security code. Only a non-zero ErroNo for
                           // this code produces a message; a successful submission shows nothing.
                           if (resultMap.Count > 0 && resultMap.ContainsKey(CurrentStockPlaceOrderComponentModel.StockCode))
                           {
                               CommonEntrustReturn commonEntrustReturn = resultMap[CurrentStockPlaceOrderComponentModel.StockCode];
                               string displayResult = "以价格 " + CurrentStockPlaceOrderComponentModel.PurchasePrice + " " + bsFlag + SelectedStockComboBoxModel.StockName + " " + CurrentStockPlaceOrderComponentModel.PurchaseQuantity;
                               if (commonEntrustReturn.ErroNo != 0)
                               {
                                   displayResult += "提交失败！";
                                   HsMessage.Show(CommonFields.currentTradeWindow(), displayResult, MessageTypes.错误, null, WindowStartupLocation.CenterOwner);
                               }
                           }

                        }
                    }
                    
                );
            }
        }

        public ICommand ChangePurchaseQuantity
        {
            get
            {
                return new RelayCommand<double>(num =>
                    {
                        // num is a fraction of the maximum: with MaxAvailableQuantity 111 and num
                        // 0.5, the product 55.5 is floored to 55.
                        CurrentStockPlaceOrderComponentModel.PurchaseQuantity =
                            int.Parse(
                                Math.Floor(CurrentStockPlaceOrderComponentModel.MaxAvailableQuantity * (num)).ToString());
                    }
                    );
            }
        }

        public ICommand PurchasePriceUpdated
        {
            get
            {
                return new RelayCommand(() => { });
            }
        }
        /// <summary>
        /// 购买价格输入框，获得焦点
        /// </summary>
        public ICommand PurchasePriceGotFocus
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        // Focus on the price box switches to limit price and sets the flag, so
                        // InitForm stops writing the price.
                        purchasePriceFlag = true;
                        CurrentStockPlaceOrderComponentModel.EntrustPriceType = "限价";
                    }
                    );
            }
        }
        /// <summary>
        /// 购买价格输入框，失去焦点
        /// </summary>
        public ICommand PurchasePriceLostFocus
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        // Only the flag is cleared. The type stays limit price, and that alone
                        // still keeps InitForm from overwriting the price.
                        purchasePriceFlag = false;                       
                    }
                    );
            }
        }

        /// <summary>
        /// 此标志表示购买价格手动改变
        /// </summary>
        private bool purchasePriceFlag = false;
        #endregion
    }
}
