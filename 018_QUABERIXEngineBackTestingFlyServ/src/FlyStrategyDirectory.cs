using HSUCF.Log;
using QUABERIX.Core.Financing;
using QUABERIX.Core.Types;
using QUABERIX.Engine.BackTesting.BackTesting;
using QUABERIX.Engine.BackTesting.Datafeeds;
using QUABERIX.Engine.BackTesting.Exchanges;
using QUABERIX.Engine.BackTesting.Logging;
using QUABERIX.Engine.BackTesting.Manager;
using QUABERIX.Engine.BackTesting.Orders;
using QUABERIX.Engine.BackTesting.Queuing;
using QUABERIX.Engine.BackTesting.RemoteExec;
using QUABERIX.Engine.BackTesting.Remoting;
using QUABERIX.Engine.BackTesting.Server;
using QUABERIX.Engine.BackTesting.Strategy.SCRecords;
using QUABERIX.Engine.BackTesting.Strategy.SCStrategy;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
	/// <summary>
	/// Directories form a tree through ParentDirectoryId, which refers to another directory's
	/// DirectoryId.
	/// </summary>
	public class FlyStrategyDirectory : IStrategyDirectory
	{
		public string ParentDirectoryId { get; set; }

		public string DirectoryId { get; set; }

		public string DirectoryName { get; set; }

		/// <summary>
		/// When true, callers of IStrategyDirectory are expected to refuse changes to this
		/// directory.
		/// </summary>
		public bool Readonly { get; set; }
	}
}
