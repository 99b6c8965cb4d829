/*
 * Backs a batch-import screen for condition orders. CreateConditionInfo validates each imported
 * row (ConditionImportInfo), turns it into a ConditionInfo and flags the row through IsFalse. The
 * constructor validates every row once, so flags exist before anything is shown. LoadedCommand
 * then fills the bound ConditionInfos collection from a private copy of the input list.
 * CheckCommand re-validates rows and reports the first row with an error, while OkCommand rebuilds
 * each selected, unflagged row, passes the valid ones to ConditionModel, logs them and finally
 * runs the caller's callback; AllCheckedCommand pushes the select-all checkbox state onto every
 * row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.Plugin.Trade.Model;
using HSUCF.WPF.Controls;
using System.Windows.Input;
using Prironor.Common.Utilities;
using System.Windows;
using Prironor.Common;
using Prironor.Common.Converters;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Business.Core;
using Prironor.DataModel.Common;
using System.Windows.Controls;
using System.Threading;
using Prironor.Business.Core.Services;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    internal class ConditionImportViewModel: ViewModelBase
    {
        /// <summary>
        /// A copy of the constructor's list made as its own List object, but holding the same row
        /// objects, so IsFalse flags set during construction are visible on the rows shown later.
        /// </summary>
        List<ConditionImportInfo> importConditionInfoList;
        /// <summary>
        /// Callback supplied by the caller, run once at the end of Ok whether or not any row was
        /// submitted; it may be null.
        /// </summary>
        Action _onImportAction;

        #region Construct
        public ConditionImportViewModel(List<ConditionImportInfo> conditionInfoList, Action onImportAction)
        {
            importConditionInfoList = new List<ConditionImportInfo>(conditionInfoList);
            // Starts empty; rows are added only when LoadedCommand executes Loaded.
            ConditionInfos = new ObservableCollection<ConditionImportInfo>();
            _onImportAction = onImportAction;
            // Only AllCheckedChange copies this value onto the rows' IsSelect, so setting it here
            // changes no row.
            IsSelectAllChecked = true;
            // This validation pass runs only for its side effects: the returned ConditionInfo and
            // the message are discarded, but each row's IsFalse flag, and possibly its
            // ContractCode, is updated, and Ok later reads that flag to skip invalid rows.
            foreach (ConditionImportInfo conditionImportInfo in conditionInfoList)
            {
                string check = string.Empty;
                ConditionInfo newInfo = CreateConditionInfo(conditionImportInfo, ref check);
            }
        }
        #endregion



        #region 变量
        /// <summary>
        /// Collection the view binds to; Loaded fills it from importConditionInfoList.
        /// </summary>
        public ObservableCollection<ConditionImportInfo> ConditionInfos
        {
            get { return GetValue(() => ConditionInfos); }
            set { SetValue(() => ConditionInfos, value); }

        }
        public bool IsSelectAllChecked
        {
            get { return GetValue(() => IsSelectAllChecked); }
            set { SetValue(() => IsSelectAllChecked, value); }
        }
        /// <summary>
        /// Each command getter returns a new RelayCommand wrapping one private method.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(Loaded);

            }
        }
        public ICommand AllCheckedCommand
        {
            get
            {
                return new RelayCommand(AllCheckedChange);

            }
        }
        public ICommand OkCommand
        {
            get { return new RelayCommand(Ok); }
        }
        public ICommand CheckCommand
        {
            get { return new RelayCommand(Check); }
        }


        #endregion



        #region 自定义函数

        /// <summary>
        /// 验证需要提交创建的条件单，将导入的数据转化为条件单类
        /// </summary>
        public ConditionInfo CreateConditionInfo(ConditionImportInfo info, ref string check)
        {
            // Validation runs field by field and never stops early. Every failure sets
            // info.IsFalse to 1 and assigns, rather than appends, a localized message to check, so
            // afterwards check holds only the message of the last failing field and is untouched
            // when all fields pass. IsFalse is reset to 0 first, so a row that has been corrected
            // is unflagged on the next call. A ConditionInfo is returned even for an invalid row,
            // with the failed fields unset or set to 0.
            info.IsFalse = 0;
            ConditionInfo m_Info = new ConditionInfo();
            // The fund account is accepted only if ClientService resolves it to a user; otherwise
            // FundAccount stays unset.
            if (ClientService.GetInstance().GetUserBaseByStrAcount(info.FundAccount, string.Empty, '\0') != null)
            {
                m_Info.FundAccount = info.FundAccount;
            }
            else
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_FundAcountisnotme")
                         + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;                
            }
            m_Info.UpdateTime = DateTime.Now;
            m_Info.CDStatu = ConditionStatu.run;
            //验证合约
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(info.ContractCode, string.Empty);
            // A contract counts as valid when a last quote snapshot exists for the code. The row's
            // ContractCode is then rewritten to the snapshot's Code, and hq is reused below for
            // the exchange check.
            if (hq != null)
            {
                info.ContractCode = hq.Code;
                m_Info.EntrustCode = info.ContractCode;
                m_Info.ExchangeType = hq.ExchangeType;
            }
            else
            {
                check = ResourceUtility.LoadString("ConditionOrders_Contract_error")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;
            }
            // Each EntrustConverter lookup maps a display name to a code character; a '\0' result
            // is treated as an unrecognized name.
            m_Info.EntrustBs = Convert.ToChar((EntrustConverter.GetBsbyName(info.EntrustBs).ToString()));
            if (m_Info.EntrustBs == '\0')
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_EntrustBsisnotme")
                       + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;
            }
            m_Info.EntrustKp = Convert.ToChar((EntrustConverter.GetKpFromName(info.EntrustKp).ToString()));
            if (m_Info.EntrustKp == '\0')
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_EntrustKpisnotme")
                    + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;
            }
            else if (m_Info.EntrustKp == '4')
            {
                // For EntrustKp code '4' the contract's exchange type must be "01" or "02". The
                // check is skipped when no quote was found, because that case is already flagged
                // above.
                if (hq != null && hq.ExchangeType != "01" && hq.ExchangeType != "02")
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrderser_StockPairisnotme");
                    info.IsFalse = 1;
                }
            }
            m_Info.Weavetype = Convert.ToChar((EntrustConverter.GetWeavebyName(info.WeaveType).ToString()));
            if (m_Info.Weavetype == '\0')
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_WeaveTypeisnotme")
                    + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;
            }
            m_Info.HedgeType = Convert.ToChar((EntrustConverter.GetHedgybyName(info.HedgeType).ToString()));
            if (m_Info.HedgeType == '\0')
            {
                check =  ResourceUtility.LoadString("ConditionOrders_selectRev_hedgyTypeisnotme") 
                    + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                info.IsFalse = 1;
            }
            //验证委托价格
            /*￥最新价￥，￥卖一价￥，￥买一价￥*/
            if (info.EntrustPrice == Prironor.DataModel.Common.ResourceHelper.LoadString("TradePluginDC_TradePlugin_LatestPrice"))
            {
                m_Info.EntrustPrice = info.EntrustPrice;
            }
            else if (info.EntrustPrice == Prironor.DataModel.Common.ResourceHelper.LoadString("TradePluginDC_TradePlugin_Sell1Price"))
            {
                m_Info.EntrustPrice = info.EntrustPrice;
            }
            else if (info.EntrustPrice == Prironor.DataModel.Common.ResourceHelper.LoadString("TradePluginDC_TradePlugin_Buy1Price"))
            {
                m_Info.EntrustPrice = info.EntrustPrice;
            }
            else
            {
                try
                {
                    // The text is parsed only to test that it is numeric, and the number is
                    // discarded; on failure the row is flagged and EntrustPrice stays unset.
                    Convert.ToDouble(info.EntrustPrice);
                    m_Info.EntrustPrice = info.EntrustPrice;
                }
                catch
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrderser_EntrustPriceisnotme")
                          + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight")
                          + ResourceUtility.LoadString("ConditionOrders_conOrderser_PriceEx");
                    info.IsFalse = 1;
                }
            }

            // Example: OverTick "3" stores 3 with IsOverTickAdded true. "0" or "-2" gives
            // IsOverTickAdded false. Unparsable text also gives false, and in addition stores 0
            // and flags the row.
            int overTick = 0;
            try
            {
                overTick = Convert.ToInt32(info.OverTick);                
            }
            catch
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_OverTick")
                         +ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                overTick = 0;
                info.IsFalse = 1;
            }
            if (overTick > 0)
            {
                m_Info.IsOverTickAdded = true;
            }
            else
            {
                m_Info.IsOverTickAdded = false;
            }
            m_Info.OverTick = overTick;
            

            try
            {
                // A non-integer amount such as "1.5" makes Convert.ToInt32 throw, so 0 is stored
                // and the row is flagged.
                m_Info.EntrustAmount = Convert.ToInt32(info.EntrustAmount);
            }
            catch
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrderser_EntrustAmount")
                    + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight")
                         + ResourceUtility.LoadString("ConditionOrderser_AmountError"); 
                m_Info.EntrustAmount = 0;
                info.IsFalse = 1;
            }
            //验证触发条件
            if (info.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType0"))
            {
                // The four localized condition-type names map to CoditionType values. With no
                // match, CDType keeps the value a new ConditionInfo starts with, and the row is
                // flagged.
                m_Info.CDType = CoditionType.PriceEntrust;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType1"))
            {
                m_Info.CDType = CoditionType.TimeEntrust;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType2"))
            {
                m_Info.CDType = CoditionType.ManualEntrust;
            }
            else if (info.CoditionType == ResourceUtility.LoadString("ConditionOrders_conOrders_CoditionType3"))
            {
                m_Info.CDType = CoditionType.Map;
            }
            else
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrders_ConditionType")
                    + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight")
                         + ResourceUtility.LoadString("ConditionOrderser_AmountError");
                info.IsFalse=1;
            }
            // A price trigger needs both an operator from the four ConstDefine comparisons and a
            // numeric LastPriceEx. When LastExpress is empty both checks fail, so check ends up
            // holding the last-price message.
            if (m_Info.CDType == CoditionType.PriceEntrust)
            {
                if (!string.IsNullOrEmpty(info.LastExpress))
                {
                    if (info.LastExpress == Prironor.DataModel.Common.ConstDefine.Greater || info.LastExpress == Prironor.DataModel.Common.ConstDefine.Less
                        || info.LastExpress == Prironor.DataModel.Common.ConstDefine.GreaterOrEqual || info.LastExpress == Prironor.DataModel.Common.ConstDefine.LessOrEqual)
                    {
                        m_Info.LastExpress = info.LastExpress;
                    }
                    else
                    {
                        check = ResourceUtility.LoadString("ConditionOrders_conOrders_LastExpress")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                        info.IsFalse = 1;
                    }
                }
                else
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_LastExpress")
                       + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    info.IsFalse = 1;
                }
                // LastPriceEx is parsed whenever operator text is present, even if that operator
                // was rejected above.
                if (!string.IsNullOrEmpty(info.LastExpress))
                {
                    try
                    {
                        m_Info.LastPriceEx = Convert.ToDouble(info.LastPriceEx);
                    }
                    catch
                    {
                        check = ResourceUtility.LoadString("ConditionOrders_conOrders_LastPrice")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                        info.IsFalse = 1;
                    }
                }
                else
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_LastPrice")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    info.IsFalse = 1;
                }
            }
            else if (m_Info.CDType == CoditionType.TimeEntrust)
            {
                try
                {
                    // The trigger time text is placed on the exchange's current date. For example,
                    // TriggerTime "09:30:00" becomes that date's short-date string followed by "
                    // 09:30:00", which Convert.ToDateTime then parses using the current culture.
                    DateTime exchangeTime = PublicDataService.GetInstance().GetCurrentExchangeTime(string.Empty);
                    string strTime = exchangeTime.ToShortDateString().ToString() + " " + info.TriggerTime;
                    m_Info.TriggerTime = Convert.ToDateTime(strTime);
                }
                catch
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_TriggerTime")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    m_Info.TriggerTime = default(DateTime);
                    info.IsFalse = 1;
                }
            }
            // Both comparisons test the description of TimeType.Forever, so that is the only
            // accepted text. Any other text still sets Forever but flags the row.
            if (info.TimeType == ConditionModel.GetDescriByEnumValue(TimeType.Forever))
            {
                m_Info.timetype = TimeType.Forever;
            }
            else if (info.TimeType == ConditionModel.GetDescriByEnumValue(TimeType.Forever))
            {
                m_Info.timetype = TimeType.Forever;
            }
            else
            {
                m_Info.timetype = TimeType.Forever;
                info.IsFalse = 1;
                check = ResourceUtility.LoadString("ConditionOrders_conOrders_TimeType")
                   + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
            }
            //验证是否追价


            if (!string.IsNullOrEmpty(info.AddPriceEx))
            {
                //有追价
                double additionalPrice = 0;
                // Example: AddPriceEx "0.5" with one of the four ConstDefine operators sets
                // IsAdditional true and AddPriceEx 0.5. "0", a negative number or unparsable text
                // leaves IsAdditional false and stores no operator or price; only the unparsable
                // text flags the row.
                try
                {
                    additionalPrice = Convert.ToDouble(info.AddPriceEx);
                }
                catch
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_AdditionalPrice")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    additionalPrice = 0;
                    info.IsFalse = 1;
                }
                if (additionalPrice > 0)
                {
                //追价的价格大于0
                    if (!(info.AddPriceExpress == Prironor.DataModel.Common.ConstDefine.Greater) && !(info.AddPriceExpress == Prironor.DataModel.Common.ConstDefine.Less)
                    && !(info.AddPriceExpress == Prironor.DataModel.Common.ConstDefine.GreaterOrEqual) && !(info.AddPriceExpress == Prironor.DataModel.Common.ConstDefine.LessOrEqual))
                    {
                        // A positive price paired with any other operator flags the row, and
                        // IsAdditional is not set.
                        info.IsFalse = 1;
                        check = ResourceUtility.LoadString("ConditionOrders_conOrders_AddPriceExpress")
                                  + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    }
                    else
                    {
                        m_Info.IsAdditional = true;
                        m_Info.AddPriceExpress = info.AddPriceExpress;
                        m_Info.AddPriceEx = additionalPrice;
                    }
                }
                else
                {
                    m_Info.IsAdditional = false;
                }
            }
            else
            {
                //追价为空
                m_Info.IsAdditional = false;
                m_Info.AddPriceExpress = "";
                m_Info.AddPriceEx = 0;
            }
                      

            //验证止损方式
            if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.None))
            {
                // The stop-loss type is matched against the description text of each StopLossType
                // value. If nothing matches, the row is flagged and the type falls back to None,
                // which then skips both price parses below.
                m_Info.SLType = StopLossType.None;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.LimitProfitAndLoss))
            {
                m_Info.SLType = StopLossType.LimitProfitAndLoss;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.LimitProfit))
            {
                m_Info.SLType = StopLossType.LimitProfit;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.LimitLoss))
            {
                m_Info.SLType = StopLossType.LimitLoss;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.SpecifiedProfitAndLoss))
            {
                m_Info.SLType = StopLossType.SpecifiedProfitAndLoss;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.SpecifiedProfit))
            {
                m_Info.SLType = StopLossType.SpecifiedProfit;
            }
            else if (info.StopLossType == ConditionModel.GetDescriByEnumValue(StopLossType.SpecifiedLoss))
            {
                m_Info.SLType = StopLossType.SpecifiedLoss;
            }
            else
            {
                check = ResourceUtility.LoadString("ConditionOrders_conOrders_StopLossType")
                        + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                m_Info.SLType = StopLossType.None;
                info.IsFalse = 1;
            }
            //是否有止赢
            if (m_Info.SLType != StopLossType.None && m_Info.SLType != StopLossType.LimitLoss && m_Info.SLType != StopLossType.SpecifiedLoss)
            {
                // A profit price is parsed for every type except None, LimitLoss and
                // SpecifiedLoss. A loss price is parsed for every type except None, LimitProfit
                // and SpecifiedProfit. So LimitProfitAndLoss and SpecifiedProfitAndLoss parse both
                // prices.
                try
                {
                    m_Info.LProfitPrice = Convert.ToDouble(info.LProfitPrice);
                }
                catch
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_LProfitPrice")
                           + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    m_Info.LProfitPrice = 0;
                    info.IsFalse = 1;
                }
            }
            //是否有止损
            if (m_Info.SLType != StopLossType.None && m_Info.SLType != StopLossType.LimitProfit && m_Info.SLType != StopLossType.SpecifiedProfit)
            {
                try
                {
                    m_Info.LLossPrice = Convert.ToDouble(info.LLossPrice);
                }
                catch
                {
                    check = ResourceUtility.LoadString("ConditionOrders_conOrders_LLossPrice")
                           + ResourceUtility.LoadString("ConditionOrders_conOrders_NotRight");
                    m_Info.LLossPrice = 0;
                    info.IsFalse = 1;
                }
            }
            m_Info.IsCondition = false;

            return m_Info; 
        }

        private void Loaded()
        {
            // Copies the rows from the private list into the bound collection; each execution
            // appends all rows again.
            foreach (ConditionImportInfo info in importConditionInfoList)
            {
                
                ConditionInfos.Add(info); 
            }
        }
        private void AllCheckedChange()
        {
            // Reads IsSelectAllChecked when the command runs and writes it to every displayed row,
            // overwriting each row's own choice.
            foreach (ConditionImportInfo info in ConditionInfos)
            {
                info.IsSelect = IsSelectAllChecked;
            }
        }

        private void Ok()
        {
            // Reverse() is LINQ's Enumerable.Reverse, which buffers the rows. Submission therefore
            // starts from the last row, and AddCondition receives conditions in the reverse of the
            // displayed order.
            foreach (ConditionImportInfo info in ConditionInfos.Reverse())
            {
                // Only selected rows not already flagged by an earlier validation (from the
                // constructor or Check) are considered; flagged rows are skipped without being
                // re-validated.
                if (info.IsSelect)
                    if (info.IsFalse != 1)
                    {
                        string check = string.Empty;
                    // Re-validation rebuilds the ConditionInfo from the row's current values,
                    // which may have been edited since the constructor ran, and it refreshes
                    // IsFalse.
                    ConditionInfo info1 = CreateConditionInfo(info, ref check);
                    // Blocks the calling thread for about 1 ms for each row rebuilt.
                    Thread.Sleep(1);
                    // Only rows whose re-validation produced no message are added, with the second
                    // AddCondition argument passed as false.
                    if (check == "")
                    {
                        ConditionModel.GetInstance().AddCondition(info1,false);
                        // Writes one business log line per submitted condition, recording its
                        // fields.
                        NLogger.LogBusiBasic(string.Format("创建条件单：条件单ID={0},条件单触发类型:{1} ,条件单合约:{2},触发价格运算符：{3} ，触发价格：{4} ，条件有限时间：{5},委托价：{6} ，委托买卖方向：{7} ，委托开平：{8} , 委托数量：{9} ", info1.ConditionID, info1.CDType.ToString(), info1.EntrustCode, info1.LastExpress, info1.LastPriceEx, info1.OverTick, info1.EntrustPrice, info1.EntrustBs, info1.EntrustKp, info1.EntrustAmount) + "," +
                                 string.Format("止损方式：{0},有效时间类型：{1},是否追价：{2},追价运算符：{3},追价价格：{4},止盈价格：{5},止损价格：{6}", info1.SLType, info1.timetype, info1.IsAdditional, info1.AddPriceExpress, info1.AddPriceEx, info1.LProfitPrice, info1.LLossPrice), string.Empty);
                    }
                }
                
            }            
                // Runs after the loop, even when no row was submitted.
                if (_onImportAction != null)
                {
                    _onImportAction();
                }           
            
        }

        private void Check()
        {
            // index counts rows from 1 in display order; for example, an error on the third row
            // reports 3.
            int index = 0;
            foreach (ConditionImportInfo info in ConditionInfos)
            {
                index++;
                string check = string.Empty;
                // Each row validated here has its IsFalse flag refreshed. Rows after the first
                // failing one keep their previous flag, because the loop returns at that point.
                CreateConditionInfo(info, ref check);
                if (check != string.Empty)
                {
                    // The message is two localized strings placed around the row number, followed
                    // by the row's error text.
                    HsMessageBox.Show(string.Format("{0}{1}{2}{3}", ResourceUtility.LoadString("ConditionOrders_conOrder_Line")
                        , Convert.ToString(index)
                        , ResourceUtility.LoadString("ConditionOrders_conOrders_Line"), check));
                    return;
                }
            }

        }
        #endregion
    }
}
