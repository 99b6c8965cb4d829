using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core;
using Prironor.Business.Core.Base;
using Mt.Common.Log;
using Mt.Common.Util;
using Prironor.DataModel.Enum;
using Prironor.DataModel.HQ;
using Prironor.DataModel.RefData.Secu;
using Prironor.Persistence.RefData;
using Prironor.Persistence.Trade.Dao;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.Util;
using Prironor.Plugin.Trade.View;
using Prironor.Plugin.Trade.ViewModel.Util;
using Mt.Util.Log;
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
            // Registers this instance for option code-change messages once, at creation.
            UcfContext.EventAggregator.Subscribe(this, null);
        }

         public void MsgHandle(OptionTradeHQCode value, string srcHandleID = null)
        { 
            // Repeated messages carrying the code already shown are ignored, so the quotes refresh
            // only when the instrument really changes. A null message throws here.
            if(CurrentCode != value.HQ) 
             { 

                 // The code is stored before refreshing, so later messages with this code are
                 // skipped.
                 CurrentCode= value.HQ;
                 UpdateQuote(value.HQ);
             }
        }
    }
}
