/*
 * Reads plugin descriptors from each *.xml file in a plugin directory and offers them as one flat
 * sequence. GetAllPlugins runs Setup under a lock on first use, with a Plugins folder beside the
 * assembly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QUABERIX.Tool.CodeEditor
{
	public static class PluginManager
	{
		private static readonly object locker = new object();

		public static string PluginPath { get; private set; }

		private static List<PluginInfoCollection> pluginInfoCollectionList = new List<PluginInfoCollection>();

		private static bool isSetupCompleted = false;

		public static void Setup(string pluginPath)
		{
			// A missing directory leaves isSetupCompleted false, so each GetAllPlugins call tries
			// Setup again.
			if (!Directory.Exists(pluginPath))
			{
				return;
			}
			PluginPath = pluginPath;
			foreach (string xml in Directory.EnumerateFiles(pluginPath, "*.xml"))
			{
				var pluginInfoCollection = PluginInfoCollection.Deserialize(File.ReadAllText(xml));
				if (pluginInfoCollection != null)
				{
					pluginInfoCollectionList.Add(pluginInfoCollection);
				}
			}
			isSetupCompleted = true;
		}

		public static IEnumerable<PluginInfo> GetAllPlugins()
		{
			lock (locker)
			{
				if (!isSetupCompleted)
				{
					Setup(Path.Combine(Path.GetDirectoryName(typeof(PluginManager).Assembly.Location), "Plugins"));
				}
				// Flattens the Plugins of every loaded collection, in load order, when the result
				// is enumerated.
				return pluginInfoCollectionList.SelectMany(c => c.Plugins);
			}
		}
	}
}
