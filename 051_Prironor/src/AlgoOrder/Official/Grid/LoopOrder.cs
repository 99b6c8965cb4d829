/*
 * Implements a looping grid algo order: it keeps user-set tick, loop and stop-loss parameters that
 * notify bound views, and turns a ReqEntrustField into a local trade command when Entrust is
 * called. Entrust may first show a confirmation dialog built from the order and these parameters.
 * It then reads the latest quote to check the minimum lot size and packs a GridOrderModelProto
 * trigger payload and an OrderModel with UFX and InsApi entries into protobuf bytes. These go to
 * CMDService.CreateTradeCmd. The constructor loads the trigger-base strings before Reset, because
 * Reset and Entrust rely on them.
 */
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.StrategyOrder.Official.Grid;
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
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// Serves as both the algo plug-in (group, name, config panel, Entrust) and the bindable
    /// parameter model for that panel, which receives this instance.
    /// </summary>
    public class LoopOrder : Prironor.DataModel.Interface.IAlgoOrder, INotifyPropertyChanged
    {
        public string Group { get { return "AlgoOrder.Official"; } }
        public string Name { get { return ResourceUtility.LoadString("strOrder_Loop"); } }
        /// <summary>
        /// Each read builds a new LoopConfig bound to this same instance, so every panel edits the
        /// shared parameters.
        /// </summary>
        public UserControl Config { get { return new LoopConfig(this); } }
        /// <summary>
        /// Reports no server-side support, so the order is only created as a local command in
        /// Entrust.
        /// </summary>
        public bool IsSupportServer { get { return false; } }
        public LoopOrder()
        {
            //默认值
            defaultTriBase = ResourceUtility.LoadString("strOrder_TricBase_AskPrice");
            
            // Both trigger-base labels are localized resource strings, and Entrust picks the
            // trigger type by comparing TriggerBase with the high/low string, so these must be
            // loaded before Reset or Entrust run.
            highAndLowPriceTriBase = ResourceUtility.LoadString("strOrder_TricBase_HighAndLow");
            TriggerBases = new ObservableCollection<string> { defaultTriBase, highAndLowPriceTriBase };
            
            // Reset runs after the strings are loaded so that TriggerBase starts as the loaded
            // ask-price label rather than null.
            Reset();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; with no subscribers the call
        /// does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns false if the request is not a ReqEntrustField, the dialog is cancelled, the
        /// quote or lot size fails checks, CreateTradeCmd returns nonzero, or any exception is
        /// thrown; returns true only after the command is created.
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null)
        {
            ReqEntrustField entrust = reqEntrust as ReqEntrustField;

            if (entrust == null)
                return false;

            try
            {
                string confirmMsg = "";

                // The dialog text is built only when this setting is on; when it is off,
                // confirmMsg stays empty and the log line below carries just the order name.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType entrustType = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);
                    string bsStr = EntrustConverter.GetBs(entrust.EntrustBs) as string;
                    string cbStr = EntrustConverter.GetHedge(entrust.Hedge) as string;

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntDel") + "\n" +
                        "\t" + entrust.EntrustCode + "\n" +
                        ResourceUtility.LoadString("strOrder_UntBs") + "\n" +
                        "\t" + bsStr + "\n";

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntPrice") + "\n" +
                        "\t" + entrust.EntrustPrice + "\n";

                    // Futures get open/close and volume lines; when EntrustKp is 'A' a fixed
                    // resource text is used instead of the converted flag and no newline is added
                    // after the amount.
                    if (entrustType == BusiType.BusiFutu)
                    {
                        string kpStr = ResourceUtility.LoadString("strOrder_UntOc");
                        string vStr = ResourceUtility.LoadString("strOrder_UntVol");

                        if (entrust.EntrustKp == 'A')
                        {
                            kpStr += ResourceUtility.LoadString("strOrder_UntOcClickAcceding");
                            vStr += entrust.EntrustAmount;
                        }
                        else
                        {
                            kpStr += EntrustConverter.GetKp(entrust.EntrustKp) + "\n";
                            vStr += entrust.EntrustAmount + "\n";
                        }

                        confirmMsg += kpStr + "\n" +
                           vStr + "\n";
                    }
                    else
                    {
                        confirmMsg += ResourceUtility.LoadString("strOrder_UntVol") + "\n" +
                             "\t" + entrust.EntrustAmount + "\n";
                    }

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntCb") + "\n" +
                          "\t" + cbStr + "\n";

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntTrictBase") + "\n" +
                          "\t" + this.TriggerBase + "\n";

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntLongOverPriceTick") + ":" +
                        "\t" + this.LongTick + "\n";

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntShortOverPriceTick") + ":" +
                        "\t" + this.ShortTick + "\n";

                    confirmMsg += ResourceUtility.LoadString("strOrder_UntLoopCount") + ":" +
                        "\t" + this.LoopCount;

                    // The stop-loss tick count appears only when stop loss is switched on,
                    // matching EnableLoss passed in the trigger payload.
                    if (this.EnableLoss)
                    {
                        confirmMsg += "\n" + ResourceUtility.LoadString("strOrder_UntLoss") + ":" +
                            "\t" + this.StopTick;
                    }

                    //期权追加到期日、行权日信息
                    var confirmMsgExtra = "";
                    // Only for option contracts: extra warnings about near expiry or exercise,
                    // adjustment status, trading status and moneyness are collected in a separate
                    // string for the dialog.
                    if (entrustType == BusiType.BusiSopt)
                    {
                        RspQryHQSnapshot optionHq = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);

                        // The trade date is parsed as yyyyMMdd, seven days are added and the
                        // result is turned back into an int, so it can be compared numerically
                        // with ExeEndDate and ExeDate in the same format.
                        DateTime nextWorkday = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        int nextSevenDays = int.Parse(nextWorkday.AddDays(7).ToString("yyyyMMdd"));

                        // Expiry within the window takes precedence; the exercise date is shown
                        // only when expiry is later than the window.
                        if (optionHq.ExeEndDate <= nextSevenDays)
                        {
                            confirmMsgExtra += ResourceUtility.LoadString("strOrder_MaturityDate") + ":" + optionHq.ExeEndDate + "\n";
                        }
                        else if (optionHq.ExeDate <= nextSevenDays)
                        {
                            confirmMsgExtra += ResourceUtility.LoadString("strOrder_ExecutionDate") + ":" + optionHq.ExeDate + "\n";
                        }

                        if (optionHq.OptionUpdatedStatus != 'M')
                        {
                            confirmMsgExtra += ResourceUtility.LoadString("strOrder_IncorrectAdjustment") + ":" + optionHq.OptionUpdatedStatus.ToString() + "\n";
                        }

                        if (optionHq.TradeStatus != null && optionHq.TradeStatus.Contains("P") && optionHq.TradeStatus.Contains("phase1"))
                        {
                            confirmMsgExtra += ResourceUtility.LoadString("strOrder_Reminder") + ":" + (optionHq.TradeStatus.Contains("P") ? "停牌" : "临停") + "\n";
                        }

                        RspQryHQSnapshot underlyingHq = PublicDataService.GetInstance().GetLastHQ(optionHq.UnderlyingCode, entrust.ExchangeType);

                        // Moneyness is computed only when the underlying quote exists and has a
                        // nonzero last price.
                        if (underlyingHq != null && underlyingHq.LastPx != 0)
                        {
                            double moneyness = 0.0;
                            if (optionHq.GetOptionType() == Prironor.DataModel.Hq.Rsponse.OptionType.Call)
                            {
                                // For a call, the fraction by which the strike exceeds the
                                // underlying, floored at zero; e.g. strike 2.5 and last 2.0 give
                                // (2.5-2.0)/2.5 = 0.2.
                                moneyness = Math.Max(((optionHq.ExePrice - underlyingHq.LastPx) / optionHq.ExePrice), 0);
                            }
                            else if (optionHq.GetOptionType() == Prironor.DataModel.Hq.Rsponse.OptionType.Put)
                            {
                                // For a put, the fraction by which the underlying exceeds the
                                // strike, floored at zero; any other option type leaves moneyness
                                // at 0 and adds no line.
                                moneyness = Math.Max(((underlyingHq.LastPx - optionHq.ExePrice) / optionHq.ExePrice), 0);
                            }

                            // Converted to a whole percentage by truncation: 0.2 becomes 20, which
                            // falls in the 1..29 band and adds the out-of-the-money text; 0.35
                            // becomes 35 and adds the other risk text.
                            int moneynessInt = (int)(moneyness * 100);
                            if (moneynessInt >= 30)
                            {
                                confirmMsgExtra += $"{ResourceUtility.LoadString("strOrder_NotDeep")}{ResourceUtility.LoadString("strOrder_RiskDegree")} {moneynessInt}";
                            }
                            else if (moneynessInt > 0)
                            {
                                confirmMsgExtra += $"{ResourceUtility.LoadString("strOrder_NotDeep")}{ResourceUtility.LoadString("strOrder_OtmRiskDegree")} {moneynessInt}";
                            }
                        }
                    }

                    MTOrderConfirmDialog confirmForm = new MTOrderConfirmDialog(ResourceUtility.LoadString("strOrder_" + Name) + ResourceUtility.LoadString("strTasking_Par") +
                        Application.Current.FindResource("str_actions_entrustconfirm").ToString(), confirmMsg + "\n", confirmMsgExtra);

                    // Cancelling the dialog aborts before anything is logged or sent.
                    if (confirmForm.ShowModal() == false)
                    {
                        return false;
                    }

                    // 如果不再提示，则后续不再提示
                    if (confirmForm.promptAgain == false)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                NLogger.LogBusiBasic(ResourceUtility.LoadString("strOrder_" + Name) + "策略\t" + confirmMsg.Replace("\n", " ").Replace("\t", ""));

                //获取合约信息
                var hq = ClientService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
                // The contract's quote supplies ProductID, PriceStep and MinLimitedAmount below,
                // so no command can be built without it.
                if (hq == null)
                {
                    NLogger.LogBusiError(entrust.EntrustCode + "无最新行情,请检查终端行情连接或预约行情是否有此合约。", "");
                    return false;
                }
                int minSingleQty = hq.MinLimitedAmount;
                if (minSingleQty <= 0)
                {
                    NLogger.LogBusiError("合约最小下单数量异常", "");
                    return false;
                }
                // The amount must be a whole multiple of the minimum lot: amount 10 with minimum 3
                // leaves remainder 1 and is rejected, amount 9 passes.
                if (entrust.EntrustAmount % minSingleQty != 0)
                {
                    NLogger.LogBusiError($"委托数量需要能被合约最小下单数量{minSingleQty}整除。如有问题请联系客户经理", "");
                    return false;
                }

                TradeCmdParam cmdParam = new TradeCmdParam();
                cmdParam.UserID = entrust.OperatorNo;
                cmdParam.Key = "StockRepurchase";            //研究名称
                cmdParam.StrategyKey = "UFTZCONTRACTORDER";  //UFT交易策略名称
                cmdParam.EntrustCode = entrust.EntrustCode;
                cmdParam.ProductID = hq.HqTypeCode;          //证券所属类别
                cmdParam.ExchangeType = entrust.ExchangeType;
                cmdParam.EntrustPrice = entrust.EntrustPrice;
                cmdParam.EntrustBs = entrust.EntrustBs;
                cmdParam.EntrustKp = entrust.EntrustKp;
                cmdParam.HedgeType = entrust.Hedge;
                cmdParam.EntrustAmount = entrust.EntrustAmount;
                cmdParam.CombiNo = entrust.CombiNo;
                cmdParam.ProdAccount = entrust.ProdAccount;
                cmdParam.TraderId = entrust.TraderId;
                // TriggerID and TriggerExtraParam together carry the loop strategy settings
                // alongside the plain order fields above.
                cmdParam.TriggerID = "LoopOrder";

                GridOrderModelProto triggerExtraParam = new GridOrderModelProto()
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    ExchangeType = entrust.ExchangeType,
                    OperatorNo = entrust.OperatorNo,
                    FundAccount = entrust.FundAccount,
                    Password = entrust.Password,
                    Contract = entrust.EntrustCode,
                    HedgeFlag = entrust.Hedge.ToString(),
                    OCFlag = entrust.EntrustKp.ToString(),
                    Price = entrust.EntrustPrice,
                    EntrustAmount = entrust.EntrustAmount,
                    EntrustBs = entrust.EntrustBs.ToString(),
                };
                // Any TriggerBase other than the high/low label, including the default ask-price
                // label, maps to BidAskPrice.
                triggerExtraParam.Trigger = TriggerBase == highAndLowPriceTriBase ? TriggerType.LatestHighAndLowPrice : TriggerType.BidAskPrice;
                // The loop runs as a single grid level, using the long and short tick offsets set
                // by the user.
                triggerExtraParam.GridCount = 1;
                triggerExtraParam.LongTick = this.LongTick;
                triggerExtraParam.ShortTick = this.ShortTick;
                triggerExtraParam.PreTick = 100000;

                triggerExtraParam.PriceStep = hq.PriceStep;

                // Converts the stop distance from ticks to price: StopTick 20 with PriceStep 0.2
                // gives 4.
                var lossPrice2 = this.StopTick * hq.PriceStep;

                triggerExtraParam.EnableLoss = this.EnableLoss;
                //如果是买入，止损价=委托价-获取tick，如果是卖出，止损价=委托价+获取tick
                triggerExtraParam.LossPrice = entrust.EntrustPrice - (entrust.EntrustBs == '1' ? lossPrice2 : -lossPrice2);
                // A LoopCount of 0, the Reset default, is sent as int.MaxValue so the loop has no
                // practical count limit.
                triggerExtraParam.LoopCount = this.LoopCount == 0 ? int.MaxValue : this.LoopCount;
                triggerExtraParam.Interval = 0;
                // The loop is active from now for seven days.
                triggerExtraParam.StartTime = Util.TimeToLong(DateTime.Now);
                triggerExtraParam.EndTime = Util.TimeToLong(DateTime.Now.AddDays(7));
                triggerExtraParam.MinLimitedAmount = minSingleQty;
                triggerExtraParam.EnableOnlyOne = false;

                // The buffer is sized exactly from CalculateSize, so the length put in
                // TriggerExtraParamLen matches the serialized bytes.
                int triggerSize = triggerExtraParam.CalculateSize();
                byte[] triggerBytes = new byte[triggerSize];
                var triggerStream = new CodedOutputStream(triggerBytes);
                triggerExtraParam.WriteTo(triggerStream);

                cmdParam.TriggerExtraParamLen = triggerSize;
                cmdParam.TriggerExtraParam = triggerBytes;

                OrderModel pOrderModel = new OrderModel();
                Business.Cmd.Services.Proto.UfxOrderModel ufxOrderModel = new Business.Cmd.Services.Proto.UfxOrderModel();
                // The InsApi entry carries the real account, direction, exchange, hedge,
                // instrument, offset, price and volume as UTF-8 byte strings.
                InsApiOrderModel insapiOrderModel = new InsApiOrderModel();
                insapiOrderModel.AccountID = ByteString.CopyFromUtf8(entrust.OperatorNo);
                insapiOrderModel.Direction = ByteString.CopyFromUtf8(entrust.EntrustBs.ToString());
                insapiOrderModel.ExchangeID = ByteString.CopyFromUtf8(entrust.ExchangeType);
                insapiOrderModel.HedgeType = ByteString.CopyFromUtf8(entrust.Hedge.ToString());
                insapiOrderModel.InstrumentID = ByteString.CopyFromUtf8(entrust.EntrustCode);
                insapiOrderModel.MinVolume = 0;
                insapiOrderModel.OffsetFlag = ByteString.CopyFromUtf8(entrust.EntrustKp.ToString());
                insapiOrderModel.OrderCommand = 0;
                insapiOrderModel.OrderPrice = entrust.EntrustPrice;
                insapiOrderModel.OrderVolume = entrust.EntrustAmount;
                // Only this entry passes the password through Decrypt; the grid payload above
                // carries entrust.Password unchanged.
                insapiOrderModel.PassWord = ByteString.CopyFromUtf8(entrust.Password.Decrypt());
                insapiOrderModel.SpringPrice = 0;
                insapiOrderModel.SwapOrderFlag = ByteString.CopyFromUtf8("");
                //UFX赋值
                ufxOrderModel.FutuEntrustPrice = entrust.EntrustPrice;
                ufxOrderModel.EntrustAmount = entrust.EntrustAmount;
                ufxOrderModel.ArbitCode = ByteString.CopyFromUtf8("");
                ufxOrderModel.BranchNo = -1;
                ufxOrderModel.ClientId = ByteString.CopyFromUtf8("");
                ufxOrderModel.EntrustBs = ByteString.CopyFromUtf8("");
                ufxOrderModel.EntrustOccasion = ByteString.CopyFromUtf8("");
                ufxOrderModel.EntrustProp = ByteString.CopyFromUtf8("");
                ufxOrderModel.FexMinVolume = -1;
                ufxOrderModel.FundAccount = ByteString.CopyFromUtf8("");
                ufxOrderModel.FutuCode = ByteString.CopyFromUtf8("");
                ufxOrderModel.FutuExchType = ByteString.CopyFromUtf8("");
                ufxOrderModel.FuturesAccount = ByteString.CopyFromUtf8("");
                ufxOrderModel.FuturesDirection = ByteString.CopyFromUtf8("");
                ufxOrderModel.HedgeType = ByteString.CopyFromUtf8(entrust.Hedge.ToString());
                ufxOrderModel.OpBranchNo = ByteString.CopyFromUtf8("");
                ufxOrderModel.OpEntrustWay = ByteString.CopyFromUtf8("");
                ufxOrderModel.OpStation = ByteString.CopyFromUtf8("");
                ufxOrderModel.Password = ByteString.CopyFromUtf8("");
                ufxOrderModel.SpringPrice = -1;
                ufxOrderModel.TimeCondition = ByteString.CopyFromUtf8("");
                ufxOrderModel.ValidDate = -1;
                ufxOrderModel.VolumeCondition = ByteString.CopyFromUtf8("");
                ufxOrderModel.WeaveType = ByteString.CopyFromUtf8("");
                ufxOrderModel.SecondCode = ByteString.CopyFromUtf8("");
                // Both broker-specific entries are attached to one OrderModel, which is serialized
                // into ExtraParam.
                pOrderModel.UfxOrder.Add(ufxOrderModel);
                pOrderModel.InsApiOrder.Add(insapiOrderModel);

                // triggerSize is reused here to hold the length of the serialized OrderModel,
                // which goes into ExtraParamLen.
                triggerSize = pOrderModel.CalculateSize();
                byte[] extraParamBytes = new byte[triggerSize];
                var extraParamStream = new CodedOutputStream(extraParamBytes);
                pOrderModel.WriteTo(extraParamStream);

                cmdParam.ExtraParamLen = triggerSize;
                cmdParam.ExtraParam = extraParamBytes;

                int iRetCode = 0;
                // The command is created with the Local frame type under the client's current
                // operator; any nonzero return code is treated as failure.
                iRetCode = CMDService.GetInstance().CreateTradeCmd(Prironor.Business.Cmd.Services.TradeCmdFrameType.Local
                    , ClientService.GetInstance().CurOperatorNo, cmdParam, true, 0);
                if (iRetCode != 0)
                {
                    NLogger.LogBusiError("下单失败[" + iRetCode + "]", "");
                    return false;
                }
            }
            catch (Exception exp)
            {
                // Any exception, including from the dialog or quote lookups, is logged by message
                // and reported as false.
                NLogger.LogBusiError(exp.Message, "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Restores the defaults: ask-price trigger base, 6 ticks each way, a 20-tick stop with
        /// stop loss off, and LoopCount 0, which Entrust sends as unlimited.
        /// </summary>
        public void Reset()
        {
            TriggerBase = defaultTriBase;

            LongTick = 6;
            ShortTick = 6;
            StopTick = 20;

            LoopCount = 0;

            EnableLoss = false;
        }

        /// <summary>
        /// Both callbacks do nothing; quote and direction are read from the request inside Entrust.
        /// </summary>
        public void SetHQ(RspQryHQSnapshot hq) { }
        public void SetDirection(char entrustBs) { }


        ObservableCollection<string> pTriggerBases;
        /// <summary>
        /// Options for the trigger-base selector; assigning a new collection raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<string> TriggerBases
        {
            get
            {
                return pTriggerBases;
            }

            set
            {
                pTriggerBases = value;
            }
        }
        string defaultTriBase;
        string highAndLowPriceTriBase;
        string pTriggerBase;

        /// <summary>
        /// 触发基准
        /// </summary>
        [AlgoParamAttribute]
        public string TriggerBase
        {
            get { return pTriggerBase; }
            set { pTriggerBase = value; RaisePropertyChanged("TriggerBase"); }
        }
        int pLongTick;
        /// <summary>
        /// 突破买入restrictPriceFlow个Tick
        /// </summary>
        [AlgoParamAttribute]
        public int LongTick
        {
            get { return pLongTick; }
            set { pLongTick = value; RaisePropertyChanged("LongTick"); }
        }
        int pShortTick;
        /// <summary>
        /// 突破卖出restrictPriceFlow个Tick
        /// </summary>
        [AlgoParamAttribute]
        public int ShortTick
        {
            get { return pShortTick; }
            set { pShortTick = value; RaisePropertyChanged("ShortTick"); }
        }
        int pStopTick;
        /// <summary>
        /// 止损的tick数
        /// </summary>
        [AlgoParamAttribute]
        public int StopTick
        {
            get { return pStopTick; }
            set { pStopTick = value; RaisePropertyChanged("StopTick"); }
        }
        int pLoopCount;
        /// <summary>
        /// 循环次数
        /// </summary>
        [AlgoParamAttribute]
        public int LoopCount
        {
            get { return pLoopCount; }
            set { pLoopCount = value; RaisePropertyChanged("LoopCount"); }
        }
        bool pEnableLoss;
        /// <summary>
        /// 止损开关
        /// </summary>
        [AlgoParamAttribute]
        public bool EnableLoss
        {
            get { return pEnableLoss; }
            set { pEnableLoss = value; RaisePropertyChanged("EnableLoss"); }
        }
    }
}
