/*
 * Declares a view model whose class body holds only an empty constructor, so its behaviour and
 * state come from OptionQryTradeVM.
 */
using System.Windows;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.DataModel;
using Prironor.Log;
using Prironor.Persistence;
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// ViewModel of stock component
    /// </summary>
    public class SecuQryTradeVM : OptionQryTradeVM
    {
        public SecuQryTradeVM()
        {

        }
    }
}
