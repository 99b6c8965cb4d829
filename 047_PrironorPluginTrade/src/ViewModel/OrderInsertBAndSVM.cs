/*
 * Builds and sends a paired order from one order form: a buy leg and a sell leg on the same
 * selected contract. Both legs share the price, the amount and the request id, and each has its
 * own open/close flag, hedge flag, combo-shift setting and bound account. Entrust fills both
 * request fields from the bound properties and passes them to CommitEntrust. CommitEntrust
 * validates the order, can show a confirmation dialog, and then logs and submits the buy leg
 * before the sell leg through ClientService. Responses arrive in onRspEntrustRecv, which handles
 * only those that carry this form's request id and logs success or failure.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 下单-买卖组合 和直接通道 共用ViewModel
    /// </summary>
    public partial class OrderInsertBAndSVM : OrderInsertBAndSBaseVM
    {
        /// <summary>
        /// Both legs turn on the close-today choice: the buy side through IsSupportCloseToday and
        /// the sell side through IsSupportCloseToday1.
        /// </summary>
        public OrderInsertBAndSVM()
        {
            // 直接通道是否显示平今
            IsSupportCloseToday = true;
            IsSupportCloseToday1 = true;
        }

        /// <summary>
        /// 根据原第二合约字段动态显示合约
        /// </summary>
        public RspQryHQSnapshot SecondCode
        {
            get { return GetValue(() => SecondCode); }
            set { SetValue(() => SecondCode, value); }
        }

        /// <summary>
        /// 成交方式列表
        /// </summary>
        public ObservableCollection<CommonInfo<WeaveType>> WeaveTypes
        {
            get { return GetValue(() => WeaveTypes); }
            set { SetValue(() => WeaveTypes, value); }
        }

        /// <summary>
        /// 选中的成交方式
        /// </summary>
        public CommonInfo<WeaveType> SelectedWeaveType
        {
            get
            {
                return GetValue(() => SelectedWeaveType);
            }

            set
            {
                SetValue(() => SelectedWeaveType, value);
            }
        }

        /// <summary>
        /// 提交下单按钮命令
        /// </summary>
        public ICommand EntrustCommand
        {
            get
            {
                // Each read of this property creates a new RelayCommand that is bound to Entrust.
                return new RelayCommand(Entrust);
            }
        }

        /// <summary>
        /// 提交下单操作
        /// </summary>
        private void Entrust()
        {
            // 多头ReqEntrustField
            ReqEntrustField bsEntrust = new ReqEntrustField();
            // Both legs carry the same requestId, so onRspEntrustRecv matches the response for
            // either leg by that one id.
            bsEntrust.RequestID = requestId;
            // With no contract selected, ExchangeType and EntrustCode stay null, and CommitEntrust
            // then stops at its empty-code check.
            bsEntrust.ExchangeType = SelectedCode?.ExchangeType;
            bsEntrust.EntrustCode = SelectedCode?.Code;
            bsEntrust.EntrustBs = '1';           // '1'-买入 '2'-卖出
            bsEntrust.EntrustKp = EntrustKp;     // 下单时的开平 多头0是开 1是平 
            bsEntrust.EntrustPrice = EntrustPrice;
            bsEntrust.EntrustAmount = EntrustAmount;
            // A HedgeTypeBuy of '1' or '2' is copied as it is; any other value, including '0' or
            // an unset character, sends '0'.
            if (HedgeTypeBuy == '1')
            {
                bsEntrust.Hedge = '1';           // 多头下单时是否投机: '0'-否  '1'-是  '2'-备兑
            }
            else if (HedgeTypeBuy == '2')
            {
                bsEntrust.Hedge = '2';
            }
            else
            {
                bsEntrust.Hedge = '0';
            }
            //如果是多头组合套利bsEntrust.Weave_type改为6-组合投机
            if (IsComboShift && ShiftVisibility == Visibility.Visible)
            {
                // Weave_type is overwritten only when the combo-shift flag is set and its control
                // is visible; a set flag on a hidden control leaves the field as the request
                // object already has it.
                bsEntrust.Weave_type = '6';
            }
            

            // 空头ReqEntrustField
            ReqEntrustField esEntrust = new ReqEntrustField();
            esEntrust.RequestID = requestId;
            esEntrust.ExchangeType = SelectedCode?.ExchangeType;
            esEntrust.EntrustCode = SelectedCode?.Code;
            esEntrust.EntrustBs = '2';           // '1'-买入 '2'-卖出
            esEntrust.EntrustKp = EntrustKp1;    // 下单时的开平 空头0是开 1是平 
            esEntrust.EntrustPrice = EntrustPrice;
            // The sell leg copies EntrustAmount here, before CommitEntrust can reset it after the
            // buy leg, so both legs go out with the same amount.
            esEntrust.EntrustAmount = EntrustAmount;
            // HedgeTypeSell follows the same mapping as the buy side: '1' or '2' is kept, and
            // anything else becomes '0'.
            if (HedgeTypeSell == '1')
            {
                esEntrust.Hedge = '1';               // 空头下单时是否投机: '0'-否  '1'-是  '2'-备兑
            }
            else if (HedgeTypeSell == '2')
            {
                esEntrust.Hedge = '2';
            }
            else
            {
                esEntrust.Hedge = '0';
            }
            //如果是空头组合套利esEntrust.Weave_type改为6-组合投机
            if (IsComboShift1 && ShiftVisibility1 == Visibility.Visible)
            {
                esEntrust.Weave_type = '6';
            }

            CommitEntrust(bsEntrust, esEntrust);
        }

        /// <summary>
        /// 套利用户切换控制价格可输
        /// </summary>
        public ICommand PriceEnableChangedCommand
        {
            get { return new RelayCommand(() => Console.WriteLine("DoCommand triggered, selected: ")); }
        }

        /// <summary>
        /// 控件加载事件
        /// </summary>
        protected override void loaded()
        {
            // On load, the account-change hook runs with the buy-side bound account.
            fundAccountChanged(BindUserBase);
        }

        /// <summary>
        /// 控件卸载事件
        /// </summary>
        protected override void unLoaded()
        {

        }

        /// <summary>
        /// 合约号改变事件
        /// </summary>
        protected override void contractChanged()
        {
            base.contractChanged();
        }

        protected override void fundAccountChanged(Prironor.DataModel.Common.UserBase user)
        {
        }
        
        /// <summary>
        /// 点击提交委托后等到的委托回报
        /// </summary>
        /// <param name="rspEntrust">委托回报片段</param>
        protected override void onRspEntrustRecv(RspEntrust rspEntrust)
        {
            // Responses whose RequestID differs from this form's requestId are ignored, and so is
            // a null response.
            if (rspEntrust == null || rspEntrust.RequestID != requestId)
            {
                return;
            }

            // 根据委托回报信息打印日志
            if (rspEntrust.ErrorNo == 0)
            {
                // The logged code is ArbitCode when it has text, and EntrustCode when ArbitCode is
                // null, empty or whitespace.
                NLogger.LogBusiInfo(string.Format(LOG_TEMPLATE,
                                                             ResourceUtility.LoadString("StrEntrust_2"),
                                                             ResourceUtility.LoadString("StrEntrust_1"),
                                                         string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode,
                                                         ResourceUtility.LoadString("StrEntrust_5"),
                                                             rspEntrust.EntrustNo
                                                         ), "");
            }
            else
            {
                // A failure also plays the entrust-failed sound before it logs ErrorInfo.
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(string.Format(LOG_TEMPLATE,
                                                         ResourceUtility.LoadString("StrEntrust_6"),
                                                         ResourceUtility.LoadString("StrEntrust_1"),
                                                     string.IsNullOrWhiteSpace(rspEntrust.ArbitCode) ? rspEntrust.EntrustCode : rspEntrust.ArbitCode,
                                                         ResourceUtility.LoadString("StrEntrust_4"),
                                                         rspEntrust.ErrorInfo
                                                         ), "");
            }
        }

        /// <summary>
        /// 提交委托
        /// </summary>
        /// <param name="bsEntrust">多头ReqEntrustField</param>
        /// <param name="esEntrust">空头ReqEntrustField</param>
        private void CommitEntrust(ReqEntrustField bsEntrust, ReqEntrustField esEntrust)
        {

            // An empty code is only written to the log with no message box, unlike the account and
            // contract checks that follow.
            if (string.IsNullOrEmpty(bsEntrust.EntrustCode))
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("StrContractNum5"), "");
                return;
            }

            // Both accounts are required because the buy leg is sent with BindUserBase and the
            // sell leg with BindUserBase1.
            if (BindUserBase == null || BindUserBase1 == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("StrInformation"), ResourceUtility.LoadString("StrMsgBoxTitle"));
                return;
            }

            if (SelectedCode == null)
            {
                HsMessageBox.Show(ResourceUtility.LoadString("StrContractNum5"), ResourceUtility.LoadString("StrMsgBoxTitle"));
                return;
            }

            // 委托二次确认
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                // 直接取合约类型
                BusiType busiType = PublicDataService.GetInstance().GetCodeType(bsEntrust.EntrustCode, bsEntrust.ExchangeType);
                // 组装直接通道的二次确认弹窗的内容
                string str = ResourceUtility.LoadString("StrDoubleChecking3")
                              + ResourceUtility.LoadString("StrDoubleChecking_1")
                              + bsEntrust.EntrustCode
                              + ResourceUtility.LoadString("StrAnd");
                // The contract type is read from the buy leg's code, and since both legs share the
                // contract it also shapes the sell text; for BusiSopt the open/close part is left
                // out.
                if (busiType != BusiType.BusiSopt)
                {
                    str += EntrustConverter.GetKp(bsEntrust.EntrustKp) + ResourceUtility.LoadString("StrAnd");
                }

                // The hedge text is cast with as string, so a result that is not a string adds
                // nothing to the message.
                str += EntrustConverter.GetHedge(bsEntrust.Hedge) as string + ResourceUtility.LoadString("StrAnd") + BindUserBase.AccountID;

                // 空头的二次确认信息
                string s = EntrustConverter.GetHedge(esEntrust.Hedge) as string;
                // The sell text mirrors the buy text with its own prefix, open/close, hedge and
                // the BindUserBase1 account, and it is joined to the buy text after
                // StrDoubleChecking5.
                string str1 = ResourceUtility.LoadString("StrDoubleChecking4") + ResourceUtility.LoadString("StrDoubleChecking_1") + esEntrust.EntrustCode + ResourceUtility.LoadString("StrAnd");
                if (busiType != BusiType.BusiSopt)
                {
                    str1 += EntrustConverter.GetKp(esEntrust.EntrustKp) + ResourceUtility.LoadString("StrAnd");
                }

                str1 += s + ResourceUtility.LoadString("StrAnd") + BindUserBase1.AccountID;

                // 组合二次确认信息
                str += ResourceUtility.LoadString("StrDoubleChecking5") + str1;
                // strOption gathers the option warnings that the dialog shows apart from the main
                // text; it stays empty for other contract types.
                string strOption = "";
                if (busiType == BusiType.BusiSopt)
                {
                    // A contract with no cached quote gets no option warnings.
                    RspQryHQSnapshot codeSnapshot = PublicDataService.GetInstance().GetLastHQ(bsEntrust.EntrustCode, bsEntrust.ExchangeType);
                    if (codeSnapshot != null)
                    {
                    // TradeDate is parsed as yyyyMMdd and moved forward seven days with AddDays,
                    // so month and year ends roll over correctly. The result is turned back into a
                    // yyyyMMdd integer, whose numeric order matches date order, so it can be
                    // compared with the snapshot's integer dates.
                    DateTime today = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                    int oneWeekLater = int.Parse(today.AddDays(7).ToString("yyyyMMdd"));

                    // At most one expiry warning is added: the exercise end date is checked first,
                    // and the exercise date is checked only when the end date is more than a week
                    // away.
                    if (codeSnapshot.ExeEndDate <= oneWeekLater)
                    {
                        strOption += string.Format("{0}{1}{2}", ResourceUtility.LoadString("StrDoubleChecking6"), codeSnapshot.ExeEndDate, ResourceUtility.LoadString("StrPeriod"));
                    }
                    else if (codeSnapshot.ExeDate <= oneWeekLater)
                    {
                        strOption += string.Format("{0}{1}{2}", ResourceUtility.LoadString("StrDoubleChecking7"), codeSnapshot.ExeDate, ResourceUtility.LoadString("StrPeriod"));
                    }

                    // Any status other than 'M' adds a warning that shows the status character as
                    // it is.
                    if (codeSnapshot.OptionUpdatedStatus != 'M')
                    {
                        strOption += string.Format("{0}{1}{2}", ResourceUtility.LoadString("StrDoubleChecking8"), codeSnapshot.OptionUpdatedStatus, ResourceUtility.LoadString("StrPeriod"));
                    }

                    // This warning is added only when TradeStatus contains both A and B.
                    if (!string.IsNullOrEmpty(codeSnapshot.TradeStatus) && codeSnapshot.TradeStatus.Contains("A") && codeSnapshot.TradeStatus.Contains("B"))
                    {
                        strOption = strOption += string.Format("{0}{1}{2}", ResourceUtility.LoadString("StrDoubleChecking9"),
                                                                codeSnapshot.TradeStatus.Contains("A") ? ResourceUtility.LoadString("StrDoubleChecking11") : ResourceUtility.LoadString("StrDoubleChecking10"),
                                                                ResourceUtility.LoadString("StrPeriod")
                                                            );
                    }
                    }

                }

                // The dialog receives the combined two-leg text and the option warnings as
                // separate arguments.
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("StrDialogTitle2").ToString(), str, strOption);

                // When the dialog returns false, the method returns before either leg is logged or
                // sent.
                bool result = dialog.ShowModal();
                if (!result)
                {
                    return;
                }

                // When promptAgain is cleared, NewOrderPrompt is switched off in the config, so
                // later orders skip this dialog.
                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                }
            }

            // Each leg is logged just before it is sent. The arbitrage-shift label depends on
            // IsComboShift alone, without the visibility check used for Weave_type.
            NLogger.LogBusiBasic(string.Format(GET_LOG_TEMPLATE,
                                                        BindUserBase.AccountID,
                                                        ResourceUtility.LoadString("StrEntrust_3"),
                                                        bsEntrust.EntrustCode,
                                                        EntrustConverter.GetBs(bsEntrust.EntrustBs),
                                                        EntrustConverter.GetKp(bsEntrust.EntrustKp),
                                                        EntrustConverter.GetHedge(bsEntrust.Hedge),
                                                        IsComboShift ? ResourceUtility.LoadString("StrArbitrageShift") : ""
                                                        )
                                        + string.Format(ENTRUST_TEMPLATE, ResourceUtility.LoadString("StrEntrust_7"), bsEntrust.EntrustPrice.ToString())
                                        + string.Format(ENTRUST_TEMPLATE, ResourceUtility.LoadString("StrEntrust_8"), bsEntrust.EntrustAmount.ToString()),
                                        ""
                                        );
            // The return value of Entrust only decides the amount reset. With
            // ResetAmountAfterEntrustSucceed on, a successful buy leg sets EntrustAmount to 0,
            // which does not change esEntrust because its amount was copied earlier.
            if (ClientService.GetInstance().Entrust(bsEntrust, BindUserBase) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                EntrustAmount = 0;
            }


            NLogger.LogBusiBasic(string.Format(GET_LOG_TEMPLATE,
                                                        BindUserBase1.AccountID,
                                                        ResourceUtility.LoadString("StrEntrust_3"),
                                                        esEntrust.EntrustCode,
                                                        EntrustConverter.GetBs(esEntrust.EntrustBs),
                                                        EntrustConverter.GetKp(esEntrust.EntrustKp),
                                                        EntrustConverter.GetHedge(esEntrust.Hedge),
                                                        IsComboShift1 ? ResourceUtility.LoadString("StrArbitrageShift") : ""
                                                        )
                                        + string.Format(ENTRUST_TEMPLATE, ResourceUtility.LoadString("StrEntrust_7"), esEntrust.EntrustPrice.ToString())
                                        + string.Format(ENTRUST_TEMPLATE, ResourceUtility.LoadString("StrEntrust_8"), esEntrust.EntrustAmount.ToString()),
                                        ""
                                        );
            // The sell leg is sent whatever the buy leg's result was, and a success here resets
            // EntrustAmount in the same way.
            if (ClientService.GetInstance().Entrust(esEntrust, BindUserBase1) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
            {
                EntrustAmount = 0;
            }
        }
    }
}
