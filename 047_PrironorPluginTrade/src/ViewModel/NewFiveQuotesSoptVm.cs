/*
 * Keeps a five-level option quote view in step with OptionTradeHQCode messages from the event
 * aggregator, reloading quotes only when a message carries a new HQ code.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;
using System;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 期权交易视图模型（5档行情）
    /// </summary>
    public class NewFiveQuotesSoptVm : NewFiveQuotesVm, IHandle<OptionTradeHQCode>
    {
         public NewFiveQuotesSoptVm() : base() 
        {
            UcfContext.EventAggregator.Subscribe(this, null);
        }

         public void MsgHandle(OptionTradeHQCode value, string srcHandleID = null)
        { 
            if(CurrentCode != value.HQ) 
             { 

                 // CurrentCode is set before UpdateQuote runs, so the check above already sees the
                 // new code when the next message arrives.
                 CurrentCode= value.HQ;
                 UpdateQuote(value.HQ);
             }
        }
    }
}
