/*
 * Defines a time-sliced TWAP algorithmic order that a host lists by group and name, edits through
 * a bound settings panel, and submits through Entrust. The panel edits OrderAmount, OrderInterval,
 * RetryInterval, StartTime and EndTime, and their setters notify bindings. SetHQ must supply a
 * market snapshot before Entrust, which otherwise refuses the order. Entrust checks the request
 * against that snapshot's minimum lot and may show a confirmation dialog with option risk notes.
 * It then logs the order and packs the parameters into a protobuf model attached to a local trade
 * command. Reset restores the defaults and runs in the constructor.
 */
using Google.Protobuf;
using Prironor.AlgoOrder.Official.Twap;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Runtime.CompilerServices;

namespace Prironor.AlgoOrder.Official.Twap
{
    public class TwapOrder : IAlgoOrder, INotifyPropertyChanged
    {
        #region IAlgoOrder Members

        public string Group
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "自动交易";
            }
        }

        /// <summary>
        /// Name is a fixed string that also appears in the confirmation title and in the order log.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "TWAP时间盯市交易";
            }
        }

        public UserControl Config
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read builds a new panel bound to this same instance, so every panel shows
                // and edits this order's parameters.
                return new TwapConfig(this);
            }
        }

        public bool IsSupportServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reports no server support; Entrust starts execution through a Local trade
                // command frame.
                return false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            // Skips raising when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Entrust<T>(T reqEntrust, UserBase user = null)
        {
            // Routing through object lets the generic argument be tested as ReqEntrustField; any
            // other type, or null, yields false.
            object parent = reqEntrust;
            ReqEntrustField reqX = parent as ReqEntrustField;
            if (reqX == null)
            {
                return false;
            }

            // SetHQ must have been called first, because without a snapshot the minimum lot is
            // unknown.
            if (hQ == null)
            {
                NLogger.LogBusiError(reqX.EntrustCode + " 行情为空", "");
                return false;
            }
            int orderAmount = hQ.MinLimitedAmount;
            if (orderAmount <= 0)
            {
                NLogger.LogBusiError("请输入大于0的单笔委托数量", "");
                return false;
            }

            // The total quantity must be a whole multiple of the minimum lot. For example, a lot
            // of 10 accepts 30 but rejects 25, because 25 % 10 = 5.
            if (reqX.EntrustAmount % orderAmount != 0)
            {
                NLogger.LogBusiError("委托数量应为最小申报量的整数倍" + orderAmount + "的倍数)", "");
                return false;
            }

            try
            {
                string prompt = "";
                // The confirmation is built and shown only while the combined-order prompt setting
                // is on. Otherwise prompt stays empty and the order goes straight to logging and
                // submission.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType type = PublicDataService.GetInstance().GetCodeType(reqX.EntrustCode, reqX.ExchangeType);
                    string strBS = EntrustConverter.GetBs(reqX.EntrustBs) as string;
                    string strHedge = EntrustConverter.GetHedge(reqX.Hedge) as string;
                    prompt += "合约: " + reqX.EntrustCode + "  \n\n" +
                            "方向: " + strBS + "  \n\n";


                    // For codes other than BusiSopt the open/close flag is shown. 'A' shows the
                    // automatic text, and other flags go through the converter with trailing
                    // padding.
                    if (type != BusiType.BusiSopt)
                    {
                        string strKp = "开平: ";
                        string strAmount = "委托数量: ";

                        if (reqX.EntrustKp == 'A')
                        {
                            strKp += "自动开平";
                            strAmount += reqX.EntrustAmount;
                        }
                        else
                        {
                            strKp = strKp+ EntrustConverter.GetKp(reqX.EntrustKp )+"   ";
                            strAmount = strAmount + reqX.EntrustAmount + "   ";
                        }

                        prompt += strKp + "  \n\n" + strAmount + "  \n\n";
                    }
                    else
                    {
                        prompt += "委托数量: " + reqX.EntrustAmount + "  \n\n";

                    }



                    prompt += "投保: " + strHedge + "  \n\n" +
                            "单笔委托数量: " + OrderAmount + "  \n\n" +
                            "执行周期: " + OrderInterval + "  \n\n" +
                            "重试周期: " + RetryInterval + "  \n\n" +
                            "开始时间: " + StartTime.ToString("HHmm") + "  \n\n" +
                            "结束时间: " + EndTime.ToString("HHmm");
                    string messageEx = "";
                    double RadicalProbability = 0;
                    // For BusiSopt codes, warnings about expiry, status and exercise likelihood
                    // are collected in messageEx, which the dialog shows apart from the main
                    // prompt.
                    if (type == BusiType.BusiSopt)
                    {
                        RspQryHQSnapshot snap = PublicDataService.GetInstance().GetLastHQ(reqX.EntrustCode, reqX.ExchangeType);
                        if (snap == null)
                        {
                            NLogger.LogBusiError(reqX.EntrustCode + " 行情为空", "");
                            return false;
                        }
                        // Dates are compared as yyyyMMdd integers, which sort the same way as the
                        // dates. The limit is the trade date plus seven days.
                        var date = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                        int maxDate = int.Parse(date.AddDays(7).ToString("yyyyMMdd"));
                        // An exercise end date within the limit takes precedence, and the exercise
                        // date is reported only when the end date falls after the limit.
                        if (snap.ExeEndDate <= maxDate)
                        {
                            messageEx += ResourceUtility.LoadString("HISTRY_ExeEndDate") + snap.ExeEndDate + "  \n\n";

                        }
                        else if (snap.ExeDate <= maxDate)
                        {
                            messageEx += ResourceUtility.LoadString("HISTRY_ExeDate") + snap.ExeDate + "  \n\n";
                        }
                        // Any update status other than 'M' is reported with its character.
                        if (snap.OptionUpdatedStatus != 'M')
                        {
                            messageEx += ResourceUtility.LoadString("HISTRY_OptionUpdatedStatus") + snap.OptionUpdatedStatus.ToString() + "  \n\n";
                        }
                        if (snap.TradeStatus != null && snap.TradeStatus.Contains("SP") && snap.TradeStatus.Contains("KX"))//以显示混合状态权利暂停而不显示单一状态，原因是实收情况，第一个单子为KX，第二个单子为SP，所以API返回的状态始终为SP
                        {
                            messageEx += ResourceUtility.LoadString("HISTRY_TradeStatus") + (snap.TradeStatus.Contains("SP") ? ResourceUtility.LoadString("HISTRY_TradeStatus_SP") : ResourceUtility.LoadString("HISTRY_TradeStatus_KX")) + "  \n\n";

                        }

                        // The underlying's snapshot supplies the last price. A missing snapshot or
                        // a zero price leaves the ratio at 0, so no likelihood line is added.
                        RspQryHQSnapshot hqAssestPrice = PublicDataService.GetInstance().GetLastHQ(snap.UnderlyingCode, reqX.ExchangeType);

                        if (hqAssestPrice != null && hqAssestPrice.LastPx != 0)
                        {

                            if (snap.GetOptionType() == OptionType.Call)
                            {
                                // For a call, this is the distance of the strike above the
                                // underlying relative to the strike, floored at 0. For example,
                                // strike 3.0 and last 2.4 give (3.0 - 2.4) / 3.0 = 0.2.
                                RadicalProbability = Math.Max((snap.ExePrice - hqAssestPrice.LastPx) / snap.ExePrice, 0);
                            }
                            else if (snap.GetOptionType() == OptionType.Put)
                            {
                                // For a put, this is the distance of the underlying above the
                                // strike relative to the strike, floored at 0.
                                RadicalProbability = Math.Max((hqAssestPrice.LastPx - snap.ExePrice) / snap.ExePrice, 0);
                            }

                        }
                    }
                    // The ratio is truncated to a whole percent. Thus 0.2 becomes 20, which falls
                    // in the 1 to 29 band and gets the normal reminder. At 30 or more the high
                    // reminder is used, and 0 adds nothing.
                    int radicalRate = (int)(RadicalProbability * 100);
                    if (radicalRate >= 30)
                    {
                        messageEx += string.Format("{2}：行权履约可能性 {0}{1}", ResourceUtility.LoadString("HISTRY_Rate_HighWords"), ResourceUtility.LoadString("HISTRY_Rate_HighReminder"), radicalRate);
                    }
                    else if (radicalRate > 0)
                    {
                        messageEx += string.Format("{2}：行权履约可能性 {0}{1}", ResourceUtility.LoadString("HISTRY_Rate_HighWords"), ResourceUtility.LoadString("HISTRY_Rate_NormalReminder"), radicalRate);
                    }


                    MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog("组合委托确认 - " + Name + "   " + Application.Current.FindResource("title_UserName"), prompt + "  \n\n", messageEx);
                    // Cancelling the dialog returns false before anything is logged or sent.
                    if (!confirmDialog.ShowModal())
                    {
                        return false;
                    }
                    // Clearing the ask-again option turns the prompt setting off and saves the
                    // system settings, so later orders skip the dialog.
                    if (confirmDialog.promptAgain != true)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
                // The log reuses the prompt with its dialog line breaks turned into CRLF. With
                // prompting off, only the name is logged.
                NLogger.LogBusiBasic("委托下单【" + Name +
                                    "】\r\n" + prompt.Replace("  \n\n", "\r\n").Replace("  \n\n", ""), "");


                // An end earlier than the start is taken as the next day: a start of 14:00 and an
                // end of 09:30 move the end to 09:30 tomorrow. This changes the EndTime property
                // itself and notifies bindings.
                if (StartTime > EndTime)
                {
                    EndTime = EndTime.AddDays(1);
                }

                // Operator, account, contract, direction and quantity fields are copied from the
                // request unchanged.
                TradeCmdParam param = new TradeCmdParam();

                param.OperatorID = reqX.OperatorNo;
                param.AccountID = reqX.FundAccount;
                param.Password = reqX.Password;
                param.Key = "_START_";
                param.StrategyKey = "TWAPORDER";
                param.EntrustCode = reqX.EntrustCode;
                param.ExchangeType = reqX.ExchangeType;
                param.EntrustBs = reqX.EntrustBs;
                param.EntrustKp = reqX.EntrustKp;
                param.HedgeType = reqX.Hedge;
                param.EntrustAmount = reqX.EntrustAmount;
                param.CombiNo = reqX.CombiNo;
                param.ProdAccount = reqX.ProdAccount;
                param.TraderId = reqX.TraderId;
                param.TriggerID = "100500";

                // Only the slicing parameters travel in the protobuf model, with the times
                // converted through Util.TimeToLong and the mode fixed to Volume.
                TwapOrderModelProto twpmodelx = new TwapOrderModelProto
                {
                    Mode = OrderMode.Volume,
                    OrderAmount = OrderAmount,
                    OrderInterval = OrderInterval,
                    RetryInterval = RetryInterval,
                    StartTime = Util.TimeToLong(StartTime),
                    EndTime = Util.TimeToLong(EndTime)
                };
                // The buffer is sized exactly from CalculateSize, so WriteTo fills it and
                // ExtraParamLen equals the byte count. The model must not change between these two
                // calls.
                int size = twpmodelx.CalculateSize();
                byte[] bytes = new byte[size];
                CodedOutputStream output = new CodedOutputStream(bytes);
                twpmodelx.WriteTo(output);
                param.ExtraParamLen = size;
                param.ExtraParam = bytes;

                // A nonzero return means the command was not created, so the code is logged and
                // false is returned.
                int iRet = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, ClientService.GetInstance().CurOperatorNo, param, true, 0);
                if (0 != iRet)
                {
                    NLogger.LogBusiError("SendOrderByOrderCombin: " + iRet.ToString(), "");
                    return false;
                }


            }
            catch (Exception ex)
            {
                // Any exception during prompting, logging or submission is logged by its message
                // and reported as false.
                NLogger.LogBusiError(ex.Message, "");
                return false;
            }

            return true;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public TwapOrder()
        {
            Reset();

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // The defaults are one unit per slice, interval 6, retry 12, a start of now and an end
            // of the next midnight. Each assignment goes through its property setter and so
            // notifies bindings.
            OrderAmount = 1;
            OrderInterval = 6;
            RetryInterval = 12;
            StartTime = System.DateTime.Now;
            DateTime now = System.DateTime.Now;
            EndTime = now.Date.AddDays(1);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHQ(RspQryHQSnapshot hq)
        {
            // Stores the snapshot that Entrust reads for its null check and minimum lot. Replacing
            // it affects later calls only.
            hQ = hq;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDirection(char entrustBs)
        {

        }

        #endregion


        /// <summary>
        /// The five parameters share one pattern: the setter stores the value and raises
        /// PropertyChanged with the property name, so a bound panel refreshes.
        /// </summary>
        [AlgoParam]
        public int OrderAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return orderAmount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.orderAmount = value;
                RaisePropertyChanged("OrderAmount");
            }
        }

        [AlgoParam]
        public int OrderInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return orderInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.orderInterval = value;
                RaisePropertyChanged("OrderInterval");
            }
        }

        [AlgoParam]
        public int RetryInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return retryInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.retryInterval = value;
                RaisePropertyChanged("RetryInterval");
            }
        }

        public DateTime StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return startTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.startTime = value;
                RaisePropertyChanged("StartTime");
            }
        }

        public DateTime EndTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return endTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.endTime = value;
                RaisePropertyChanged("EndTime");
            }
        }

        int orderAmount;
        int orderInterval;
        int retryInterval;
        DateTime startTime;
        DateTime endTime;
        /// <summary>
        /// Stays null until SetHQ assigns it.
        /// </summary>
        RspQryHQSnapshot hQ;
    }
}
