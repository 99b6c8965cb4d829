/*
 * Code-behind for a WPF control where the user picks a held option position to exercise. Focusing
 * a row in the holdings grid or the entrust grid finds the matching holding and copies its code,
 * name and available amount into the view model's selected exercise model. It then rebuilds that
 * model's option-info list from the trade utility's option lookup. The control talks to
 * RegularExerciseViewModel through the event aggregator under its own handle ID: a string message
 * moves focus to a hidden textbox, an int message sets the exercise amount, and leaving that
 * textbox publishes back to the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    /// <summary>
    /// RegularExercise.xaml 的交互逻辑
    /// </summary>
    public partial class RegularExercise : UserControl , IHandle<string>, IHandle<int>
    {
        private readonly RegularExerciseViewModel regularExerciseViewModel;

        /// <summary>
        /// The type name is used both to subscribe to messages and as the source ID when publishing
        /// to the view model.
        /// </summary>
        public static readonly string currentHandleId = typeof(RegularExercise).Name;
        
        public RegularExercise()
        {
            InitializeComponent();
            regularExerciseViewModel = new RegularExerciseViewModel();
            DataContext = regularExerciseViewModel;
            // Registers this instance under currentHandleId so that both MsgHandle overloads
            // receive messages addressed to that ID.
            UcfContext.EventAggregator.Subscribe(this,currentHandleId);
        }

        public void MsgHandle(string value, string srcHandleID = null)
        {
            // The string payload is ignored; any string message just moves focus here, and the
            // later loss of focus triggers the publish in CollapsedTextbox_LostFocus.
            CollapsedTextbox.Focus();
        }
        /// <summary>
        /// CollapsedTextbox失去焦点，发消息给RegularExerciseViewModel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CollapsedTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Sends an empty string and false from this control's ID to the view model's ID.
            UcfContext.EventAggregator.Publish("", false, currentHandleId,RegularExerciseViewModel.currentHandleId);
        }

        private void HoldTotalDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the element that actually took focus, such as a cell, and its
            // DataContext is the row item it is bound to.
            var item = ((FrameworkElement)e.OriginalSource).DataContext;
            if (item != null && item is HoldTotalModel)
            {
                var model_ = (HoldTotalModel)item;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionCode = model_.OptionCode;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionName = model_.OptionName;
                regularExerciseViewModel.SelectedExerciseModel.EnableAmount = model_.AvailableAmount;
                GenerateOptionInfos(model_);
                return;
            }
            // Reached when focus landed on something not bound to a HoldTotalModel, such as the
            // grid itself; if no row is selected yet, the first row is used.
            HsDataGrid HsDataGrid_ = sender as HsDataGrid;
            //Load的时候没有得到焦点，没有触发item的DataContext事件，所以特殊处理
            if (HsDataGrid_.Items.Count > 0 && HsDataGrid_.SelectedItem == null)
            {
                HoldTotalModel HoldTotalModel_ = HsDataGrid_.Items[0] as HoldTotalModel;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionCode = HoldTotalModel_.OptionCode;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionName = HoldTotalModel_.OptionName;
                regularExerciseViewModel.SelectedExerciseModel.EnableAmount = HoldTotalModel_.AvailableAmount;
                GenerateOptionInfos(HoldTotalModel_);
            }
        }

        private void OptionRoghtEntrustDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            var item = ((FrameworkElement)e.OriginalSource).DataContext;
            if (item != null && item is OptionRightEntrustModel)
            {
                var model_ = (OptionRightEntrustModel)item;
                // Entrust rows are mapped back to the holding with the same option code, because
                // GenerateOptionInfos needs the holding's StockCode, ExerciseDateInt and NewPrice.
                // If no holding matches, the current selection is left unchanged.
                var model = regularExerciseViewModel.HoldTotalColletcion.ToList().Find(item1 => { return (item1.OptionCode).Equals(model_.OptionCode); });
                if (model == null) return;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionCode = model.OptionCode;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionName = model.OptionName;
                regularExerciseViewModel.SelectedExerciseModel.EnableAmount = model.AvailableAmount;
                GenerateOptionInfos(model);
                return;
            }
            HsDataGrid HsDataGrid_ = sender as HsDataGrid;
            //Load的时候没有得到焦点，没有触发item的DataContext事件，所以特殊处理
            if (HsDataGrid_.Items.Count > 0 && HsDataGrid_.SelectedItem == null)
            {
                OptionRightEntrustModel OptionRightEntrustModel_ = HsDataGrid_.Items[0] as OptionRightEntrustModel;
                // Same fallback as in the holdings grid: the first entrust row is looked up among
                // the holdings by option code.
                var HoldTotalModel_ = regularExerciseViewModel.HoldTotalColletcion.ToList().Find(item1 => { return (item1.OptionCode).Equals(OptionRightEntrustModel_.OptionCode); });
                if (HoldTotalModel_ == null) return;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionCode = HoldTotalModel_.OptionCode;
                regularExerciseViewModel.SelectedExerciseModel.SelectedOptionName = HoldTotalModel_.OptionName;
                regularExerciseViewModel.SelectedExerciseModel.EnableAmount = HoldTotalModel_.AvailableAmount;
                GenerateOptionInfos(HoldTotalModel_);
            }
        }

        /// <summary>
        /// 根据持仓生成OptionInfo集合，OptionlLevel固定为3，并刷新行权数量
        /// </summary>
        /// <param name="holdTotalModel"></param>
        private void GenerateOptionInfos(HoldTotalModel holdTotalModel)
        {
            // The lookup is a dictionary keyed by exercise date as a string, so the holding's
            // integer date is converted with ToString before indexing.
            var optionInfoDics = TradeUtility.getInstance().GetOption(holdTotalModel.StockCode);
            // A new collection replaces the old one, so it holds only the entry for the holding
            // selected most recently.
            regularExerciseViewModel.SelectedExerciseModel.OptionInfos = new System.Collections.ObjectModel.ObservableCollection<OptionInfo>();

            var result = optionInfoDics[holdTotalModel.ExerciseDateInt.ToString()].ToList().Find(item => item.option_code == holdTotalModel.OptionCode);

            regularExerciseViewModel.SelectedExerciseModel.OptionInfos.Add(
                  new OptionInfo
                  {
                      ExchangeType = result.exchange_type,
                      DisplayPath = result.option_name,
                      PrimaryCode = result.option_code,
                      ParentPrimaryCode = holdTotalModel.StockCode,
                      AmountPerHand = result.amount_per_hand,
                      OptionlLevel = 3,
                      EnableAmount = holdTotalModel.AvailableAmount,
                      StockCode = result.stock_code,
                      StockName = result.stock_name,
                      ExercisePrice = result.exercise_price,
                      NewPrice = holdTotalModel.NewPrice
                  });
            // After the list is rebuilt, the amount box is synced with the model's current Amount.
            ExerciseAmount.Value = regularExerciseViewModel.SelectedExerciseModel.Amount;
        }


        public void MsgHandle(int value, string srcHandleID = null)
        {
            // An int message writes the value straight into the amount box without going through
            // the view model.
            ExerciseAmount.Value = value;
        }

        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the Border's padding toggles its child CheckBox, which makes the whole
            // border act as a hit area. A click on the CheckBox itself has a different
            // OriginalSource and is left to the CheckBox. A null IsChecked stays null, because
            // negating a nullable bool keeps null.
            Border borderPanel = e.OriginalSource as Border;
            if (borderPanel != null)
            {
                var checkBox = borderPanel.Child as CheckBox;
                if (checkBox != null)
                    checkBox.IsChecked = !checkBox.IsChecked;
            }
        }
    }
}
