/*
 * Backs paint buttons with one command whose string argument picks an action; the argument "1"
 * fetches a PLineTrade for a shared chart key and publishes it on the UCF event aggregator. The
 * key is static, so every PaintVM shares it, and each new instance clears it so the next click
 * generates a fresh one.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.KLines;
using System.Windows.Input;

namespace Prironor.Plugin.KLines.Mode
{
    public class PaintVM
    {
        public PaintVM()
        {
            PChart = string.Empty;
        }

        public ICommand PaintBtnClickCommand
        {
            get { return new RelayCommand<string>(BtnClick); }
        }
        /// <summary>
        /// Static, so constructing any PaintVM resets the key seen by every other instance.
        /// </summary>
        static string PChart = string.Empty;
        private void BtnClick(string i)
        {
            if (string.IsNullOrEmpty(i))
            {
                return;
            }
            if (PChart == string.Empty)
            {
                PChart = Util.GenerateUniqueText();
            }

            if (string.IsNullOrEmpty(PChart))
                return;

            switch (i)
            {
                case "1":
                    {
                        var pLineTrade = Prironor.Business.Core.Services.KTradeService.GetInstance().GetOnePLineTrade(PChart);
                        HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<PLineTrade>(pLineTrade, false, null);
                        break;
                    }
                case "2":
                    break;
                case "3":
                    break;
                case "4":
                    break;
                case "5":
                    break;
                case "6":
                    break;
            }
        }
    }
}
