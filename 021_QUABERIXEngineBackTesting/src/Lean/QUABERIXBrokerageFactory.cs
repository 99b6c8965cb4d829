/*
 * Creates the QUABERIXBrokerage instances that LEAN asks for and keeps a process-wide registry of
 * them, keyed by algorithm ID, so other code can find the brokerage of a running algorithm.
 * CreateBrokerage registers each new instance, and GetBrokerageByAlgorithmId reads it back.
 */
using QuantConnect.Brokerages;
using QuantConnect.Interfaces;
using QuantConnect.Packets;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class QUABERIXBrokerageFactory : BrokerageFactory
    {
        /// <summary>
        /// Static, so every factory instance shares one registry.
        /// </summary>
        private static ConcurrentDictionary<string, QUABERIXBrokerage> Brokerages;
        static QUABERIXBrokerageFactory()
        {
            Brokerages = new ConcurrentDictionary<string, QUABERIXBrokerage>();
        }

        /// <summary>
        /// Returns null when no brokerage is registered under the id.
        /// </summary>
        public static QUABERIXBrokerage GetBrokerageByAlgorithmId(string id)
        {
            QUABERIXBrokerage brokerage = null;
            Brokerages.TryGetValue(id, out brokerage);
            return brokerage;
        }

        public QUABERIXBrokerageFactory() : base(typeof(QUABERIXBrokerage))
        {
        }

        public override Dictionary<string, string> BrokerageData => new Dictionary<string, string>();

        public override IBrokerageModel BrokerageModel => new QUABERIXBrokerageModel();

        public override IBrokerage CreateBrokerage(LiveNodePacket job, IAlgorithm algorithm)
        {
            var brokerage = new QUABERIXBrokerage(algorithm);
            // A later brokerage with the same algorithm ID replaces the earlier one, so lookups
            // return the newest.
            Brokerages.AddOrUpdate(job.AlgorithmId, brokerage, (k, v) => brokerage);
            return brokerage;
        }

        public override void Dispose()
        {
        }
    }
}
