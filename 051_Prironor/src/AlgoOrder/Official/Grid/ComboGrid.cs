/*
 * Describes a combination grid algorithm order and submits it. The grid parameters are count,
 * interval, profit, stop-loss and pre price, and each price is snapped to the instrument's price
 * step. SetHQ supplies the market snapshot and price step, and SetDirection picks the side. Both
 * of these reset the stop-loss to the snapshot's down or up limit price. Entrust validates a combo
 * entrust against the snapshot and parameters, and may show a confirmation dialog with option
 * warnings. It then packs the grid parameters and the combination contract with its legs into two
 * protobuf payloads on one TradeCmdParam and submits them through CMDService. SetHQ with a
 * non-null snapshot must run before Entrust, or Entrust fails.
 */
using Google.Protobuf; using Prironor.Common.Config; using Prironor.Common.Converters; using Prironor.Common.Extend; using Prironor.Common.Public; using Prironor.Common.Utilities; using Prironor.CustomControls.Dialog; using Prironor.DataModel.Attributes; using Prironor.DataModel.Common; using Prironor.DataModel.Global; using Prironor.DataModel.Hq.Rsponse; using Prironor.DataModel.Interface; using Prironor.DataModel.TradeCmd; using Prironor.DataModel.UserComb; using Prironor.Business.Core.Services; using Prironor.Business.Cmd.Services; using Prironor.Business.Cmd.Services.Proto; using Prironor.StrategyOrder.Official.Grid; using Prironor.Log; using System; using System.Collections.Generic; using System.ComponentModel; using System.Globalization; using System.Windows; using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// 组合网格算法描述类
    /// </summary>
    public class ComboGrid : IAlgoOrder, INotifyPropertyChanged
    {
        #region IAlgoOrder 的实现

        /// <summary>
        /// Raised by every parameter setter so that a bound view such as the config control can
        /// refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            // With no subscriber the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 此报单描述类所属的组
        /// </summary>
        public string Group => "组合类";

        /// <summary>
        /// 此报单描述类的名称
        /// </summary>
        public string Name => ResourceUtility.LoadString("s_AlgoOrderGrid_GridName");

        /// <summary>
        /// 此算法报单的参数设置子用户控件
        /// </summary>
        public System.Windows.Controls.UserControl Config => new ComboGridConfig(this);

        /// <summary>
        /// 是否支持平台交易
        /// </summary>
        public bool IsSupportServer => false;

        /// <summary>
        /// 算法报单服务端发单
        /// </summary>
        /// <param name="reqEntrust">组合报单信息</param>
        /// <param name="user">用户</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Entrust<T>(T reqEntrust, UserBase user = null)
        {
            // Any argument that is not a UserCombEntrust is rejected silently, with no log entry.
            if (!(reqEntrust is UserCombEntrust entrust))
            {
                return false;
            }

            // Any exception from validation, the dialog, serialization or submission is caught
            // below, logged with its message only, and turned into false.
            try
            {
                #region 参数验证

                // IsSupportServer is always false, so every entrust flagged IsCmdServer is
                // rejected here.
                if (entrust.IsCmdServer && !IsSupportServer)
                {
                    NLogger.LogBusiError(Name + ResourceUtility.LoadString("s_AlgoOrder_NotSupportServerGrid"));
                    return false;
                }

                // hqSnapshot is assigned only in SetHQ. It is null if SetHQ was never called or
                // was given null.
                if (hqSnapshot == null)
                {
                    NLogger.LogBusiError(entrust.EntrustCode + ResourceUtility.LoadString("s_Cmd_AssetAccountFail"));
                    return false;
                }

                // The snapshot's minimum lot size drives both the check below and the
                // MinLimitedAmount field sent in the grid payload.
                int limitAmount = hqSnapshot.MinLimitedAmount;

                // A non-positive lot size is rejected before the modulo, which also avoids a
                // division by zero.
                if (limitAmount <= 0)
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("s_AlgoOrderGrid_MoveStepMustGreatThanZero"));
                    return false;
                }

                // The amount must be an exact multiple of the lot size. For example, with a lot of
                // 10, an amount of 25 leaves 5 and is rejected, while 30 passes.
                if (entrust.EntrustAmount % limitAmount != 0)
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("s_AlgoOrderGrid_TradeAmountCannotLimitAmount") + limitAmount + ResourceUtility.LoadString("s_AlgoOrder_MultipleOfMax"));
                    return false;
                }

                //首单方向与止损价比较
                //价格比较
                if (EnableLoss)
                {
                    // For a buy the grid steps downward from the first price. With price 100,
                    // GridCount 3 and Interval 2 the farthest level is 100 - 2*2 = 96, so
                    // LossPrice must be strictly below 96.
                    if (entrust.EntrustBs == '1')
                    {
                        double highPrice = entrust.EntrustPrice - (GridCount - 1) * Interval;

                        if (LossPrice >= highPrice)
                        {
                            NLogger.LogBusiError(ResourceUtility.LoadString("s_AlgoOrderGrid_BuyLossPriceMoreThanInterval") + LossPrice + ResourceUtility.LoadString("s_AlgoOrder_GreaterThanHighestEntrustPrice") + highPrice + ResourceUtility.LoadString("s_AlgoOrder_Cannotbe"));
                            return false;
                        }
                    }
                    else if (entrust.EntrustBs == '2')
                    {
                        // For a sell the grid steps upward. With the same numbers the farthest
                        // level is 104, so LossPrice must be strictly above 104.
                        double lowPrice = entrust.EntrustPrice + (GridCount - 1) * Interval;

                        if (LossPrice <= lowPrice)
                        {
                            NLogger.LogBusiError(ResourceUtility.LoadString("s_AlgoOrderGrid_SellLossPriceMoreThanInterval") + LossPrice + ResourceUtility.LoadString("s_AlgoOrder_LowerThanLowestEntrustPrice") + lowPrice + ResourceUtility.LoadString("s_AlgoOrder_Cannotbe"));
                            return false;
                        }
                    }
                    else
                    {
                        // The direction is checked here only when stop-loss is enabled. Without
                        // it, any EntrustBs value reaches submission.
                        NLogger.LogBusiError(ResourceUtility.LoadString("s_AlgoOrderGrid_FirstEntrustBs") + entrust.EntrustBs.ToString() + ResourceUtility.LoadString("s_Cmd_ParamError"));
                        return false;
                    }
                }

                #endregion

                #region 组合报单最后确认

                // This stays empty when prompting is off, so the log line further down then
                // carries only the algorithm name.
                string confirmstr = "";
                // The confirmation dialog appears only while this persisted setting is on.
                // Unticking the dialog's prompt-again box switches it off below.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType busitype = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);

                    // A result that is not a string becomes null, and null concatenates as an
                    // empty string.
                    string bs = EntrustConverter.GetBs(entrust.EntrustBs) as string;

                    confirmstr += ResourceUtility.LoadString("s_Confirm_StrategyOption");
                    confirmstr += "\r\n" + entrust.EntrustCode + " " + ResourceUtility.LoadString("s_Confirm_PriceWithColon") + " " + bs + "\r\n";
                    confirmstr += ResourceUtility.LoadString("s_Confirm_PriceWithColon") + " " + entrust.EntrustPrice + "  " + ResourceUtility.LoadString("s_Confirm_AmountWithColon") + " " + entrust.EntrustAmount + "\r\n";
                    string entruststr = "";
                    // Adds one summary line per entrust leg. A leg without an account shows an
                    // empty business name.
                    foreach (CombEntrustLeg leg in entrust.entrustLegInfo)
                    {
                        entruststr += EntrustConverter.GetBs(leg.EntrustBS) + " " + EntrustConverter.GetKp(leg.KpFlag) + " " + leg.Code + " " + leg.Account?.BusiName + "\r\n";
                    }
                    confirmstr += entruststr;
                    confirmstr += ResourceUtility.LoadString("s_Confirm_GridCount") + " " + GridCount + "\r\n";
                    confirmstr += ResourceUtility.LoadString("s_Confirm_Interval") + " " + Interval + "\r\n";
                    confirmstr += ResourceUtility.LoadString("s_Confirm_ProfitPrice") + " " + ProfitPrice;
                    if (EnableLoss)
                    {
                        confirmstr += "\r\n" + ResourceUtility.LoadString("s_GridAlgo_LossPrice") + " " + LossPrice;
                    }

                    // Warnings are passed to the dialog separately from the order summary.
                    string warning = "";
                    //期权临近行权日或者到期日检查
                    double optionTipRate = 0.0;
                    // The option checks run only for this business type. For anything else
                    // optionTipRate stays 0 and no rate warning is added.
                    if (busitype == BusiType.BusiSopt)
                    {
                        RspQryHQSnapshot optionDetail = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);

                        // The trade date is parsed, moved seven days ahead and formatted back to
                        // an integer with the same format string, so it compares directly with the
                        // integer exercise dates.
                        DateTime tranDate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), StringTable.Get(3044), CultureInfo.CurrentCulture);
                        int iTranDate = int.Parse(tranDate.AddDays(7).ToString(StringTable.Get(3044)));

                        //到期日临近7天跳提示
                        if (optionDetail.ExeEndDate <= iTranDate)
                        {
                            // Sets a shared flag that is never cleared in this class.
                            CommonParams.TermProtect = true;
                            // Expiry takes precedence. The else-if means at most one of the two
                            // date warnings is added.
                            warning += ResourceUtility.LoadString("s_Warning_OptionNearExpireDate") + optionDetail.ExeEndDate + "\r\n";
                        }
                        //行权日临近7天跳提示
                        else if (optionDetail.ExeDate <= iTranDate)
                        {
                            CommonParams.TermProtect = true;
                            warning += ResourceUtility.LoadString("s_Warning_OptionNearExecuteDate") + optionDetail.ExeDate + "\r\n";
                        }

                        //期权合约调整跳提示
                        if (optionDetail.OptionUpdatedStatus != 'M')
                        {
                            // Any adjustment status other than 'M' adds a warning that shows the
                            // status character.
                            warning += ResourceUtility.LoadString("s_Warning_OptionUpdateCode") + optionDetail.OptionUpdatedStatus.ToString() + "\r\n";
                        }

                        //期权临近熔断
                        if (optionDetail.TradeStatus != null && optionDetail.TradeStatus.Contains(StringTable.Get(3186)) && optionDetail.TradeStatus.Contains(StringTable.Get(3192)))
                        {
                            // Both substrings must be present for this warning to be added.
                            warning += ResourceUtility.LoadString("s_Warning_OptionCircuitbreaker") + (optionDetail.TradeStatus.Contains(StringTable.Get(3186)) ? ResourceUtility.LoadString("s_Warning_EnterProtect") : ResourceUtility.LoadString("s_Warning_LeaveProtect")) + "\r\n";
                        }

                        //期权临近正股熔断
                        RspQryHQSnapshot underLastInfo = PublicDataService.GetInstance().GetLastHQ(optionDetail.UnderlyingCode, entrust.ExchangeType);
                        // The distance rate is computed only when the underlying has a quote with
                        // a non-zero last price. Otherwise it stays 0.
                        if (underLastInfo != null && underLastInfo.LastPx != 0.0)
                        {
                            if (HQExtend.GetOptionType(optionDetail) == OptionType.Call)
                            {
                                // For a call this is how far the exercise price lies above the
                                // underlying, as a fraction of the exercise price, floored at 0.
                                // With exercise 3.0 and last 2.4 it gives 0.2.
                                optionTipRate = Math.Max((optionDetail.ExePrice - underLastInfo.LastPx) / optionDetail.ExePrice, 0.0);
                            }
                            else if (HQExtend.GetOptionType(optionDetail) == OptionType.Put)
                            {
                                // For a put it is the mirror case. With last 3.6 and exercise 3.0
                                // it gives 0.2.
                                optionTipRate = Math.Max((underLastInfo.LastPx - optionDetail.ExePrice) / optionDetail.ExePrice, 0.0);
                            }
                        }
                    }
                    //取整
                    int tipRate = (int)(optionTipRate * 100.0);
                    // A rate of 30 or more adds one message, 1 to 29 adds a different one, and 0
                    // adds nothing.
                    if (tipRate >= 30)
                    {
                        warning += string.Format(StringTable.Get(3324), ResourceUtility.LoadString(StringTable.Get(3356)), ResourceUtility.LoadString(StringTable.Get(3396)), tipRate);
                    }
                    else if (tipRate > 0)
                    {
                        warning += string.Format(StringTable.Get(3324), ResourceUtility.LoadString(StringTable.Get(3356)), ResourceUtility.LoadString(StringTable.Get(3438)), tipRate);
                    }

                    // The title combines the algorithm Name with an application resource, and the
                    // summary and warnings go in as separate arguments.
                    MTOrderConfirmDialog msgBox = new MTOrderConfirmDialog(StringTable.Get(3466) + Name + StringTable.Get(3472) + Application.Current.FindResource(StringTable.Get(3478)).ToString(), confirmstr + "\r\n", warning);
                    // ShowModal blocks until the user answers. A false answer cancels the whole
                    // entrust.
                    bool bConfirm = msgBox.ShowModal();
                    if (bConfirm == false)
                    {
                        return false;
                    }

                    // Turning off the prompt-again option disables the setting and saves the
                    // system settings, so later entrusts skip the dialog.
                    if (!msgBox.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                // The confirmation text is flattened for the log by replacing line breaks and
                // removing all spaces.
                NLogger.LogBusiBasic(StringTable.Get(3522) + Name + StringTable.Get(3528) + confirmstr.Replace("\r\n", StringTable.Get(3534)).Replace(" ", ""));

                #endregion

                #region 组合合约

                // This is the command envelope. The grid and contract payloads are attached to it
                // further down.
                TradeCmdParam cmdParam = new TradeCmdParam
                {
                    UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "",//交易员代码
                    Key = StringTable.Get(4180), //执行服务的key
                    StrategyKey = StringTable.Get(4208),  //策略key
                    EntrustCode = entrust.EntrustCode, //委托合约
                    ProductID = hqSnapshot.HqTypeCode,//商品代码
                    ExchangeType = entrust.ExchangeType,
                    EntrustPrice = entrust.EntrustPrice,
                    EntrustBs = entrust.EntrustBs,
                    EntrustAmount = entrust.EntrustAmount,
                    CombiNo = entrust.StrategyNo,  //策略编号
                    ProdAccount = entrust.ProductNo,//产品账户
                    TraderId = entrust.TraderId,  //交易员ID
                    TriggerID = StringTable.Get(4238)

                };

                // The grid payload. Prices travel partly as tick counts derived from PriceStep.
                GridOrderModelProto gridOrderProto = new GridOrderModelProto
                {
                    MTSystemID = string.Empty,
                    MTBrokerID = string.Empty,
                    ExchangeType = entrust.ExchangeType,
                    OperatorNo = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "",
                    FundAccount = "",
                    Password = "",
                    Contract = entrust.EntrustCode,
                    HedgeFlag = "",
                    OCFlag = "",
                    Price = entrust.EntrustPrice,
                    EntrustAmount = Convert.ToInt64(entrust.EntrustAmount),
                    EntrustBs = entrust.EntrustBs.ToString(),
                    Trigger = TriggerType.Order,
                    GridCount = GridCount,
                    LongTick = (long)Math.Round(ProfitPrice / PriceStep),
                    ShortTick = (long)Math.Round(ProfitPrice / PriceStep),
                    PreTick = (long)Math.Round(PrePrice / PriceStep),
                    PriceStep = PriceStep,
                    EnableLoss = EnableLoss,
                    LossPrice = LossPrice,
                    LoopCount = Int32.MaxValue,
                    Interval = Interval,
                    StartTime = Util.TimeToLong(DateTime.Now),
                    EndTime = Util.TimeToLong(DateTime.Now.AddDays(7)),
                    MinLimitedAmount = limitAmount,
                    EnableOnlyOne = true  //存在相同类型策略时不允许启动
                };

                // The serialized grid message and its byte length are stored as the trigger's
                // extra parameter.
                byte[] gridOrderBytes = gridOrderProto.ToByteArray();

                cmdParam.TriggerExtraParamLen = gridOrderBytes.Length;
                cmdParam.TriggerExtraParam = gridOrderBytes;

                #endregion

                #region 合相关腿信息

                // Contract-level settings come from the entrust's combination contract, and the
                // improvement options come from the strategy config.
                UserCombContractModelProto modelProto = new UserCombContractModelProto
                {
                    LocalID = entrust.combContract.LocalID,
                    ServerID = entrust.combContract.ServerID,
                    ExchangeType = entrust.combContract.ExchangeType,
                    Name = entrust.combContract.CombCode,
                    ProductID = entrust.combContract.ProductID,
                    ExpireDate = entrust.combContract.ExpireDate,
                    SpreadFormula = entrust.combContract.SpreadFormula,
                    MinPriceStep = entrust.combContract.MinPriceStep,
                    MinBatchNum = entrust.combContract.MinBatchNum,
                    MaxBatchNum = entrust.combContract.MaxBatchNum,
                    ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT,
                    ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg,
                    ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder,
                    AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum,
                    IsSplitOrder = entrust.combContract.IsSplitOrder//分单方式
                };

                //对腿信息
                int intNum = 0;
                // Legs are paired by position with entrustLegInfo, which must have at least as
                // many entries as the contract has legs. Account fields are filled only when the
                // paired codes match. Otherwise they keep their protobuf defaults.
                foreach (UserCombLegModel userCombLeg in entrust.combContract.GetUserCombLegList())
                {
                    UserCombLegModelProto legProto = new UserCombLegModelProto();
                    CombEntrustLeg entrustLeg = entrust.entrustLegInfo[intNum++];
                    if (entrustLeg.Code == userCombLeg.Contract)
                    {
                        legProto.MTSystemID = string.Empty;
                        legProto.MTBrokerID = string.Empty;
                        // A null operator number is sent as an empty string.
                        legProto.OperatorNo = entrustLeg.Account.OperatorNo == null ? "" : entrustLeg.Account.OperatorNo;
                        // A stored password is passed through the tool's Decrypt before it goes
                        // into the payload, and null becomes an empty string.
                        legProto.Password = entrustLeg.Account.Password == null ? "" : Prironor.Api.Ufx.Extend.Tool.Decrypt(entrustLeg.Account.Password);
                        legProto.FundAccount = entrustLeg.Account.AccountID;
                        legProto.HedgeFlag = entrustLeg.Hedge.ToString();
                        legProto.OCFlag = entrustLeg.KpFlag.ToString();
                        legProto.BaseSize = entrustLeg.BaseSize;
                        legProto.ToleranceTick = entrustLeg.ToleranceTick;
                    }

                    // These contract leg fields are copied whether or not the entrust leg matched.
                    legProto.LocalID = userCombLeg.LocalID;
                    legProto.SequenceID = userCombLeg.SequenceID;
                    legProto.Contract = userCombLeg.Contract;
                    legProto.ExchangeType = userCombLeg.ExchangeType;
                    // If the leg has no product ID, the latest snapshot's HqTypeCode is used. With
                    // no snapshot the field is left unset.
                    if (string.IsNullOrWhiteSpace(userCombLeg.ProductID))
                    {
                        RspQryHQSnapshot save = PublicDataService.GetInstance().GetLastHQ(legProto.Contract, legProto.ExchangeType);
                        //合约字段优先取HqTypeCode
                        if (save != null)
                            legProto.ProductID = save.HqTypeCode;
                    }
                    else
                    {
                        legProto.ProductID = userCombLeg.ProductID;
                    }
                    legProto.Direction = userCombLeg.Direction.ToString();

                    // The enum is sent as its integer value.
                    legProto.OrderCommand = (int)userCombLeg.OrderCommand;//  买卖

                    legProto.Mode = userCombLeg.Mode;

                    legProto.MinSustainSize = userCombLeg.MinSustainSize;
                    legProto.IsSustainPriceDepth = userCombLeg.IsUseSustainPriceDepth;
                    legProto.IsUsePriceDepth = userCombLeg.IsUsePriceDepth;
                    legProto.PriceDepth = userCombLeg.PriceDepth;
                    legProto.MinMoveTick = userCombLeg.MinMoveTick;
                    legProto.ActiveRegion = userCombLeg.ActiveRegion;

                    legProto.IsUseStopLossTick = userCombLeg.IsUseStopLossTick;
                    legProto.StopLossTick = userCombLeg.StopLossTick;
                    legProto.IsUseTimeTick = userCombLeg.IsUseTimeTick;
                    legProto.TimeTick = userCombLeg.TimeTick;
                    legProto.StopPriceType = userCombLeg.StopPriceType.ToString();

                    legProto.IsBaseSizeTrade = userCombLeg.IsBaseSizeTrade;

                    modelProto.CombLegs.Add(legProto);

                }

                // The contract payload goes into the command's general extra parameter, separate
                // from the trigger payload.
                byte[] mmBytes = modelProto.ToByteArray();

                cmdParam.ExtraParamLen = mmBytes.Length;
                cmdParam.ExtraParam = mmBytes;

                int iReturn = 0;

                // Submission is a local-frame command under the current operator, and any non-zero
                // return code is treated as failure.
                iReturn = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local //组合报单
                    , ClientService.GetInstance().CurOperatorNo //交易员代码
                    , cmdParam, CommonParams.IsUseKongJuOrder, 0);

                if (iReturn != 0)
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("s_Cmd_InsertControlMsgServerFail") + iReturn.ToString());
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                NLogger.LogBusiError(ex.Message);
                return false;
            }

            // True is returned only after CMDService reported success.
            return true;
        }

        #endregion

        /// <summary>
        /// 默认构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComboGrid()
        {
            // Buy is the default, so the first SetHQ sets the stop-loss to the down limit.
            entrustDirection = '1';
            // Reset runs while PriceStep is still 0. RoundToStep then divides by zero: 1000/0 is
            // infinity, so PrePrice stays 1000, and 0/0 is NaN, so the zero fields stay 0.
            Reset();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Reset restores only the grid parameters and leaves PriceStep, direction and the
            // snapshot untouched.
            GridCount = 1;
            Interval = 0;
            ProfitPrice = 0;
            LossPrice = 0;
            PrePrice = 1000;

            EnableLoss = false;
        }

        /// <summary>
        /// 设置行情数据
        /// </summary>
        /// <param name="hq">行情数据</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHQ(RspQryHQSnapshot hq)
        {
            // The snapshot is stored even when null, which makes Entrust reject until a valid one
            // is set.
            this.hqSnapshot = hq;

            if (hq != null)
            {
                // PriceStep is assigned first so that the re-rounding below uses the new step.
                // With step 0.2 and Interval 0.5, 0.5/0.2 = 2.5 rounds to 2 (ties to even), giving
                // 0.4.
                PriceStep = hq.PriceStep;
                Interval = RoundToStep(Interval, PriceStep);
                ProfitPrice = RoundToStep(ProfitPrice, PriceStep);
                LossPrice = RoundToStep(LossPrice, PriceStep);
                PrePrice = RoundToStep(PrePrice, PriceStep);

                // After rounding, LossPrice is overwritten with the limit price for the current
                // side, replacing any user-entered value on every SetHQ.
                if (entrustDirection == '1')
                {
                    LossPrice = hqSnapshot.DownPx;
                }
                else if (entrustDirection == '2')
                {
                    LossPrice = hqSnapshot.UpPx;
                }
            }
        }

        /// <summary>
        /// 按价格步长取整
        /// </summary>
        /// <param name="value"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double RoundToStep(double value, double step)
        {
            // NaN input is normalized to 0.
            if (double.IsNaN(value))
            {
                return 0;
            }
            double y = value / step;
            // A zero or NaN step makes the quotient infinite or NaN, and the value is then
            // returned unrounded.
            if (double.IsInfinity(y) || double.IsNaN(y))
            {
                return value;
            }

            // Math.Round rounds ties to even, so 2.5 steps becomes 2 and 3.5 becomes 4. The
            // floating product may not be an exact decimal multiple.
            return Math.Round(y, 0) * step;
        }

        /// <summary>
        /// 设置方向
        /// </summary>
        /// <param name="entrustBs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDirection(char entrustBs)
        {
            // The direction is kept even without a snapshot and is applied on the next SetHQ.
            this.entrustDirection = entrustBs;
            if (hqSnapshot == null)
            {
                return;
            }

            // Direction codes other than '1' and '2' leave LossPrice unchanged.
            if (entrustDirection == '1')
            {
                LossPrice = hqSnapshot.DownPx;
            }
            else if (entrustDirection == '2')
            {
                LossPrice = hqSnapshot.UpPx;
            }
        }

        #region 网格交易定义的参数

        /// <summary>
        /// 设置网格数
        /// </summary>
        [AlgoParam]
        public int GridCount
        {
            // The value is not validated. Entrust uses it in the stop-loss bounds check, and it is
            // sent as is.
            get => gridCount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                gridCount = value;
                RaisePropertyChanged("GridCount");
            }
        }

        /// <summary>
        /// 设置网格间距
        /// </summary>
        [AlgoParam]
        public double Interval
        {
            get => interval;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Rounds against the PriceStep current at assignment time. A later PriceStep
                // change does not re-round the value until SetHQ runs.
                interval = RoundToStep(value, PriceStep);
                RaisePropertyChanged("Interval");
            }
        }

        /// <summary>
        /// 止盈价格
        /// </summary>
        [AlgoParam]
        public double ProfitPrice
        {
            get => profitPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                profitPrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged("ProfitPrice");
            }
        }

        /// <summary>
        /// 止损价格
        /// </summary>
        [AlgoParam]
        public double LossPrice
        {
            get => lossPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lossPrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged("LossPrice");
            }
        }

        /// <summary>
        /// Sent to the server only as a tick count, PrePrice divided by PriceStep.
        /// </summary>
        [AlgoParam]
        public double PrePrice
        {
            get => prePrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                prePrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged("PrePrice");
            }
        }

        /// <summary>
        /// Setting this does not re-round the other parameters. Only SetHQ does that after
        /// assigning it.
        /// </summary>
        public double PriceStep
        {
            get => priceStep;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                priceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// Controls the stop-loss bounds check, the stop-loss line in the confirmation and the
        /// EnableLoss flag sent in the grid payload.
        /// </summary>
        [AlgoParam]
        public bool EnableLoss
        {
            get => enableLoss;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enableLoss = value;
                RaisePropertyChanged("EnableLoss");
            }
        }

        #endregion

        #region 变量

        /// <summary>
        /// 行情数据
        /// </summary>
        private RspQryHQSnapshot hqSnapshot;

        /// <summary>
        /// Holds the side chosen with SetDirection. Only '1' and '2' select a limit price for the
        /// stop-loss.
        /// </summary>
        private char entrustDirection;

        private int gridCount;

        /// <summary>
        /// 间隔价
        /// </summary>
        private double interval;

        /// <summary>
        /// 止赢价格
        /// </summary>
        private double profitPrice;

        /// <summary>
        /// 止损价
        /// </summary>
        private double lossPrice;

        /// <summary>
        /// 前置价
        /// </summary>
        private double prePrice;

        /// <summary>
        /// 最小价格变动步长
        /// </summary>
        private double priceStep;

        /// <summary>
        /// 是否使用止损
        /// </summary>
        private bool enableLoss;

        #endregion
    }
}
