/*
 * Reads an XML config file into a subtype-to-abbreviation map and an optional BlockFilter that
 * holds market categories and block subtypes. The path defaults to Config/BlockDisplayConfig.xml
 * under the application base directory and can be replaced with SetBlockDisplayOperConfigPath,
 * which must be called before LoadData. If the file is missing, LoadData leaves the map empty. Any
 * exception while parsing is logged and stops loading partway, keeping the entries already read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QUABERIX.Component.Quote
{
    public class BlockDisplayOper
    {
        private string configPath;

        public Dictionary<string, string> BlockAbbrs;

        /// <summary>
        /// Stays null unless a loaded file contains a BlockFilter element, and LoadData does not
        /// clear it on a later reload.
        /// </summary>
        public BlockFilter BlockFilter;

        public BlockDisplayOper()
        {
            configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/BlockDisplayConfig.xml");
        }

        public void SetBlockDisplayOperConfigPath(string path)
        {
            this.configPath = path;
        }

        public void LoadData()
        {
            // Each load starts from a new empty map, so even a missing file leaves BlockAbbrs
            // non-null.
            BlockAbbrs = new Dictionary<string, string>();
            if (!File.Exists(this.configPath))
            {
                return;
            }
            try
            {
                XElement root = XElement.Load(this.configPath);
                XElement blockAbbrsEle = root.Element("BlockAbbrs");
                if (blockAbbrsEle != null)
                {
                    IEnumerable<XElement> blockAbbrs = blockAbbrsEle.Elements("BlockAbbr");
                    if (blockAbbrs != null && blockAbbrs.Count() > 0)
                    {
                        foreach (XElement blockAbbr in blockAbbrs)
                        {
                            // The indexer assignment lets a later duplicate subtype overwrite an
                            // earlier one. A missing subtype or abbr attribute throws, which ends
                            // loading through the catch.
                            BlockAbbrs[blockAbbr.Attribute("subtype").Value] = blockAbbr.Attribute("abbr").Value;
                        }
                    }
                }
                XElement blockFilterEle = root.Element("BlockFilter");
                if (blockFilterEle != null)
                {
                    BlockFilter = new BlockFilter();
                    XAttribute marketCatergories = blockFilterEle.Attribute("MarketCategories");
                    if (marketCatergories != null)
                    {
                        // The split values are added exactly as they appear, with no trimming and
                        // no removal of empty entries; for example, "A, B" yields "A" and " B".
                        marketCatergories.Value.ToString().Split(',').ToList().ForEach(x => { BlockFilter.MarketCategoryList.Add(x); });
                    }
                    IEnumerable<XElement> blockAbbrs = blockFilterEle.Elements("BlockAbbr");
                    if (blockAbbrs != null && blockAbbrs.Count() > 0)
                    {
                        foreach (XElement blockAbbr in blockAbbrs)
                        {
                            // Unlike BlockAbbrs, duplicate subtypes are all kept here in document
                            // order.
                            BlockFilter.BlockCodes.Add(blockAbbr.Attribute("subtype").Value);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Common.QuoteLogger.Logger.LogException(exp, "");
            }
        }
    }
}
