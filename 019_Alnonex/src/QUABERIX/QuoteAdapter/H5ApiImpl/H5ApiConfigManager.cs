/*
 * Builds an XML configuration tree from a list of quote servers, saves it to the given path and
 * returns the same tree. GenerateSupportMkt groups hosts by market type, so servers that share a
 * type feed one supportMarket element. GenerateSupportMktEx instead writes one serverConfig block
 * per server, holding that server's market list and its connection hosts. Both methods can set a
 * debug log level on the root.
 */
using QUABERIX.Adapter.Quote;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace QUABERIX.QuoteAdapter.H5ApiImpl
{
	/// <summary>
	/// Creates the configuration file required for the API initialization
	/// </summary>
	public class H5ApiConfigManager
	{
		/// <summary>
		/// Generates configuration content based on the configuration data. 
		/// Write to configuration file and return to configuration content.
		/// </summary>
		/// <param name="serverList">Market Configuration Data</param>
		/// <param name="filePath">To generate the configuration file path</param>
		/// <param name="useDebugLogLevel">Whether to use LL_DEBUG log level</param>
		/// <returns>XML Document</returns>
		public static XElement GenerateSupportMkt(List<Server> serverList, string filePath, bool useDebugLogLevel)
		{
			XElement document = new XElement("root");
			List<string> marketTypesInConfig = new List<string>();

			foreach (Server server in serverList)
			{
				foreach (var mkt in server.Markets)
				{
					// Merges markets across servers: if a supportMarket with this marketType
					// already exists, the host is added to it, and its mic stays as set by the
					// first market seen. For example, two servers that both carry type "A" give
					// one element with both servers' hosts.
					var existingElm = document.Elements("supportMarket").FirstOrDefault(x =>
						x.Attribute("marketType").Value == mkt.MarketType);
					var marketElm = existingElm;
					if (marketElm == null)
					{
						marketElm = new XElement("supportMarket");
						marketElm.SetAttributeValue("mic", mkt.Describe);
						marketElm.SetAttributeValue("marketType", mkt.MarketType);
					}

					var host = new XElement("host");
					host.SetAttributeValue("ip", server.Ip);
					host.SetAttributeValue("port", server.Port);
					if (!marketTypesInConfig.Contains(mkt.MarketType))
						marketTypesInConfig.Add(mkt.MarketType);

					// AddFirst puts this host before every host already in the element, so a
					// selected market's server leads even when another server was seen earlier.
					// Unselected servers and all backup connects go to the end.
					if (mkt.IsSelected)
						marketElm.AddFirst(host);
					else
						marketElm.Add(host);

					foreach (var conn in server.BackupConnects)
					{
						host = new XElement("host");
						host.SetAttributeValue("ip", conn.IP);
						host.SetAttributeValue("port", conn.Port);
						marketElm.Add(host);

					}
					// A reused element is already in the tree, so only a newly created one is
					// attached.
					if (existingElm == null)
						document.Add(marketElm);
				}
			}

			// Holds the distinct market types in the order first seen, joined by "|", for example
			// "1|2". An empty server list gives an empty string.
			document.SetAttributeValue("marketTypes", string.Join("|", marketTypesInConfig));

			if (useDebugLogLevel)
			{
				document.SetAttributeValue("logLevel", "LL_DEBUG");
			}

			document.Save(filePath);
			return document;

		}

		/// <summary>
		/// Unlike GenerateSupportMkt, it does not merge servers and uses market.MIC as the mic.
		/// Each server's own ip and port come first in globalConnect, followed by its backups in
		/// list order.
		/// </summary>
		public static XElement GenerateSupportMktEx(List<Server> serverList, string filePath, bool useDebugLogLevel, string pushBidOff, string getGsdbjNapHq)
		{
			XElement document = new XElement("root");
			foreach (Server svr in serverList)
			{
				XElement childConfig = new XElement("serverConfig");
				childConfig.SetAttributeValue("noHeart", "true");
				childConfig.SetAttributeValue("noLog1Check", "true");
				childConfig.SetAttributeValue("userUserThreadLimit", "true");
				XElement markets = new XElement("marketTypes");
				foreach (Market market in svr.Markets)
				{
					XElement marketType = new XElement("supportMarket");
					marketType.SetAttributeValue("mic", market.MIC);
					marketType.SetAttributeValue("marketType", market.MarketType);
					marketType.SetAttributeValue("lastSaleWhenNoNew", "true");

					markets.Add(marketType);
				}
				childConfig.Add(markets);

				XElement globalConnect = new XElement("globalConnect");
				XElement mainConfig = new XElement("host");
				mainConfig.SetAttributeValue("ip", svr.Ip);
				mainConfig.SetAttributeValue("port", svr.Port);
				globalConnect.Add(mainConfig);

				foreach (BackupConnect backupConnect in svr.BackupConnects)
				{
					XElement backupConfig = new XElement("host");
					backupConfig.SetAttributeValue("ip", backupConnect.IP);
					backupConfig.SetAttributeValue("port", backupConnect.Port);
					globalConnect.Add(backupConfig);
				}
				childConfig.Add(globalConnect);
				document.Add(childConfig);
			}

			if (useDebugLogLevel)
			{
				document.SetAttributeValue("logLevel", "LL_DEBUG");
			}

			// Either flag attribute is written only when its string is non-empty, so null or ""
			// leaves it out of the file.
			if (!string.IsNullOrEmpty(pushBidOff))
			{
				document.SetAttributeValue("support_push_bidoff", pushBidOff);
			}
			if (!string.IsNullOrEmpty(getGsdbjNapHq))
			{
				document.SetAttributeValue("support_get_gsdbj_nap_hq", getGsdbjNapHq);
			}

			document.Save(filePath);
			return document;
		}
	}
}
