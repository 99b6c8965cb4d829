/*
 * Drives a quick order panel for options. The user picks an underlying, then an expiry month, then
 * a contract from a three-level menu, or receives a contract from other views through the event
 * aggregator, and the view model then subscribes to that contract's quotes. Pushed quotes reach
 * UpdateData, which fills the buy and sell prices by the chosen price type unless one of two flags
 * blocks it: one while the user edits the price, the other while a contract message is being
 * applied. UpdateAvailableAmount recomputes how many lots can be opened or closed after most
 * changes. Submit validates amount and price, asks for confirmation and sends a single limit order
 * through the trade interface.
 */
namespace OptionsTradingInfo
{
    using CommonDataInterfaceCenter;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using QUABERIX.Common.Models;
    using OptionsCommonLibs;
    using OptionInfo = OptionsCommonLibs.OptionInfo;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// 快速下单组件ViewModel
    /// </summary>
    public class PlaceOrderLightlyComponentViewModel : ViewModelBase, IHandle<string>, IHandle<OptionInfo>
    {
        #region 属性
        /// <summary>
        /// 当前选中合约详情
        /// </summary>
        public OptionPlaceOrderModel CurrentOptionPlaceOrderModel
        {
            get
            {
                return GetValue<OptionPlaceOrderModel>(() => CurrentOptionPlaceOrderModel);
            }
            set
            {
                SetValue(() => CurrentOptionPlaceOrderModel, value);
            }
        }
        /// <summary>
        /// 是否开启追单
        /// </summary>
        public Boolean IsEnableTrace
        {
            // Passed to sendEntrust in Submit as its trace argument; the constructor starts it at
            // false.
            get
            {
                return GetValue<Boolean>(() => IsEnableTrace);
            }
            set
            {
                SetValue(() => IsEnableTrace, value);
            }
        }
        /// <summary>
        /// 期权集合
        /// </summary>
        public ObservableCollection<OptionInfo> OptionInfos
        {
            get
            {
                return GetValue<ObservableCollection<OptionInfo>>(() => OptionInfos);
            }
            set
            {
                SetValue(() => OptionInfos, value);
            }
        }

        /// <summary>
        /// 菜单否显示状态
        /// </summary>
        public Boolean IsDisplayCanvas1
        {
            // Shown when the price box gains focus without a preceding arrow click, and hidden
            // when the box loses focus or either arrow is clicked.
            get
            {
                return GetValue<Boolean>(() => IsDisplayCanvas1);
            }
            set
            {
                SetValue(() => IsDisplayCanvas1, value);
            }
        }
        /// <summary>
        /// 期权选择菜单是否显示
        /// </summary>
        public Boolean IsDisplayCanvas2
        {
            // Shown while drilling through the option menu. Hidden when a contract is chosen, when
            // the price box gets focus, or when a string message comes from
            // PlaceOrderLightlyComponent or OptionsTradingView.
            get
            {
                return GetValue<Boolean>(() => IsDisplayCanvas2);
            }
            set
            {
                SetValue(() => IsDisplayCanvas2, value);
            }
        }
        /// <summary>
        /// 委托价格类型
        /// </summary>
        public List<string> EntrustPriceTypes
        {
            get
            {
                // Holds the names of EntrustPriceTypeEnum in declaration order. Index 0 is the
                // default price type, and EntrustPriceTypeSelectionChanged indexes this list with
                // the combo box index.
                return GetValue<List<string>>(() => EntrustPriceTypes);
            }
            set
            {
                SetValue(() => EntrustPriceTypes, value);
            }

        }


        /// <summary>
        /// 查可开查可平
        /// </summary>
        public String QueryAvailableEntrustAmountContent
        {
            // Label of the amount query button: 查可开 while opening, 查可平 while closing, switched by
            // the two position commands.
            get
            {
                return GetValue<String>(() => QueryAvailableEntrustAmountContent);
            }
            set
            {
                SetValue(() => QueryAvailableEntrustAmountContent, value);
            }
        }

