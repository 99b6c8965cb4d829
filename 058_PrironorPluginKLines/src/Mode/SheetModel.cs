/*
 * View model for a window that builds either a conditional order or a take-profit/stop-loss order
 * for one security. The constructor seeds a KTradeCmd from a quote snapshot and fixes the order
 * kind from its parm argument. The bound command then checks holdings, the latest price and the
 * login, fills in the remaining fields, stores the order through KTradeService and publishes it.
 * CurrObject must be called with the hosting window so the command can close it afterwards.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.KLines;
using Prironor.Plugin.KLines.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prironor.Common.Extend;

namespace Prironor.Plugin.KLines.Mode
{
    public class SheetModel : ViewModelBase
    {

        /// <summary>
        /// Selected trigger; on submit its Cond string is copied into TradeCmd.ExeCondition.
        /// </summary>
        public Condition DefaultCondition
        {
            get { return GetValue(() => DefaultCondition); }
            set { SetValue(() => DefaultCondition, value); }
        }

        public List<Condition> ExeCondition
        {
            get { return GetValue(() => ExeCondition); }
            set { SetValue(() => ExeCondition, value); }
        }


        public KTradeCmd TradeCmd
        {
            get { return GetValue(() => TradeCmd); }
            set { SetValue(() => TradeCmd, value); }
        }

        /// <summary>
        /// 买
        /// </summary>
        public bool IsBuy
        {
            get { return GetValue(() => IsBuy); }
            set { SetValue(() => IsBuy, value); }
        }

        /// <summary>
        ///  卖
        /// </summary>
        public bool IsSale
        {
            get { return GetValue(() => IsSale); }
            set { SetValue(() => IsSale, value); }
        }

        /// <summary>
        /// Static, so across all instances it holds only the window most recently passed to
        /// CurrObject.
        /// </summary>
        public static SheetView Viewobj;
        //类型 0 条件单 1 止盈止损 
        private char Type;

        /// <summary>
        /// A parm other than "0" or "1" leaves Type at '\0', so submission then neither sets
        /// EntrustKp nor computes prices.
        /// </summary>
        public SheetModel(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot code, string parm)
        {
            TradeCmd = new KTradeCmd();
            TradeCmd.EntrustCode = code.Code;
            TradeCmd.ExchangeType = code.ExchangeType;
            TradeCmd.CodeName = code.CodeName;
            ExeCondition = new List<Condition>();
            Condition modle = new Condition() { Cond =  "StrLang.LargeOrEqual" };
            Condition modle2 = new Condition() { Cond =  "StrLang.LessOrEqual" };
            ExeCondition.Add(modle);
            ExeCondition.Add(modle2);
            DefaultCondition = ExeCondition.First();
            if (parm == "0")
            {
                Type = '0';
            }

            if (parm == "1")
            {
                Type = '1';
            }
            BusiType type = PublicDataService.GetInstance().GetCodeType(code.Code, code.ExchangeType);
            // For non-BusiSopt codes the side is preset: buy for a conditional order, sell for a
            // stop order. For BusiSopt both flags stay false and the view enables the side
            // controls instead.
            if (parm == "0" && type != BusiType.BusiSopt)
            {
                IsBuy = true; ;
            }
            else if (parm == "1" && type != BusiType.BusiSopt)
            {
                IsSale = true;
            }
           
        }
        /// <summary>
        /// 下条件单主函数
        /// </summary>
        public ICommand BtnClickCommand
        {
            get { return new RelayCommand<object>(BtnClick); }
        }

        /// <summary>
        /// Only the argument "1" submits; any other value just closes the window, and an early
        /// return inside the submit path leaves the window open.
        /// </summary>
        private void BtnClick(object i)
        {
            if ((i as string) == "1")
            {
                if (IsBuy == true)
                {
                    TradeCmd.EntrustBs = '1';
                }

                // Checked after IsBuy, so sell wins if both flags are set.
                if (IsSale == true)
                {
                    TradeCmd.EntrustBs = '2';
                }

                //赋值持仓信息
                var holds = ClientService.GetInstance().GetAllHolds("").Where(p => p.EntrustCode == TradeCmd.EntrustCode && p.EntrustBs != TradeCmd.EntrustBs && p.ExchangeType == TradeCmd.ExchangeType).ToList();

                // Holds are those on the same code and exchange with the opposite side; a stop
                // order with none is dropped silently.
                if (holds.Count == 0 && Type == '1')
                {
                    return;
                }
                var lastHq = PublicDataService.GetInstance().GetLastHQ(TradeCmd.EntrustCode, TradeCmd.ExchangeType);
                TradeCmd.ExeCondition = this.DefaultCondition.Cond;

                if (Type == '0')
                {
                    // Rejects a conditional order whose trigger is already met, e.g. a ≥ 10
                    // condition when the last price is 10.5.
                    if (TradeCmd.ExeCondition == "StrLang.LargeOrEqual" && lastHq.LastPx >= TradeCmd.ExePrice)
                    {
                        return;
                    }
                    else if (TradeCmd.ExeCondition == "StrLang.LessOrEqual" && lastHq.LastPx <= TradeCmd.ExePrice)
                    {
                        return;
                    }
                }
                //开平 0  条件   1 止盈止损
                if (Type == '0')
                {
                    TradeCmd.EntrustKp = '1';
                }

                if (Type == '1')
                {
                    TradeCmd.EntrustKp = '2';
                    if (IsBuy == true)
                    {
                        // Prices come from the first matching hold: an average of 100 with
                        // TargetProfitSpot 5 and StopLossSpot 3 gives target 95 and stop 103 when
                        // buying, and 105 and 97 when selling.
                        TradeCmd.TargetProfitPrice = holds[0].AveragePrice * (1d - TradeCmd.TargetProfitSpot / 100d);
                        TradeCmd.StopLossPrice = holds[0].AveragePrice * (1d + TradeCmd.StopLossSpot / 100d);
                    }

                    if (IsSale == true)
                    {
                        TradeCmd.TargetProfitPrice = holds[0].AveragePrice * (1d + TradeCmd.TargetProfitSpot / 100d);
                        TradeCmd.StopLossPrice = holds[0].AveragePrice * (1d - TradeCmd.StopLossSpot / 100d);
                    }
                }
                
                // Without a logged-in user a message is shown and nothing is stored or published.
                if (ClientService.GetInstance().CurUserBase == null)
                {
                    System.Windows.MessageBox.Show(Prironor.Common.Utilities.ResourceUtility.LoadString("KLine_Entrust_LoginFailure"));
                    return;
                }
                TradeCmd.Account = ClientService.GetInstance().CurOperatorNo;
                TradeCmd.Password = ClientService.GetInstance().CurUserBase.Password;

                // The generated text serves as both Refex and KCmd.
                TradeCmd.Refex = Util.GenerateUniqueText();

                TradeCmd.State = CmdState.Wait;
                TradeCmd.KCmd = TradeCmd.Refex;
                TradeCmd.Type = Type;
                // Stores the order in KTradeService, then broadcasts the same instance to event
                // subscribers.
                Business.Core.Services.KTradeService.GetInstance().SetDcicKTrade(TradeCmd);
                HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<KTradeCmd>(TradeCmd, false, null);
            }

            if(SheetModel.Viewobj != null)
            {
                SheetModel.Viewobj.Close();
            }
        }

        public void CurrObject(SheetView obj)
        {
            SheetModel.Viewobj = obj;
        }
    }
    public class Condition
    {
        public string Cond { get; set; }
    }
}
