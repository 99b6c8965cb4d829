using System;
using System.Windows;
using System.Windows.Threading;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;

namespace Prironor.Plugin.OptComb.Tests
{
    /// <summary>
    /// An option account on the Shanghai option exchange: the contracts in the code table, its
    /// counter holding a long 3.0 call, a short 3.1 call of the same month and a short 3.2 call of
    /// a later month, and its positions loaded the way the login loads them.
    /// </summary>
    public class OptionAccount
    {
        public const string Exchange = "SHO";
        public const string LongCall = "10000001";
        public const string ShortCall = "10000002";
        public const string ShortCallLater = "10000003";

        internal readonly OptionCounter Counter;

        public UserBase User { get; } = new UserBase { AccountID = "880001", ServerKey = "optcounter" };

        public OptionAccount()
        {
            Contract(LongCall, "50ETF购12月3000", 3.0, 20271222);
            Contract(ShortCall, "50ETF购12月3100", 3.1, 20271222);
            Contract(ShortCallLater, "50ETF购3月3200", 3.2, 20280322);
            Counter = new OptionCounter(User);
            Counter.Hold(LongCall, Exchange, '1', 2);
            Counter.Hold(ShortCall, Exchange, '2', 2);
            Counter.Hold(ShortCallLater, Exchange, '2', 2);
            ClientService.GetInstance().QryHold(new ReqQryField(), User);
            ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
        }

        private static void Contract(string code, string name, double strike, int expiry)
        {
            PublicDataService.GetInstance().SetMarket(Exchange, new RspQryHQSnapshot
            {
                Code = code,
                CodeName = name,
                ExchangeType = Exchange,
                OptionsType = 'C',
                ExePrice = strike,
                ExeEndDate = expiry,
                UnderlyingCode = "510050",
                ContractUnit = 10000,
                PriceStep = 0.0001
            });
        }

        /// <summary>
        /// A dispatcher on the test's thread and the application object whose dispatcher the view
        /// models post their list changes to.
        /// </summary>
        public static void StartUi()
        {
            Dispatcher.CurrentDispatcher.VerifyAccess();
            new Application();
        }

        /// <summary>
        /// Runs what the view models posted to the dispatcher.
        /// </summary>
        public static void RunUi()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => frame.Continue = false));
            Dispatcher.PushFrame(frame);
        }
    }
}
