/*
 * Defines a grid algo order that checks and packs a client order for a remote trade command. A
 * config control binds to this object's parameters, and every setter raises PropertyChanged. SetHQ
 * stores the market snapshot, takes its price step and snaps the price parameters to that tick, so
 * it has to run before Entrust will accept anything. Entrust checks the lot size and the stop-loss
 * range, may show a confirmation dialog, then serializes a GridOrderModelProto and an OrderModel
 * into byte buffers on a TradeCmdParam. It submits that through CMDService and reports success as
 * a bool.
 */
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common;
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
using Prironor.StrategyOrder.Official.Grid;
using System;
using System.Windows;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// Holds one set of grid parameters plus the latest snapshot; the instance is stateful, so a
    /// new order reuses whatever the config control last set.
    /// </summary>
    public class StandardGrid : IAlgoOrder, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot from SetHQ; Entrust rejects every order while this is null and reads
        /// MinLimitedAmount and HqTypeCode from it.
        /// </summary>
        private RspQryHQSnapshot HQ;
        /// <summary>
        /// Side used only to choose the default stop-loss ('1' takes DownPx, '2' takes UpPx);
        /// Entrust reads the side from the order instead.
        /// </summary>
        private char _direction;
        private int _gridCount;
        private double _interval;
        /// <summary>
        /// Backing field for ProfitPrice, despite its name.
        /// </summary>
        private double _upInterval;
        private double _losePrice;
        private double _prePrice;
        private double _priceStep;
        private bool _enableLoss;

        #region IAlgoOrder接口
        public string Group { get { return "Basic"; } }
        public string Name { get { return Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Classic_sy"); } }
        public System.Windows.Controls.UserControl Config
        {
            get
            {
                // Each read builds a fresh config control bound to this same instance.
                return new StandardGridConfig(this);
            }
        }

        public bool IsSupportServer
        {
            get
            {
                // Always false, so this algo is never offered as server-supported.
                return false;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies bindings; every parameter setter calls this after storing its rounded value.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (null != this.PropertyChanged)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns true only once CreateTradeCmd returns 0; every rejection is logged and returns
        /// false, and no exception escapes.
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null)
        {
            // Any other request type is refused before logging, so nothing is recorded for it.
            ReqEntrustField newOrder = reqEntrust as ReqEntrustField;
            
            if (newOrder == null)
            {
                return false;
            }
            try
            {
                // Needs SetHQ to have run with a non-null snapshot first.
                if (HQ == null)
                {
                    NLogger.LogBusiError(newOrder.EntrustCode + "未获取到行情", "");
                    return false;
                }

                //nMin 最小下单数量
                int nMin = HQ.MinLimitedAmount;
                if (nMin <= 0)
                {
                    //回报信息提示-最小下单数量
                    NLogger.LogBusiError("获取最小下单数失败", "");
                    return false;
                }

                // Amount must be a whole number of lots; with nMin 10, an amount of 25 gives
                // remainder 5 and is refused, while 30 passes.
                if (newOrder.EntrustAmount % nMin != 0)
                {
                    //回报信息提示-最小下单数量
                    NLogger.LogBusiError("下单数量必须为" + nMin + "的整数倍", "");
                    return false;
                }
                //检查止损价
                if (EnableLoss)
                {
                    // For a buy the grid steps down from the entry price. With price 100,
                    // GridCount 5 and Interval 2 the lowest level is 100 - 4*2 = 92, so LossPrice
                    // must be below 92.
                    if (newOrder.EntrustBs == '1')
                    {
                        //计算最大跌幅
                        double max = newOrder.EntrustPrice - (GridCount-1) * Interval;
                        if (LossPrice >= max)
                        {
                            //止损价格高于报单价，委托无法发送，请修改
                            NLogger.LogBusiError("止损价" + LossPrice + "高于档位最低价" + max + "，委托无法发送，请修改", "");
                            return false;
                        }
                    }
                    else if(newOrder.EntrustBs == '2')
                    {
                        //计算最大涨幅
                        double max = newOrder.EntrustPrice + (GridCount-1) * Interval;
                        // For a sell the grid steps up from the entry price. With the same numbers
                        // the highest level is 108, so LossPrice must be above 108.
                        if (LossPrice <= max)
                        {
                            NLogger.LogBusiError("止损价" + LossPrice + "低于档位最高价" + max + "，委托无法发送，请修改", "");
                            return false;
                        }
                    }
                    else
                    {
                        // A side other than '1' or '2' is refused only when stop-loss is on; with
                        // it off, no side check happens here.
                        NLogger.LogBusiError("交易方向【" + newOrder.EntrustBs.ToString() + "】设置异常", "");
                        return false;
                    }
                }
                string strInfos = "";
                // When prompting is off, strInfos stays empty, so the send log carries only the
                // algo name.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    //回报信息提示
                    strInfos = "";
                    BusiType busiType = PublicDataService.GetInstance().GetCodeType(newOrder.EntrustCode, newOrder.ExchangeType);

                    string strBs = EntrustConverter.GetBs(newOrder.EntrustBs) as string;
                    string strHedge = EntrustConverter.GetHedge(newOrder.Hedge) as string;
                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("Contract") + "：" + newOrder.EntrustCode + Environment.NewLine + Prironor.Common.Utilities.ResourceUtility.LoadString("AO_ConfrimMessage_BS") + "：" + strBs + Environment.NewLine;
                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_ConfrimMessage_Price") + "：" + newOrder.EntrustPrice + Environment.NewLine;

                    // Non-option codes show the open/close flag and the amount. Options show only
                    // the amount.
                    if (busiType != BusiType.BusiSopt)
                    {
                        string strKP = Prironor.Common.Utilities.ResourceUtility.LoadString("AO_ConfrimMessage_CloseOpen") + "：";
                        string strKPVal = Prironor.Common.Utilities.ResourceUtility.LoadString("UF_MAX_AMOUNT") + "：";
                        // 'A' is shown as Auto with a bare amount; other flags are converted and
                        // suffixed with 张.
                        if (newOrder.EntrustKp == 'A')
                        {
                            strKP += Prironor.Common.Utilities.ResourceUtility.LoadString("Auto");
                            strKPVal += newOrder.EntrustAmount;
                        }
                        else
                        {
                            strKP += EntrustConverter.GetKp(newOrder.EntrustKp) + "张";
                            strKPVal += newOrder.EntrustAmount + "张";
                        }
                        strInfos += strKP + Environment.NewLine + strKPVal + Environment.NewLine;
                    }
                    else
                    {
                        strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("UF_MAX_AMOUNT") + "：" + newOrder.EntrustAmount + Environment.NewLine;
                    }

                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_ConfrimMessage_OpHedge") + "：" + strHedge + Environment.NewLine;

                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Standard_gridcount") + "：" + GridCount + Environment.NewLine;
                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Standard_interval") + "：" + Interval + Environment.NewLine;

                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Standard_profitprice") + "：" + ProfitPrice + Environment.NewLine;
                    strInfos += Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Standard_preprice") + "：" + PrePrice;
                    if (EnableLoss)
                    {
                        strInfos += Environment.NewLine + Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Standard_losspice") + "：" +  LossPrice;
                    }

                    string strWarn = "";//警告类信息
                    // Warnings apply to options only; the underlying's snapshot is fetched through
                    // the option's UnderlyingCode.
                    if (busiType == BusiType.BusiSopt)
                    {
                        RspQryHQSnapshot qryOption = PublicDataService.GetInstance().GetLastHQ(newOrder.EntrustCode, newOrder.ExchangeType);

                        // TradeDate is parsed as yyyyMMdd and moved 7 days ahead, then compared as
                        // an integer against the option's dates.
                        DateTime dt = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        int tradeDate = int.Parse(dt.AddDays(7).ToString("yyyyMMdd"));
                        // The expiry warning wins. The exercise-date warning shows only when
                        // expiry is more than 7 days out.
                        if (qryOption.ExeEndDate <= tradeDate)
                        {
                            strWarn = strWarn + Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Expire_Date") + qryOption.ExeEndDate + Environment.NewLine;
                        }
                        else if (qryOption.ExeDate <= tradeDate)
                        {
                            strWarn = strWarn + Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Last_Exe_Date") + qryOption.ExeDate + Environment.NewLine;
                        }

                        // Any status other than 'M' adds an adjustment warning showing the raw
                        // status.
                        if (qryOption.OptionUpdatedStatus != 'M')
                        {
                            strWarn = strWarn + Prironor.Common.Utilities.ResourceUtility.LoadString("UF_TRANSACT_STATUS_Option_adjust") + qryOption.OptionUpdatedStatus.ToString() + Environment.NewLine;
                        }

                        // If both "5" and "3" are present, only the TDMSTR label is used.
                        if (qryOption.TradeStatus != null && (qryOption.TradeStatus.Contains("5") || qryOption.TradeStatus.Contains("3")))
                        {
                            strWarn = strWarn + Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Contract") + (qryOption.TradeStatus.Contains("5") ? Prironor.Common.Utilities.ResourceUtility.LoadString("TDMSTR") : Prironor.Common.Utilities.ResourceUtility.LoadString("INTRDY")) + Environment.NewLine;
                        }

                        RspQryHQSnapshot qryStock = PublicDataService.GetInstance().GetLastHQ(qryOption.UnderlyingCode, newOrder.ExchangeType);

                        //计算股价波幅
                        double range = 0;
                        // Measures how far the underlying price is from the strike, as a share of
                        // the strike, in the direction that leaves the option out of the money. It
                        // stays 0 when no underlying price is available. Example for a call:
                        // strike 10, last 9 gives (10-9)/10 = 0.1.
                        if (qryStock != null && qryStock.LastPx != 0)
                        {
                            if (HQExtend.GetOptionType(qryOption) == OptionType.Call)
                            {
                                range = Math.Max((qryOption.ExePrice - qryStock.LastPx) / qryOption.ExePrice, 0);
                            }
                            else if (HQExtend.GetOptionType(qryOption) == OptionType.Put)
                            {
                                range = Math.Max((qryStock.LastPx - qryOption.ExePrice) / qryOption.ExePrice, 0);
                            }
                        }

                        // The cast truncates, so 0.1 becomes about 10 and 0.004 becomes 0, which
                        // adds no warning. Values of 30 or more use the abnormal text; values from
                        // 1 to 29 use the other text.
                        int iRange = (int)(range * 100);
                        if (iRange >= 30)
                        {
                            // Arguments are placed out of order: {2} is the percentage and {1} the
                            // text after it.
                            strWarn += string.Format("{0}【{2}%，{1}】" + Environment.NewLine, Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Contract"), Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Maybe_Abnormal"), iRange);
                        }
                        else if (iRange > 0)
                        {
                            strWarn += string.Format("{0}【{2}%，{1}】" + Environment.NewLine, Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Contract"), Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_Pool_Close"), iRange);
                        }
                    }

                    // Cancelling the dialog aborts the order without logging.
                    MTOrderConfirmDialog confirmOrderDialog = new MTOrderConfirmDialog(Prironor.Common.Utilities.ResourceUtility.LoadString("AO_ConfrimMessage_AlgoOrder_Air") + Name + "  " + Application.Current.FindResource("LP_AlgoOrder_Beta").ToString(), strInfos + Environment.NewLine, strWarn);
                    if (!confirmOrderDialog.ShowModal())
                    {
                        return false;
                    }
                    // Unticking the repeat option turns prompting off globally and saves the
                    // setting, so later orders skip the dialog.
                    if (!confirmOrderDialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
                //log
                NLogger.LogBusiBasic(Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_SendOrder") + ":" + this.Name + "   " + strInfos.Replace(Environment.NewLine, " ").Replace("\t", ""), "");
                // Key, StrategyKey and TriggerID are fixed literals. Order fields are copied
                // straight from the request, and ProductID comes from the snapshot.
                TradeCmdParam tcp = new TradeCmdParam();//报单所需参数储存
                tcp.UserID = newOrder.OperatorNo;
                tcp.Key = "ALGO_KEY";
                tcp.StrategyKey = "STRATEGY_KEY";
                tcp.EntrustCode = newOrder.EntrustCode;
                tcp.ExchangeType = newOrder.ExchangeType;
                tcp.ProductID = HQ.HqTypeCode;
                tcp.EntrustPrice = newOrder.EntrustPrice;
                tcp.EntrustBs = newOrder.EntrustBs;
                tcp.EntrustKp = newOrder.EntrustKp;
                tcp.HedgeType = newOrder.Hedge;
                tcp.EntrustAmount = newOrder.EntrustAmount;
                tcp.CombiNo = newOrder.CombiNo;
                tcp.ProdAccount = newOrder.ProdAccount;
                tcp.TraderId = newOrder.TraderId;
                tcp.TriggerID = "TRIGGER_ID";

                //自定义参数赋值
                GridOrderModelProto pstOrderModel = new GridOrderModelProto()
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    ExchangeType = newOrder.ExchangeType,
                    OperatorNo = newOrder.OperatorNo,
                    FundAccount = newOrder.FundAccount,
                    Password = newOrder.Password,
                    Contract = newOrder.EntrustCode, //标的代码
                    HedgeFlag = newOrder.Hedge.ToString(),
                    OCFlag = newOrder.EntrustKp.ToString(),
                    Price = newOrder.EntrustPrice, //标的价格
                    EntrustAmount = newOrder.EntrustAmount, //下单数量
                    EntrustBs = newOrder.EntrustBs.ToString(),
                    Trigger = TriggerType.Order,
                    GridCount = GridCount,
                    LongTick = (long)Math.Round(ProfitPrice / PriceStep),
                    ShortTick = (long)Math.Round(ProfitPrice / PriceStep),
                    PreTick = (long)Math.Round(PrePrice / PriceStep),
                    PriceStep = PriceStep,
                    EnableLoss = EnableLoss,
                    LossPrice = LossPrice,
                    LoopCount = Int32.MaxValue,
                    Interval = this.Interval,
                    StartTime = Util.TimeToLong(DateTime.Now),
                    EndTime = Util.TimeToLong(DateTime.Now.AddDays(7)),
                    MinLimitedAmount = nMin,
                    EnableOnlyOne = false,
                };
                // The grid model above turns ProfitPrice into a tick count used for both LongTick
                // and ShortTick, and PrePrice into PreTick, so with ProfitPrice 1.0 and PriceStep
                // 0.2 both ticks are 5. It sends Interval and LossPrice as prices, runs a window
                // from now to 7 days ahead and allows Int32.MaxValue loops. Here it is sized, then
                // written into an array of exactly that size.
                int iByteSize = pstOrderModel.CalculateSize();
                byte[] bytes = new byte[iByteSize];
                pstOrderModel.WriteTo(new Google.Protobuf.CodedOutputStream(bytes));              
                tcp.TriggerExtraParamLen = iByteSize;
                tcp.TriggerExtraParam = bytes;
                // Second payload carrying per-interface order records, written into ExtraParam
                // below.
                OrderModel om = new OrderModel();

                #region 新增字段赋值
                //ufx
                UfxOrderModel ufxOrder = new UfxOrderModel();
                ufxOrder.FutuEntrustPrice = newOrder.EntrustPrice;
                ufxOrder.EntrustAmount = newOrder.EntrustAmount;                
                ufxOrder.ArbitCode = Google.Protobuf.ByteString.CopyFromUtf8("");
                // Only price, amount and hedge carry real values in this entry; every other field
                // is an empty byte string or -1.
                ufxOrder.BranchNo = -1;
                ufxOrder.ClientId = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.EntrustBs = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.EntrustOccasion = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.EntrustProp = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.FexMinVolume = -1;
                ufxOrder.FundAccount = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.FutuCode = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.FutuExchType = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.FuturesAccount = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.FuturesDirection = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.HedgeType = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.Hedge.ToString());
                ufxOrder.OpBranchNo = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.OpEntrustWay = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.OpStation = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.Password = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.SpringPrice = -1;
                ufxOrder.TimeCondition = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.ValidDate = -1;
                ufxOrder.VolumeCondition = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.WeaveType = Google.Protobuf.ByteString.CopyFromUtf8("");
                ufxOrder.SecondCode = Google.Protobuf.ByteString.CopyFromUtf8("");

                om.UfxOrder.Add(ufxOrder);

                //精简版
                InsApiOrderModel insapiOrder = new InsApiOrderModel();
                // This entry carries the account, side, exchange, hedge, code, offset flag, price
                // and volume, with the password passed through Util.Decrypt.
                insapiOrder.AccountID = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.OperatorNo);
                insapiOrder.Direction = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.EntrustBs.ToString());
                insapiOrder.ExchangeID = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.ExchangeType);
                insapiOrder.HedgeType = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.Hedge.ToString());
                insapiOrder.InstrumentID = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.EntrustCode);
                insapiOrder.MinVolume = 0;
                insapiOrder.OffsetFlag = Google.Protobuf.ByteString.CopyFromUtf8(newOrder.EntrustKp.ToString());
                insapiOrder.OrderCommand = 0;
                insapiOrder.OrderPrice = newOrder.EntrustPrice;
                insapiOrder.OrderVolume = newOrder.EntrustAmount;
                insapiOrder.PassWord = Google.Protobuf.ByteString.CopyFromUtf8(Util.Decrypt(newOrder.Password));
                insapiOrder.SpringPrice = 0;
                insapiOrder.SwapOrderFlag = Google.Protobuf.ByteString.CopyFromUtf8("");

                om.InsApiOrder.Add(insapiOrder);
                #endregion

                // Same size-then-write step as the grid model, reusing iByteSize and bytes for the
                // second buffer.
                iByteSize = om.CalculateSize();
                bytes = new byte[iByteSize];
                om.WriteTo(new Google.Protobuf.CodedOutputStream(bytes));
                tcp.ExtraParamLen = iByteSize;
                tcp.ExtraParam = bytes;

                int iRt = 0;
                // The frame type is the integer 49 cast to the enum. Any non-zero return is a
                // failure and is logged with its code.
                if ((iRt = Prironor.Business.Cmd.Services.CMDService.GetInstance().CreateTradeCmd((Prironor.Business.Cmd.Services.TradeCmdFrameType)49, Prironor.Business.Core.Services.ClientService.GetInstance().CurOperatorNo, tcp, true, 0)) != 0)
                {
                    NLogger.LogBusiError(Prironor.Common.Utilities.ResourceUtility.LoadString("AO_Dialog_SendOrderFail_Num") + iRt.ToString(), "");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception in the body, such as a trade date that fails to parse or a missing
                // option snapshot, is logged by its message and ends in false.
                NLogger.LogBusiError(e.Message, "");
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Sets the side before Reset so that a later SetHQ defaults the stop-loss from DownPx.
        /// </summary>
        public StandardGrid()        
        {
            this._direction = '1';
            Reset();
        }
      
        /// <summary>
        /// Restores the default parameters. PriceStep is still 0 before any SetHQ, so the setters
        /// keep these values unrounded, and PrePrice stays 1000.
        /// </summary>
        public void Reset()
        {
            //setting...
            this.GridCount = 1;
            this.Interval = 0;
            this.ProfitPrice = 0;
            this.LossPrice = 0;
            this.PrePrice = 1000;
            this.EnableLoss = false;
        }

        #region 行情设置

        //行情设置
        public void SetHQ(RspQryHQSnapshot hq)
        {
            // Stored even when null, which makes Entrust refuse orders; PriceStep and the
            // parameters are then left unchanged.
            HQ = hq;
            if (hq != null)
            {
                // The step must be set before the values are rounded, since each setter snaps to
                // the current PriceStep. Example: Interval 0.37 with step 0.05 becomes 0.35.
                PriceStep = hq.PriceStep;
                this.Interval = CalIntPrice(Interval, PriceStep);
                this.ProfitPrice = CalIntPrice(ProfitPrice, PriceStep);
                this.LossPrice = CalIntPrice(LossPrice, PriceStep);
                this.PrePrice = CalIntPrice(PrePrice, PriceStep);

                // Replaces any stop-loss the user entered with the limit price on the side the
                // grid moves toward.
                if (this._direction == '1')
                {
                    this.LossPrice = this.HQ.DownPx;
                }
                else if (this._direction == '2')
                {
                    this.LossPrice = this.HQ.UpPx;
                }
            }
        }
        /// <summary>
        /// Snaps a price to the nearest multiple of step; NaN input becomes 0.
        /// </summary>
        double CalIntPrice(double pirce, double step)
        {
            if (double.IsNaN(pirce))
            {
                return 0;
            }
            else
            {
                double d = pirce / step;
                // A zero step gives Infinity, or NaN for 0/0, so the value comes back unrounded.
                // This is how the setters behave before SetHQ.
                if (double.IsInfinity(d) || double.IsNaN(d))
                {
                    return pirce;
                }
                else
                {
                    // Example: 10.37 / 0.05 = 207.4, which rounds to 207, giving 10.35. Math.Round
                    // defaults to banker's rounding, so an exact half goes to the even neighbour.
                    return Math.Round(d, 0) * step;
                }
            }
        }
        #endregion
        #region 通过委托回去行情

        /// <summary>
        /// Stores the side even without a snapshot. The stop-loss default only changes once a
        /// snapshot exists, and it is overwritten again by the next SetHQ.
        /// </summary>
        public void SetDirection(char entrustBs)
        {
            _direction = entrustBs;
            if (HQ == null)
            {
                return;
            }
            if (_direction == '1')
            {
                this.LossPrice = this.HQ.DownPx;
            }
            else if (_direction == '2')
            {
                this.LossPrice = this.HQ.UpPx;
            }
        }
        #endregion

        #region 自定义参数

        /// <summary>
        /// Not rounded or range-checked here. Entrust uses GridCount-1 to size the stop-loss range
        /// and sends it in the grid model.
        /// </summary>
        [AlgoParam]
        public int GridCount
        {
            get
            {
                return _gridCount;
            }
            set
            {
                _gridCount = value;
                this.RaisePropertyChanged("GridCount");
            }
        }

        [AlgoParam]
        public double Interval
        {
            get
            {
                return this._interval;
            }
            set
            {
                // Rounded with the PriceStep current at assignment; a later PriceStep change does
                // not re-round the stored value.
                _interval = CalIntPrice(value, PriceStep);
                this.RaisePropertyChanged("Interval");
            }
        }

        [AlgoParam]
        public double ProfitPrice
        {
            get
            {
                return _upInterval;
            }
            set
            {
                // Stored as a price here but sent as a tick count, Math.Round(ProfitPrice /
                // PriceStep), for both directions.
                _upInterval = CalIntPrice(value, PriceStep);
                this.RaisePropertyChanged("ProfitPrice");
            }
        }

        [AlgoParam]
        public double LossPrice
        {
            get
            {
                return _losePrice;
            }
            set
            {
                // Snapped to tick. Entrust compares it against the outermost grid level only when
                // EnableLoss is true.
                _losePrice = CalIntPrice(value, PriceStep);
                this.RaisePropertyChanged("LossPrice");
            }
        }

        [AlgoParam]
        public double PrePrice
        {
            get
            {
                return _prePrice;
            }
            set
            {
                // Sent as PreTick, Math.Round(PrePrice / PriceStep); the Reset default of 1000
                // with step 0.5 gives 2000.
                _prePrice = CalIntPrice(value, PriceStep);
                this.RaisePropertyChanged("PrePrice");
            }
        }

        /// <summary>
        /// Setting this only raises PropertyChanged; values already stored keep their old rounding
        /// until they are assigned again.
        /// </summary>
        public double PriceStep
        {
            get
            {
                return _priceStep;
            }
            set
            {
                _priceStep = value;
                this.RaisePropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// Turns on the stop-loss range check in Entrust, and the stop-loss line in the
        /// confirmation text, and is sent along with LossPrice in the grid model.
        /// </summary>
        [AlgoParam]
        public bool EnableLoss
        {
            get
            {
                return _enableLoss;
            }
            set
            {
                _enableLoss = value;
                this.RaisePropertyChanged("EnableLoss");
            }
        }
        #endregion
    }
}
