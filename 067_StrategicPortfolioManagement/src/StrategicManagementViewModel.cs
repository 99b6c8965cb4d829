using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// The strategies of the option account logged in, each built from its saved records and the
    /// current quotes, whose pushes its legs then follow; opens the one-click buy and close
    /// windows and the delta hedge of the one selected. Reloads whenever an order window or the
    /// trade interface reports a change.
    /// </summary>
    public class StrategicManagementViewModel : ViewModelBase, IHandle<string>
    {
        public static string currentHandleId = "StrategicManagementViewModel";

        public ObservableCollection<StrategicModel> StrategicModels
        {
            get { return GetValue(() => StrategicModels); }
            set { SetValue(() => StrategicModels, value); }
        }

        public StrategicModel SelectedStrategicModel
        {
            get { return GetValue(() => SelectedStrategicModel); }
            set { SetValue(() => SelectedStrategicModel, value); }
        }

        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    UcfContext.EventAggregator.Subscribe(this, currentHandleId);
                    TradeUtility.getInstance().GetEvent(currentHandleId);
                    Load();
                    CommonSecOptionMarketFilter secFilter = new CommonSecOptionMarketFilter { Id = currentHandleId + "_Sec" };
                    secFilter.EventName += UpdateSecTickData;
                    TradeUtility.getInstance().GetAllSecMarket(secFilter);
                });
            }
        }

        public ICommand FillCommand
        {
            get
            {
                return new RelayCommand(() => Open(m =>
                {
                    StrategiesFill window = new StrategiesFill(m);
                    window.strategiesFillViewModel.LoadedCommand.Execute(null);
                    return window;
                }));
            }
        }

        public ICommand PutCommand
        {
            get
            {
                return new RelayCommand(() => Open(m =>
                {
                    StrategiesPut window = new StrategiesPut(m);
                    window.strategiesPutViewModel.LoadedCommand.Execute(null);
                    return window;
                }));
            }
        }

        public ICommand DeltaHedgeCommand
        {
            get { return new RelayCommand(() => Open(m => new DeltaHedge(m))); }
        }

        private void Open(Func<StrategicModel, Window> create)
        {
            if (SelectedStrategicModel == null)
            {
                return;
            }
            Window window = create(SelectedStrategicModel);
            window.Owner = CommonFields.currentMainWindow();
            window.Show();
        }

        public void Load()
        {
            int selected = SelectedStrategicModel?.StrategicNo ?? -1;
            TradeLoginOperator login = CommonFields.currentTradeLoginOperator();
            List<Strategy> strategies = login == null ? new List<Strategy>() : ClientStrategyCRUD.LoadStrategyList(login.OperatorNo);
            StrategicModels = new ObservableCollection<StrategicModel>(strategies.Select(BuildStrategicModel));
            SelectedStrategicModel = StrategicModels.FirstOrDefault(m => m.StrategicNo == selected) ?? StrategicModels.FirstOrDefault();
            CommonOptionMarketFilter optionFilter = new CommonOptionMarketFilter
            {
                Id = currentHandleId,
                Optionlist = StrategicModels.SelectMany(m => m.OpenInterests).Where(l => !l.CollapsedTextBlock).Select(l => l.FuturesContractCode).Distinct().ToList()
            };
            optionFilter.EventName += refreashMarketInfo;
            TradeUtility.getInstance().GetAllOptionMarketByFilter(optionFilter);
        }

        private void refreashMarketInfo(CommonMarketInfo value)
        {
            foreach (OpenInterestModel leg in StrategicModels.SelectMany(m => m.OpenInterests).Where(l => !l.CollapsedTextBlock && l.FuturesContractCode == value.OptionCode))
            {
                ShowQuote(leg, value);
            }
        }

        private void UpdateSecTickData(CommonSecMarketInfo secMarketInfo)
        {
            foreach (OpenInterestModel leg in StrategicModels.SelectMany(m => m.OpenInterests).Where(l => l.CollapsedTextBlock && l.FuturesContractCode == secMarketInfo.stock_code))
            {
                ShowQuote(leg, secMarketInfo);
            }
        }

        private static void ShowQuote(OpenInterestModel leg, CommonMarketInfo market)
        {
            leg.NewPrice = market.LastPrice.ToString("0.0000");
            leg.BuyOnePrice = market.BuyPrice1.ToString("0.0000");
            leg.SellOnePrice = market.SalePrice1.ToString("0.0000");
            leg.PreSquarePrice = market.PreSquarePrice.ToString("0.0000");
        }

        private static void ShowQuote(OpenInterestModel leg, CommonSecMarketInfo sec)
        {
            leg.NewPrice = sec.last_price;
            leg.BuyOnePrice = sec.buy_price1;
            leg.SellOnePrice = sec.sale_price1;
            leg.PreSquarePrice = sec.close_price;
        }

        public void MsgHandle(string value, string srcHandleID = null)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(Load));
        }

        /// <summary>
        /// One leg per strategy record; its held amount is the amount bought or sold less what
        /// the hedge records of the other direction closed.
        /// </summary>
        public static StrategicModel BuildStrategicModel(Strategy strategy)
        {
            List<StrategyRecordHedge> hedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategy.strategy_id);
            ObservableCollection<OpenInterestModel> legs = new ObservableCollection<OpenInterestModel>();
            foreach (StrategyRecord record in ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategy.strategy_id))
            {
                int mirror = record.entrust_bs == 1 ? 2 : 1;
                int closed = hedges.Where(h => h.option_code == record.option_code && h.entrust_bs == mirror).Sum(h => h.choose_hold_amount);
                OpenInterestModel leg = new OpenInterestModel
                {
                    CollapsedTextBlock = record.option_code == record.category_code,
                    FuturesContractCode = record.option_code,
                    FuturesContractName = record.option_name,
                    CategoryCode = record.category_code,
                    CategoryName = record.category_name,
                    OptionMonth = record.option_month,
                    DirectionType = record.entrust_bs.ToString(),
                    ModelType = strategy.strategic_type,
                    TheoryHoldAmount = record.theory_hold_amount,
                    ChooseHoldAmount = record.choose_hold_amount - closed,
                    NewPrice = "--",
                    BuyOnePrice = "--",
                    SellOnePrice = "--",
                    PreSquarePrice = "--",
                    StrikePrice = "0",
                    AmountPerHand = 1
                };
                if (leg.CollapsedTextBlock)
                {
                    CommonSecMarketInfo sec = TradeUtility.getInstance().GetSingleSecMarketInfo(record.option_code);
                    if (sec != null)
                    {
                        ShowQuote(leg, sec);
                    }
                }
                else
                {
                    CommonMarketInfo market = TradeUtility.getInstance().GetSingleMarketInfo(record.option_code);
                    CommonOptionInfo option = TradeUtility.getInstance().GetSingleOptionInfo(record.option_code);
                    leg.OptionType = market.OptionType.ToString();
                    ShowQuote(leg, market);
                    leg.StrikePrice = market.ExercisePrice.ToString("0.000");
                    leg.AmountPerHand = (int)market.AmountPerHand;
                    leg.OptPriceStep = HSWinnerUtils.StringToDouble(option.opt_price_step);
                }
                legs.Add(leg);
            }
            return new StrategicModel
            {
                StrategicNo = strategy.strategy_id,
                StrategicName = strategy.strategy_name,
                OpenInterests = legs
            };
        }
    }
}
