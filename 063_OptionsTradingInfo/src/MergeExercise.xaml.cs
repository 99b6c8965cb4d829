/*
 * Drives the combined exercise form, which pairs one call holding with one put holding, and keeps
 * it in step with MergeExerciseViewModel. When a holding row or a merge entrust row gets focus,
 * the matching holdings are found. The call or put side of the form is then filled from them, and
 * MaxAmount is recomputed as the smaller of the two available amounts. The control subscribes to
 * the event aggregator under its own id. String messages "Call" or "Put" move focus to the
 * matching hidden textbox, and int messages set the exercise amount spinner. Losing focus on those
 * textboxes publishes "Call" or "Put" back to the view model.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace OptionsTradingInfo
{
    /// <summary>
    /// MergeExercise.xaml 的交互逻辑
    /// </summary>
    public partial class MergeExercise : UserControl, IHandle<string>,IHandle<int>
    {
        /// <summary>
        /// Created once in the constructor and also used as DataContext; every form update goes
        /// through it.
        /// </summary>
        private readonly MergeExerciseViewModel mergeExerciseViewModel;

        /// <summary>
        /// Id used both to subscribe this control and as the sender id on messages it publishes.
        /// </summary>
        public static readonly string currentHandleId = "MergeExercise";

        public MergeExercise()
        {
            InitializeComponent();
            this.mergeExerciseViewModel = new MergeExerciseViewModel();
            this.DataContext = this.mergeExerciseViewModel;
            // Subscribing after DataContext is set means that any message this control handles
            // already finds the view model in place.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
        }

        /// <summary>
        /// Values other than "Call" and "Put" are ignored.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            switch(value)
            {
                case "Call":
                    this.CallCollapsedTextbox.Focus();
                    break;
                case "Put":
                    this.PutCollapsedTextbox.Focus();
                    break;
                default:
                    break;
            }
        }

        private void CallCollapsedTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Tells the view model which side's input was just left, using the same "Call"/"Put"
            // strings that MsgHandle accepts.
            UcfContext.EventAggregator.Publish("Call",false, currentHandleId, MergeExerciseViewModel.currentHandleId);
        }

        private void PutCollapsedTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Publish("Put",false,currentHandleId,MergeExerciseViewModel.currentHandleId);
        }

        /// <summary>
        /// A row model under the focused element is used directly. Otherwise, with rows present and
        /// nothing selected, the first row fills the form.
        /// </summary>
        private void HoldTotalDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            object dataContext = element.DataContext;
            HoldTotalModel holdTotalModel = null;
            if (dataContext != null && dataContext is HoldTotalModel)
            {
                holdTotalModel = (HoldTotalModel)dataContext;
                GenerateForm(holdTotalModel);
            }
            else
            {
                HsDataGrid holdTotalList = sender as HsDataGrid;
                if (holdTotalList.Items.Count > 0 && holdTotalList.SelectedItem == null)
                {
                    holdTotalModel = holdTotalList.Items[0] as HoldTotalModel;
                    GenerateForm(holdTotalModel);
                }
            }
        }

        private void MergeRightEntrustDataGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            object dataContext = element.DataContext;
            // A merge entrust row names a call code and a put code. Each is matched to its holding
            // by OptionCode, using the first match in HoldTotalColletcion.
            if (dataContext != null && dataContext is MergeRightEntrustModel mergeRightEntrustModel)
            {
                HoldTotalModel callHoldTotalModel = this.mergeExerciseViewModel.HoldTotalColletcion.ToList().Find(item => {
                    return item.OptionCode.Equals(mergeRightEntrustModel.CallOptionCode);
                });
                HoldTotalModel putHoldTotalModel = this.mergeExerciseViewModel.HoldTotalColletcion.ToList().Find(item => {
                    return item.OptionCode.Equals(mergeRightEntrustModel.PutOptionCode);
                });

                // Call fields are set here and again inside GenerateForm with the same values.
                // GenerateForm also sets ExchangeType and MaxAmount.
                this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionCode = callHoldTotalModel.OptionCode;
                this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionName =
                    callHoldTotalModel.OptionName + (callHoldTotalModel.StockCode.Equals("510300") ? " 沪" : "");
                this.mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount = callHoldTotalModel.AvailableAmount;
                GenerateForm(callHoldTotalModel);

                // The put side is filled after the call side, so the MaxAmount left at the end is
                // the one the put branch computes from both amounts.
                this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionCode = putHoldTotalModel.OptionCode;
                this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionName =
                    putHoldTotalModel.OptionName + (putHoldTotalModel.StockCode.Equals("510300") ? " 沪" : "");
                this.mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount = putHoldTotalModel.AvailableAmount;
                GenerateForm(putHoldTotalModel);
            }
            else
            {
                // Nothing selected in a non-empty grid: the first entrust row is treated as the
                // chosen one.
                HsDataGrid rightEntrust = sender as HsDataGrid;
                if (rightEntrust.Items.Count > 0 && rightEntrust.SelectedItem == null)
                {
                    MergeRightEntrustModel mergeRightEntrustModel_ = rightEntrust.Items[0] as MergeRightEntrustModel;
                    HoldTotalModel callHoldTotalModel_ = this.mergeExerciseViewModel.HoldTotalColletcion.ToList().Find(item => {
                        return item.OptionCode.Equals(mergeRightEntrustModel_.CallOptionCode);
                    });
                    HoldTotalModel putHoldTotalModel_ = this.mergeExerciseViewModel.HoldTotalColletcion.ToList().Find(item => {
                        return item.OptionCode.Equals(mergeRightEntrustModel_.PutOptionCode);
                    });

                    this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionCode = callHoldTotalModel_.OptionCode;
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionName =
                        callHoldTotalModel_.OptionName + (callHoldTotalModel_.StockCode.Equals("510300") ? " 沪" : "");
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount = callHoldTotalModel_.AvailableAmount;
                    GenerateForm(callHoldTotalModel_);

                    this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionCode = putHoldTotalModel_.OptionCode;
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionName =
                        putHoldTotalModel_.OptionName + (putHoldTotalModel_.StockCode.Equals("510300") ? " 沪" : "");
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount = putHoldTotalModel_.AvailableAmount;
                    GenerateForm(putHoldTotalModel_);
                }
            }
        }

        /// <summary>
        /// 选择持仓后填写认购或认沽行权表单（合约代码、名称、可用数量）；
        /// 最大行权数量取认购、认沽可用数量中的较小值，另一方可用数量为空或为0时为0。
        /// </summary>
        private void GenerateForm(HoldTotalModel holdTotalModel)
        {
            
            // The side is chosen from the text of OptionType. A holding of any other type leaves
            // both sides and MaxAmount unchanged.
            switch (holdTotalModel.OptionType)
            {
                case "认购":
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.ExchangeType = holdTotalModel.ExchangeType;
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount = holdTotalModel.AvailableAmount;
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionCode = holdTotalModel.OptionCode;
                    this.mergeExerciseViewModel.SelectedCallExerciseModel.SelectedOptionName =
                        holdTotalModel.OptionName + (holdTotalModel.StockCode.Equals("510300") ? " 沪" : "");
                    // MaxAmount is "0" while the put side has no usable amount. Example: call 30,
                    // put "" gives "0"; call 30, put 20 gives "20".
                    if (mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount == null ||
                        mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount == ""||
                        mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount == "0")
                    {
                        this.mergeExerciseViewModel.MaxAmount = "0";
                    }
                    else if (int.Parse(mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount) < int.Parse(mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount))
                    {
                        this.mergeExerciseViewModel.MaxAmount = mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount;
                    }
                    else
                    {
                        this.mergeExerciseViewModel.MaxAmount = mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount;
                    }
                    break;
                case "认沽":
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.ExchangeType = holdTotalModel.ExchangeType;
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount = holdTotalModel.AvailableAmount;
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionCode = holdTotalModel.OptionCode;
                    this.mergeExerciseViewModel.SelectedPutExerciseModel.SelectedOptionName =
                        holdTotalModel.OptionName + (holdTotalModel.StockCode.Equals("510300") ? " 沪" : "");
                    // This mirrors the call branch with the roles swapped. Example: put 15, call
                    // 40 gives MaxAmount "15"; call "0" gives "0".
                    if (mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount == null ||
                        mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount == ""||
                        mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount == "0")
                    {
                        this.mergeExerciseViewModel.MaxAmount = "0";
                    }
                    else if (int.Parse(mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount) < int.Parse(mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount))
                    {
                        this.mergeExerciseViewModel.MaxAmount = mergeExerciseViewModel.SelectedPutExerciseModel.EnableAmount;
                    }
                    else
                    {
                        this.mergeExerciseViewModel.MaxAmount = mergeExerciseViewModel.SelectedCallExerciseModel.EnableAmount;
                    }
                    break;
                default:
                    break;
            }

            // The spinner is reset from the view model's Amount after every form update, whichever
            // branch ran.
            this.ExerciseAmount.Value = this.mergeExerciseViewModel.Amount;
        }

        /// <summary>
        /// Lets another component push an exercise amount straight into the spinner, bypassing the
        /// view model.
        /// </summary>
        public void MsgHandle(int value, string srcHandleID = null)
        {
            this.ExerciseAmount.Value = value;
        }

        /// <summary>
        /// A click that lands on the Border itself, rather than its CheckBox child, flips the
        /// checkbox. The handler reads IsChecked.Value, so the box must hold true or false.
        /// </summary>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource is Border border)
            {
                if (border.Child is CheckBox checkBox)
                {
                    checkBox.IsChecked = !(checkBox.IsChecked.Value);
                }
            }
        }
    }
}
