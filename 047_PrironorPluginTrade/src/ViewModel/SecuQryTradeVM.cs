using System.Windows;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Mt.Common;
using Prironor.DataModel;
using Prironor.DataModel.Order.Request;
using Prironor.DataModel.Order.Response;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Core;
using Prironor.CustomControls.Controls.Dialogs;
using Prironor.Plugin.Trade.WINDOW;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// ViewModel of stock component
    /// </summary>
    public class SecuQryTradeVM : OptionQryTradeVM
    {
        /// <summary>
        /// Adds no state or behaviour of its own; everything comes from OptionQryTradeVM.
        /// </summary>
        public SecuQryTradeVM()
        {

        }
    }
}