        //标记买方卖方输入框是否获得焦点
        private Boolean flag = true;
        //标记是否更新数据
        private Boolean updateDataFlag = true;
        //标记查看单笔委托弹出页面
        private Boolean updateDataFlag_ = true;


        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public PlaceOrderLightlyComponentViewModel()
        {
            // Registers under currentHandleId so that messages addressed to that id reach the two
            // MsgHandle overloads.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            //初始化
            QueryAvailableEntrustAmountContent = "查可开";
            EntrustPriceTypes = Enum.GetNames(typeof(EntrustPriceTypeEnum)).ToList();
            // The starting model has no contract, PositionType 1 (opening, which Submit maps to
            // 'O'), the first price type and an amount of 1, with both order buttons enabled.
            CurrentOptionPlaceOrderModel = new OptionPlaceOrderModel
            {
                HasSelectedOption = false,
                PositionType = 1,
                EntrustPriceType =EntrustPriceTypes[0],
                BusinessAmount = 1,
                MinBusinessAmount = 0,
                BuyInButtonIsEnabled = true,
                SaleOutButtonIsEnabled = true
            };
            IsEnableTrace = false;
        }
        /// <summary>
        /// 初始化合约数据
        /// </summary>
        private void InitOptionInfos()
        {
            // Builds level 1 of the menu, one entry per option underlying. Clearing first keeps
            // entries from an earlier drill-down out of the list. Each type returned by
            // GetOptionType must also be a key of the market security data, because the dictionary
            // indexer is used. A null or empty type list leaves the menu empty.
            if (OptionInfos == null)
            {
                OptionInfos = new ObservableCollection<OptionInfo>();
            }
            OptionInfos.Clear();
            List<String> optionTypes = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionType();
            Dictionary<String, CommonSecMarketInfo> marketSecDatas = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketSecData();
            if (optionTypes != null && optionTypes.Count > 0)
            {
                foreach (String item in optionTypes)
                {
                    // The display text is the security name followed by the code in full-width
                    // brackets. OriginalValue and PrimaryCode both hold the code, so level 1 can
                    // look up its expiry months by it.
                    OptionInfos.Add(new OptionInfo
                    {
                        DisplayPath = marketSecDatas[item].stock_name + "（" + item + "）",
                        OriginalValue = item,
                        PrimaryCode = item,
                        OptionlLevel = 1,
                    });
                }
            }

        }
        /// <summary>
        /// 点击了标的物切换按钮
        /// </summary>
        public ICommand OptionClick
        {
            get
            {
                // Always reopens the menu at level 1, whatever level it showed before.
                return new RelayCommand(() =>
                {
                    InitOptionInfos();
                    IsDisplayCanvas2 = true;
                    UcfContext.EventAggregator.Publish("", false, null, new string[] { PlaceOrderLightlyComponent.currentHandleId });
                });
            }
        }
        /// <summary>
        /// 合约列表选择命令
        /// </summary>
        public ICommand OptionSelectionChanged
        {
            get
            {
                // Each click moves one level down the menu. An underlying (level 1) is replaced by
                // its expiry months (level 2), a month by its contracts (level 3), and a contract
                // fills the order model. OptionInfos is replaced with a new collection at levels 1
                // and 2, so the bound list switches content. A null selection or empty expiry data
                // skips all of this but still recomputes the available amounts.
                return new RelayCommand<OptionInfo>((selectdOptionInfo) =>
                {
                    //处理合约数据
                    Dictionary<String, List<String>> datas = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionDateDic();
                    if (selectdOptionInfo != null && datas != null && datas.Count > 0)
                    {
                        IsDisplayCanvas2 = true;
                        UcfContext.EventAggregator.Publish("", false, null, new string[] { PlaceOrderLightlyComponent.currentHandleId });
                        switch (selectdOptionInfo.OptionlLevel)
                        {
                            //合约到期日
                            case 1:
                                // Sorts this underlying's month list in place inside the
                                // dictionary that GetOptionDateDic returned, so the menu lists
                                // months in string order. Every month must have an entry in
                                // remainingDate.
                                datas[selectdOptionInfo.OriginalValue].Sort();
                                Dictionary<String, String> remainingDate = CommonDataInterfaceCenter.TradeUtility.getInstance().GetRemainingDate(selectdOptionInfo.PrimaryCode);
                                OptionInfos = new ObservableCollection<OptionInfo>();
                                // Each month string is cut into four characters of year and two of
                                // month, so it must be at least six characters long; the remaining
                                // days come from remainingDate. ParentPrimaryCode keeps the
                                // underlying so level 2 can fetch its contracts.
                                datas[selectdOptionInfo.OriginalValue].ForEach(item =>
                                {
                                    //加入到当前合约集合中
                                    OptionInfos.Add(new OptionInfo
                                    {
                                        DisplayPath = item.Substring(0, 4) + "年" + item.Substring(4, 2) + "月（" + remainingDate[item] + "天)",
                                        OriginalValue = item,
                                        PrimaryCode = item,
                                        ParentPrimaryCode = selectdOptionInfo.PrimaryCode,
                                        OptionlLevel = 2
                                    });
                                });
                                break;
                            //合约到期价格
                            case 2:
                                // GetOption is keyed by the underlying and returns contracts
                                // grouped by expiry month. The chosen month's list is ordered by
                                // exercise price and then by name.
                                Dictionary<String, List<CommonOptionInfo>> option = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOption(selectdOptionInfo.ParentPrimaryCode);
                                OptionInfos = new ObservableCollection<OptionInfo>();
                                // Limit prices are reformatted to four decimals and become empty
                                // strings when missing. The price step is kept as a number for the
                                // price box.
                                option[selectdOptionInfo.PrimaryCode].OrderBy(t => t.exercise_price).ThenBy(t => t.option_name).ToList().ForEach(item =>
                                {
                                    OptionInfos.Add(new OptionInfo
                                    {
                                        ExchangeType = item.exchange_type,
                                        DisplayPath = item.option_name,
                                        PrimaryCode = item.option_code,
                                        ParentPrimaryCode = selectdOptionInfo.ParentPrimaryCode,
                                        AmountPerHand = item.amount_per_hand,
                                        OptionlLevel = 3,
                                        OptPriceStep = HSWinnerUtils.StringToDouble(item.opt_price_step),
                                        OptUpPrice = item.opt_up_price != null ? HSWinnerUtils.StringToDouble(item.opt_up_price).ToString("0.0000").PadRight(6, '0') : "",
                                        OptDownPrice = item.opt_down_price != null ? HSWinnerUtils.StringToDouble(item.opt_down_price).ToString("0.0000").PadRight(6, '0') : ""
                                    });
                                });
                                break;
                            //具体的合约
                            case 3:
                                // Choosing a contract closes the menu and resets the amount to 1.
                                // It subscribes to the contract's quotes before announcing it, so
                                // prices begin arriving for the new code.
                                IsDisplayCanvas2 = false;
                                CurrentOptionPlaceOrderModel.HasSelectedOption = true;
                                CurrentOptionPlaceOrderModel.OptionCode = selectdOptionInfo.PrimaryCode;
                                CurrentOptionPlaceOrderModel.OptionName = selectdOptionInfo.DisplayPath;
                                CurrentOptionPlaceOrderModel.AmountPerHand = selectdOptionInfo.AmountPerHand;
                                CurrentOptionPlaceOrderModel.BusinessAmount = 1;
                                CurrentOptionPlaceOrderModel.MinBusinessAmount = 0;
                                CurrentOptionPlaceOrderModel.OptPriceStep = selectdOptionInfo.OptPriceStep;
                                SubscribeLatestMarket(CurrentOptionPlaceOrderModel.OptionCode);
                                // The same OptionInfo goes to the price info component and to the
                                // TPriceOptionTrade handler, with this view model as source. The
                                // status bar gets a QuoteCode built from it.
                                UcfContext.EventAggregator.Publish(selectdOptionInfo, false, currentHandleId, new string[] { PriceInfoComponentViewModel.CurrentHandleId });
                                //单独更新状态栏的合约状态
                                QuoteCode quoteCode = new QuoteCode
                                {
                                    ProdCode = selectdOptionInfo.PrimaryCode,
                                    MarketCode = selectdOptionInfo.ExchangeType.Equals("10") ? "XSHO" : "XSZO"
                                };
                                UcfContext.EventAggregator.Publish(quoteCode, false, currentHandleId, new string[] { "StockAssociatedPage" });
                                UcfContext.EventAggregator.Publish(selectdOptionInfo, false, currentHandleId, new string[] { "TPriceOptionTrade" });
                                break;
                        }
                    }
                    // Runs on every selection, including null ones and menu levels 1 and 2. It
                    // does nothing until a contract has been chosen.
                    UpdateAvailableAmount();
                });
            }
        }


