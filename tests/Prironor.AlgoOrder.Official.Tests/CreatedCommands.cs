using System;
using System.Collections.Concurrent;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Config;
using Prironor.DataModel.TradeCmd;

namespace Prironor.AlgoOrder.Official.Tests
{
    /// <summary>
    /// The trade commands the local command frame reports created while an algorithm sends
    /// (the order confirmation prompt switched off).
    /// </summary>
    internal sealed class CreatedCommands : IDisposable
    {
        private readonly BlockingCollection<TradeCmd> created = new BlockingCollection<TradeCmd>();

        public CreatedCommands()
        {
            WpfTypes.Install();
            ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
            CMDService.GetInstance().RspCreateTradeCmdNotify += OnCreated;
        }

        private void OnCreated(TradeCmd cmd, int requestId, bool isLast)
        {
            created.Add(cmd);
        }

        /// <summary>
        /// The next command created, or null when none comes.
        /// </summary>
        public TradeCmd Next(int timeout = 5000)
        {
            return created.TryTake(out TradeCmd cmd, timeout) ? cmd : null;
        }

        public void Dispose()
        {
            CMDService.GetInstance().RspCreateTradeCmdNotify -= OnCreated;
        }
    }
}
