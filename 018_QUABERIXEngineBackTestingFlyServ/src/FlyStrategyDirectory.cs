/*
 * Holds one strategy directory's id, its parent's id, its name and a read-only flag as settable
 * properties for IStrategyDirectory.
 */
using HSUCF.Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
	public class FlyStrategyDirectory : IStrategyDirectory
	{
		public string ParentDirectoryId { get; set; }

		public string DirectoryId { get; set; }

		public string DirectoryName { get; set; }

		public bool Readonly { get; set; }
	}
}