        /// <summary>
        /// 更新买方和卖方的报价
        /// </summary>
        /// <param name="value"></param>
        private void UpdateData(CommonMarketInfo value)
        {
            
            // Quotes pushed by the filter are applied only when both flags are true.
            // updateDataFlag goes false while the user works the price box and returns to true on
            // a new price type, a reset or a contract message. updateDataFlag_ is false only
            // inside MsgHandle(OptionInfo), which applies the cached quote itself.
            if (updateDataFlag&&updateDataFlag_)
            {
                StaticUpdateData(value);
            }

        }
        /// <summary>
        /// Applies one quote to the model without checking the flags, so MsgHandle can call it
        /// directly. The price type decides which quote field feeds each side: 对手价 buys at the
        /// first ask and sells at the first bid, 挂单价 does the reverse, and 最新价 uses the last price
        /// for both. With ask 0.125 and bid 0.124 under 对手价, BuyInPrice becomes "0.1250" and
        /// SaleOutPrice becomes "0.1240".
        /// </summary>
        private void StaticUpdateData(CommonMarketInfo value)
        {
            //根据委托价格类型刷新数据
            switch (CurrentOptionPlaceOrderModel.EntrustPriceType)
            {
                case "对手价":
                    CurrentOptionPlaceOrderModel.BuyInPrice = value.SalePrice1.ToString("0.0000").PadRight(6, '0');
                    CurrentOptionPlaceOrderModel.SaleOutPrice = value.BuyPrice1.ToString("0.0000").PadRight(6, '0');
                    break;
                case "最新价":
                    CurrentOptionPlaceOrderModel.BuyInPrice = value.LastPrice.ToString("0.0000").PadRight(6, '0');
                    CurrentOptionPlaceOrderModel.SaleOutPrice = value.LastPrice.ToString("0.0000").PadRight(6, '0');
                    break;
                case "挂单价":
                    CurrentOptionPlaceOrderModel.BuyInPrice = value.BuyPrice1.ToString("0.0000").PadRight(6, '0');
                    CurrentOptionPlaceOrderModel.SaleOutPrice = value.SalePrice1.ToString("0.0000").PadRight(6, '0');
                    break;
                // Any other price type, including the empty one set after a manual price edit,
                // leaves BuyInPrice and SaleOutPrice as they are. This is how a typed price
                // survives later quotes.
                default:
                    break;
            }

            //设置委托价格
            if (CurrentOptionPlaceOrderModel.BuyInButtonIsEnabled)
            {
                CurrentOptionPlaceOrderModel.EntrustPrice = HSWinnerUtils.StringToDouble(CurrentOptionPlaceOrderModel.BuyInPrice);
            }
            else
            {
                CurrentOptionPlaceOrderModel.EntrustPrice = HSWinnerUtils.StringToDouble(CurrentOptionPlaceOrderModel.SaleOutPrice);
            }


        }
        /// <summary>
        /// 点击查查可开或者查可平
        /// </summary>
        public ICommand QueryAvailableEntrustAmount
        {
            get
            {
                // Lets the user refresh the open or close amounts by hand. The same computation
                // also runs after selection, price and position changes.
                return new RelayCommand(() =>
                {
                    UpdateAvailableAmount();
                });
            }
        }
        /// <summary>
        /// Computes AvailableBuyAmount and AvailableSaleAmount for the chosen contract, and leaves
        /// both untouched while no contract is selected. PositionType 2 reads holdings; any other
        /// value takes the opening path. AmountPerHand is parsed from its string form, as the price
        /// is.
        /// </summary>
        private void UpdateAvailableAmount()
        {
            if (CurrentOptionPlaceOrderModel.HasSelectedOption)
            {
                ITradeInterface trade = CommonDataInterfaceCenter.TradeUtility.getInstance();
                string optionCode = CurrentOptionPlaceOrderModel.OptionCode;
                double amountPerHand = HSWinnerUtils.StringToDouble(CurrentOptionPlaceOrderModel.AmountPerHand);
                if (CurrentOptionPlaceOrderModel.PositionType == 2)
                {
                    // 查可平: a buy closes the obligation (covered) position, a sell the right position.
                    CurrentOptionPlaceOrderModel.AvailableBuyAmount = trade.GetOptionTradeHoldSingle(optionCode, CurrentOptionPlaceOrderModel.IsCovered ? '2' : '1')?.EnableAmount ?? 0;
                    // A holding missing from the trade interface yields 0 through the
                    // null-conditional and null-coalescing operators. The sell side always reads
                    // hold type '0'; the buy side reads '2' when covered and '1' otherwise.
                    CurrentOptionPlaceOrderModel.AvailableSaleAmount = trade.GetOptionTradeHoldSingle(optionCode, '0')?.EnableAmount ?? 0;
                }
                else
                {
                    // 查可开: a buy pays its premium (price × units per hand) out of the available
                    // funds; a covered sell is backed by the available underlying shares. The trade
                    // interface gives no margin for an uncovered sell, so none is offered.
                    CommonOptionAsset asset = trade.GetOptionAsset(currentHandleId).optionAsset;
                    // Worked example: a BuyInPrice of "0.1250" with 10000 units per hand gives a
                    // premium of 1250 per lot. An available balance of 5000 then allows floor(5000
                    // / 1250) = 4 lots. A missing asset, or a premium of zero or less as before
                    // any quote arrives, gives 0.
                    double premium = HSWinnerUtils.StringToDouble(CurrentOptionPlaceOrderModel.BuyInPrice) * amountPerHand;
                    CurrentOptionPlaceOrderModel.AvailableBuyAmount = asset == null || premium <= 0 ? 0 : (int)Math.Floor(asset.EnableBalance / premium);
                    CommonOptionInfo option = trade.GetSingleOptionInfo(optionCode);
                    // For a covered sell, each lot needs AmountPerHand shares of the underlying,
                    // so 25000 available shares at 10000 per hand give 2 lots. An uncovered sell,
                    // an empty underlying code or a non-positive lot size gives 0.
                    CurrentOptionPlaceOrderModel.AvailableSaleAmount = CurrentOptionPlaceOrderModel.IsCovered && !string.IsNullOrEmpty(option?.stock_code) && amountPerHand > 0
                        ? (int)Math.Floor(TradeUtility.getStockInstance().GetStockTradeHoldSingle(option.stock_code).EnableAmount / amountPerHand) : 0;
                }
            }
        }
        /// <summary>
        /// 委托价格的输入框获得焦点的时候
        /// </summary>
        public ICommand HsNumericUpDown1GotFocus
        {
            get
            {
                // Focusing the price box hides the option menu. Unless an arrow was just clicked,
                // it also shows the price-type menu and stops quotes from overwriting the price
                // the user is about to type.
                return new RelayCommand(() =>
                {
                    IsDisplayCanvas2 = false;
                    if (flag)
                    {
                        IsDisplayCanvas1 = true;
                        updateDataFlag = false;
                    }

                });
            }
        }
        /// <summary>
        /// 委托价格的输入框失去焦点的时候
        /// </summary>
        public ICommand HsNumericUpDown1LostFocus
        {
            get
            {
                // Leaving the box hides the price-type menu and rearms flag, so the next focus
                // shows the menu again. Quote updates stay off until a price type is picked, the
                // panel resets or a contract message arrives.
                return new RelayCommand(() =>
                {
                    IsDisplayCanvas1 = false;
                    flag = true;
                });
            }
        }
        /// <summary>
        /// 委托价格的输入框输入减
        /// </summary>
        public ICommand HsNumericUpDown1ValueDecremented
        {
            get
            {
                // Stepping the price with an arrow clears flag, so a focus event from the same
                // click does not reopen the price-type menu. It also stops quote updates so the
                // stepped price stays.
                return new RelayCommand(() =>
                {
                    //这时候不能再改变焦点了
                    flag = false;
                    IsDisplayCanvas1 = false;
                    updateDataFlag = false;
                });
            }
        }
        /// <summary>
        /// 委托价格的输入框输入加
        /// </summary>
        public ICommand HsNumericUpDown1ValueIncremented
        {
            get
            {
                // Mirrors the decrement command, since either arrow is a manual price change.
                return new RelayCommand(() =>
                {
                    //这时候不能再改变焦点了
                    flag = false;
                    IsDisplayCanvas1 = false;
                    updateDataFlag = false;
                });
            }
        }
        /// <summary>
        ///委托价格的输入框值改变的时候
        /// </summary>
        public ICommand HsNumericUpDown1ValueChanged
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Acts only on changes made while updateDataFlag is false; changes made while
                    // quotes are applied are ignored. Clearing the price type makes
                    // StaticUpdateData keep both prices, and both sides take the typed value, so
                    // 0.13 becomes "0.13" for buy and sell. A value of zero or less is ignored.
                    if (updateDataFlag == false && CurrentOptionPlaceOrderModel.EntrustPrice > 0)
                    {
                        //清空委托价格类型
                        CurrentOptionPlaceOrderModel.EntrustPriceType="";
                        //手动改变委托价格，买入价格和卖出价格都初始化
                        CurrentOptionPlaceOrderModel.BuyInPrice = CurrentOptionPlaceOrderModel.EntrustPrice.ToString();
                        CurrentOptionPlaceOrderModel.SaleOutPrice = CurrentOptionPlaceOrderModel.EntrustPrice.ToString();
                        // Recomputes the amounts because the opening amount depends on BuyInPrice.
                        UpdateAvailableAmount();
                    }
                });
            }
        }
        /// <summary>
        /// 选择了委托价格
        /// </summary>
        public ICommand EntrustPriceTypeSelectionChanged
        {
            get
            {
                return new RelayCommand<int>((selectedIndex) =>
                {
                    // An index of -1 means nothing is selected and is ignored. Picking a type
                    // turns quotes back on and resubscribes, so the next quote refills both prices
                    // under the new type.
                    if (selectedIndex > -1)
                    {
                        CurrentOptionPlaceOrderModel.EntrustPriceType = EntrustPriceTypes[selectedIndex];
                        updateDataFlag = true;
                        SubscribeLatestMarket(CurrentOptionPlaceOrderModel.OptionCode);
                        UpdateAvailableAmount();
                    }
                });
            }
        }
        /// <summary>
        /// 点击了开仓，显示查可开
        /// </summary>
        public ICommand OpenPositionChecked
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Opening re-enables both order buttons, which a close-only contract from the
                    // holdings may have disabled.
                    QueryAvailableEntrustAmountContent = "查可开";
                    UpdateAvailableAmount();
                    CurrentOptionPlaceOrderModel.BuyInButtonIsEnabled = true;
                    CurrentOptionPlaceOrderModel.SaleOutButtonIsEnabled = true;
                });
            }
        }
        /// <summary>
        /// 点击了平仓，显示查可平
        /// </summary>
        public ICommand ClosePositionChecked
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Recomputes the amounts for closing; the button states are left as they are.
                    QueryAvailableEntrustAmountContent = "查可平";
                    UpdateAvailableAmount();
                });
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public ICommand Reset
        {
            get
            {
                return new RelayCommand(() =>
                {

                    // Resets the order options to opening, uncovered and not FOK, with the default
                    // price type. The available amounts are recomputed before a new quote arrives,
                    // so the opening amount still uses the previous BuyInPrice.
                    CurrentOptionPlaceOrderModel.PositionType = 1;
                    CurrentOptionPlaceOrderModel.IsCovered = false;
                    CurrentOptionPlaceOrderModel.IsFok = false;
                    CurrentOptionPlaceOrderModel.EntrustPriceType = EntrustPriceTypes[0];                   
                    UpdateAvailableAmount();
                    if (CurrentOptionPlaceOrderModel.HasSelectedOption)
                    {
                        // With a contract selected, quotes are switched back on and resubscribed
                        // so the default price type refills the prices. Without one, the price is
                        // simply cleared.
                        updateDataFlag = true;
                        SubscribeLatestMarket(CurrentOptionPlaceOrderModel.OptionCode);
                        CurrentOptionPlaceOrderModel.BusinessAmount = 1;
                        CurrentOptionPlaceOrderModel.MinBusinessAmount = 0;
                       
                    }
                    else
                    {
                        CurrentOptionPlaceOrderModel.EntrustPrice = 0;
                        CurrentOptionPlaceOrderModel.BusinessAmount = 1;
                        CurrentOptionPlaceOrderModel.MinBusinessAmount = 0;
                    }
                });
            }
        }
        /// <summary>
        /// 买卖点击后委托
        /// </summary>
        public ICommand Submit
        {
            get
            {
                // DirectionType is the command parameter: "1" sends a buy at BuyInPrice and "2" a
                // sell at SaleOutPrice. The checks run in order: a contract must be chosen, the
                // amount must not be zero, and the price must be non-zero. Each failure shows a
                // message and sends nothing.
                return new RelayCommand<String>((DirectionType) =>
                {
                    //判断是否选择了合约
                    if (CurrentOptionPlaceOrderModel.HasSelectedOption)
                    {
                        //判断委托数量是否大于0
                        if (CurrentOptionPlaceOrderModel.BusinessAmount == 0)
                        {
                            HsMessage.Show(CommonFields.currentTradeWindow(), "委托数量必须大于0", HSUCF.WPF.Controls.MessageTypes.Error);
                            return;
                        }
                        //处理委托价格
                        string price = "0";
                        switch (DirectionType)
                        {
                            case "1":
                                price = CurrentOptionPlaceOrderModel.BuyInPrice != null ? CurrentOptionPlaceOrderModel.BuyInPrice : "0";
                                break;
                            case "2":
                                price = CurrentOptionPlaceOrderModel.SaleOutPrice != null ? CurrentOptionPlaceOrderModel.SaleOutPrice : "0";
                                break;
                        }
                        // Any price that reads as zero is rejected here. That is what a null
                        // price, an unknown direction or a zero quote produces.
                        if (HSWinnerUtils.StringToDouble(price) == 0)
                        {
                            HsMessageBox.Show(CommonFields.currentTradeWindow(), "请输入有效的下单价格！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                            return;
                        }
                        //获取当前期权的交易市场
                        Dictionary<String, CommonOptionInfo> optionDatas = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionData();
                        //当前期权的交易市场，不知道为什么，有时候没取到交易市场，这里默认深圳的交易市场为1
                        String exchangeType = "";
                        if (optionDatas.ContainsKey(CurrentOptionPlaceOrderModel.OptionCode))
                        {
                            exchangeType = optionDatas[CurrentOptionPlaceOrderModel.OptionCode].exchange_type;
                        }
                        else
                        {
                            exchangeType = "1";
                        }
                        //下单
                        List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>
                        {
                            new CommonEntrustInfo(
                          CommonFields.currentTradeLoginOperator()==null?"":CommonFields.currentTradeLoginOperator().OperatorNo,
                          CurrentOptionPlaceOrderModel.OptionCode,
                          CurrentOptionPlaceOrderModel.BusinessAmount,
                          HSWinnerUtils.StringToDouble(price),
                          char.Parse(DirectionType),
                          CurrentOptionPlaceOrderModel.PositionType==1?'O':'C',//目前写死只支持单向持仓
                          exchangeType,
                          "single"+CurrentOptionPlaceOrderModel.OptionCode +DirectionType+CurrentOptionPlaceOrderModel.PositionType+ DateTime.Now.ToString("yyMMddHHmmss"),
                          CurrentOptionPlaceOrderModel.IsFok,
                          CurrentOptionPlaceOrderModel.IsCovered?'1':' ',
                          "0"
                          )
                        };
                        // char.Parse in the order above only ever sees "1" or "2", because any
                        // other direction left the price at "0" and returned earlier. The order
                        // reference joins "single", the code, the direction, the position type and
                        // a timestamp to the second. The list holds just this one order.
                        String operatorType = "1".Equals(DirectionType) ? "买" : "卖";
                        String positionType = CurrentOptionPlaceOrderModel.PositionType == 1 ? "开仓" : "平仓";
                        var message = new StringBuilder("合约代码: " + CurrentOptionPlaceOrderModel.OptionName + "\n");
                        message.Append("买卖方向: " + operatorType + "\n");
                        message.Append("操作类别: " + positionType + "\n");
                        message.Append("委托价格: " + price + "\n");
                        message.Append("委托数量: " + CurrentOptionPlaceOrderModel.BusinessAmount + "\n");
                        message.Append("委托方式: 限价委托\n");
                        if ("1".Equals(DirectionType))
                        {
                            // The estimated premium is shown for buys only: 10000 units per hand
                            // at 0.1250 for 2 lots shows 2500.00.
                            double money = HSWinnerUtils.StringToDouble(CurrentOptionPlaceOrderModel.AmountPerHand) * HSWinnerUtils.StringToDouble(price) * CurrentOptionPlaceOrderModel.BusinessAmount;
                            message.Append("预估权利金：" + money.ToString("0.00"));
                        }
                        if (HsMessageBox.Show(CommonFields.currentTradeWindow(), message.ToString(), "下单提示", MessageBoxButton.OKCancel, MessageBoxImage.Asterisk, MessageBoxResult.OK) == MessageBoxResult.OK)
                        {
                            // The order is sent only after OK. The result is keyed by option code;
                            // without an entry for this code, nothing is shown and the order views
                            // are not refreshed. A non-zero ErroNo shows a failure message, and in
                            // either case the OptionOrderView handler gets an empty string.
                            var rlt = CommonDataInterfaceCenter.TradeUtility.getInstance().sendEntrust(commonEntrustInfos, null, IsEnableTrace, "");
                            if (rlt.Count > 0 && rlt.ContainsKey(CurrentOptionPlaceOrderModel.OptionCode))
                            {
                                var data = rlt[CurrentOptionPlaceOrderModel.OptionCode];
                                if (data.ErroNo != 0)
                                {
                                    String str = "以价格 " + price + " " + operatorType + CurrentOptionPlaceOrderModel.OptionName + " " + CurrentOptionPlaceOrderModel.BusinessAmount + "手" + "提交失败！";
                                    HsMessage.Show(CommonFields.currentTradeWindow(), str, HSUCF.WPF.Controls.MessageTypes.Error);
                                }
                                //刷新当日委托和当日成交
                                UcfContext.EventAggregator.Publish("",false,null, new string[] { "OptionOrderView" });
                            }
                        }
                    }
                    else
                    {
                        HsMessageBox.Show(CommonFields.currentTradeWindow(), "请输入下单合约！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
                    }
                });
            }
        }


        //输出对象信息
        public static void PrintInfo(Object obj)
        {

            // Shows an object's state in a message box through reflection. A value type prints its
            // ToString and every public field; any other type prints every public property. obj
            // must not be null, because GetType is called on it.
            Type type = obj.GetType();
            PropertyInfo[] ps = type.GetProperties();
            StringBuilder sb = new StringBuilder(type.Name + ": {");
            if (type.IsValueType)
            {
                //枚举
                sb.Append("\n\t" + obj.ToString());
                foreach (var pi in type.GetFields())
                {
                    sb.Append("\n\t" + pi.Name + ":" + pi.GetValue(obj));
                }
                         
            }
            else
            {
                //类
                foreach (var pi in ps)
                {
                    sb.Append("\n\t" + pi.Name + ":" + pi.GetValue(obj, null));
                }
            }

            sb.Append("\n}");
            HsMessageBox.Show(CommonFields.currentTradeWindow(),sb.ToString());
            return;
        }
        /// <summary>
        /// 获取当前处理器id
        /// </summary>
        public static readonly string currentHandleId = "PlaceOrderLightlyComponentViewModel";
        #region 消息处理
        /// <summary>
        /// 字符串类型的消息处理器
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // Only a message from PlaceOrderLightlyComponent or OptionsTradingView closes the
            // option menu; a message without a source is ignored.
            if(srcHandleID!=null)
            {
                if (srcHandleID.Equals(PlaceOrderLightlyComponent.currentHandleId) || srcHandleID.Equals(OptionsTradingView.currentHandleId))
                {
                    IsDisplayCanvas2 = false;
                }
            }
        }
        /// <summary>
        /// 合约消息处理器
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(OptionInfo selectdOptionInfo, string srcHandleID = null)
        {
            // Takes a contract chosen in another view; messages without a source are ignored.
            // Quote pushes are paused through updateDataFlag_ until the model has been rewritten
            // and the cached quote applied, then resumed before the new subscription.
            if (srcHandleID != null)
            {
                updateDataFlag_ = false;
                IsDisplayCanvas2 = false;
                CurrentOptionPlaceOrderModel.OptionCode = selectdOptionInfo.PrimaryCode;
                CurrentOptionPlaceOrderModel.BusinessAmount = 1;
                CurrentOptionPlaceOrderModel.MinBusinessAmount = 0;
                CurrentOptionPlaceOrderModel.HasSelectedOption = true;
                CurrentOptionPlaceOrderModel.PositionType = 1;//默认开仓
                //单独更新状态栏的合约状态
                if (PlaceOrderLightly.currentHandleId.Equals(srcHandleID)
                    || CurrentDayDealInfo.currentHandleId.Equals(srcHandleID)
                    || CurrentDayEntrustInfo.currentHandleId.Equals(srcHandleID)
                    || CurrentUserHoldInfo.currentHandleId.Equals(srcHandleID)
                    || "TPriceOptionTrade".Equals(srcHandleID)
                    )
                {
                    // A level-1 item from PlaceOrderLightly, or any item from the holdings view,
                    // switches to closing. The holding's direction then leaves only the opposite
                    // order button on: direction "1" enables only selling, "2" only buying, and
                    // anything else leaves the buttons unchanged.
                    if ((PlaceOrderLightly.currentHandleId.Equals(srcHandleID) && "1".Equals(selectdOptionInfo.OptionlLevel.ToString()))
                        || CurrentUserHoldInfo.currentHandleId.Equals(srcHandleID))
                    {
                        //选中的是标的物和持仓查询的合约
                        CurrentOptionPlaceOrderModel.PositionType = 2;

                        switch (selectdOptionInfo.DirectionType)
                        {
                            case "1":
                                CurrentOptionPlaceOrderModel.BuyInButtonIsEnabled = false;
                                CurrentOptionPlaceOrderModel.SaleOutButtonIsEnabled = true;
                                break;
                            case "2":
                                CurrentOptionPlaceOrderModel.BuyInButtonIsEnabled = true;
                                CurrentOptionPlaceOrderModel.SaleOutButtonIsEnabled = false;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Other listed sources open a position. Sources outside the list keep the
                        // opening default set above and skip the option data lookup.
                        CurrentOptionPlaceOrderModel.PositionType = 1;
                    }
                    // The lot size, price step, limits, name and underlying are copied from the
                    // option data into the same OptionInfo before it goes to the price info
                    // component. A code not found there is not forwarded.
                    Dictionary<String, CommonOptionInfo> optionDatas = CommonDataInterfaceCenter.TradeUtility.getInstance().GetOptionData();
                    if (optionDatas.Count > 0 && optionDatas.ContainsKey(CurrentOptionPlaceOrderModel.OptionCode))
                    {
                        var t = optionDatas[CurrentOptionPlaceOrderModel.OptionCode];
                        selectdOptionInfo.ParentPrimaryCode = t.stock_code;
                        selectdOptionInfo.AmountPerHand = t.amount_per_hand;
                        selectdOptionInfo.OptPriceStep = HSWinnerUtils.StringToDouble(t.opt_price_step);
                        selectdOptionInfo.OptUpPrice = t.opt_up_price;
                        selectdOptionInfo.OptDownPrice = t.opt_down_price;
                        selectdOptionInfo.DisplayPath = t.option_name;
                        UcfContext.EventAggregator.Publish(selectdOptionInfo, false, currentHandleId, new string[] { PriceInfoComponentViewModel.CurrentHandleId });
                    }
                }
                // These fields come from the message, possibly enriched above; for a source
                // outside the list they are taken as sent. The amount starts at EnableAmount, so a
                // holding of "3" opens the panel at 3 lots, or at 1 when none is given.
                CurrentOptionPlaceOrderModel.EntrustPriceType = EntrustPriceTypes[0];
                CurrentOptionPlaceOrderModel.OptionName = selectdOptionInfo.DisplayPath;
                CurrentOptionPlaceOrderModel.AmountPerHand = selectdOptionInfo.AmountPerHand;
                CurrentOptionPlaceOrderModel.OptPriceStep = selectdOptionInfo.OptPriceStep;
                CurrentOptionPlaceOrderModel.BusinessAmount = int.Parse(selectdOptionInfo.EnableAmount != null ? selectdOptionInfo.EnableAmount : "1");
                updateDataFlag = true;
                Dictionary<String, CommonMarketInfo> marketDatas = CommonDataInterfaceCenter.TradeUtility.getInstance().GetMarketData();//获取当前期权市场合约集合
                // Applies the cached quote at once instead of waiting for the next push. A code
                // not yet in the market data waits for the subscription below.
                if (marketDatas.ContainsKey(CurrentOptionPlaceOrderModel.OptionCode))
                {
                    StaticUpdateData(marketDatas[CurrentOptionPlaceOrderModel.OptionCode]);
                }
                // Quotes resume only once the model is consistent, and the subscription then keeps
                // them coming for the new code.
                updateDataFlag_ = true;
                SubscribeLatestMarket(CurrentOptionPlaceOrderModel.OptionCode);
            }
        }
        #endregion
        /// <summary>
        /// 订阅最新的报价
        /// </summary>
        /// <param name="OptionCode"></param>
        private void SubscribeLatestMarket(params String[] OptionCodes)
        {
            // Builds a fresh filter under currentHandleId for the given codes. Removing UpdateData
            // before adding it leaves exactly one UpdateData handler on the filter. Every call in
            // this class passes the single current option code.
            CommonOptionMarketFilter filter = new CommonOptionMarketFilter
            {
                Id = currentHandleId,
                Optionlist = OptionCodes.ToList()
            };
            filter.EventName -= UpdateData;
            filter.EventName += UpdateData;
            CommonDataInterfaceCenter.TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);
        }

    }

}
