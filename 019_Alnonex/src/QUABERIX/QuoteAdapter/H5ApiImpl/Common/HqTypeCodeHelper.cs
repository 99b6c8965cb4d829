/*
 * Loads market and code-type settings from an XML file into two static lookup tables, one keyed by
 * MIC and one by the market number parsed from hexadecimal. It answers conversions between MICs,
 * market numbers and code types from these tables. InitializeHqTypeCode must run first, after
 * UpdateTypeCodeFileName if a different file is used; until then lookups return -1, an empty
 * string or false. Tables and market statuses are static state shared by all callers, and a second
 * load keeps the Market objects from the first because existing keys are skipped.
 */
namespace QUABERIX.QuoteAdapter.H5ApiImpl.Common
{
    using Alnonex.Framework.Communication;
    using QUABERIX.Common.Models;
    using QUABERIX.QuoteAdapter.H5ApiImpl.Config;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    internal class HqTypeCodeHelper
    {
        /// <summary>
        /// Default location under the application base directory. It is only read when
        /// InitializeHqTypeCode runs, so changing it afterwards has no effect until the next load.
        /// </summary>
        private static string typeCodeFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"DLL\H5Api\CodeType.xml");

        /// <summary>
        /// Maps MIC to Market; the first market read for a MIC wins.
        /// </summary>
        internal static Dictionary<string, Market> MarketMicDic = new Dictionary<string, Market>();

        /// <summary>
        /// Maps market number (H5type parsed as hexadecimal) to Market. The first market also wins
        /// here, so two markets sharing a number resolve to the one listed first.
        /// </summary>
        internal static Dictionary<int, Market> MarketNoMicDic = new Dictionary<int, Market>();

        internal static void InitializeHqTypeCode()
        {
            // A missing file stops initialization with an exception instead of leaving the tables
            // empty.
            if (!File.Exists(typeCodeFileName))
            {
                throw new Exception("Api分类文件不存在:" + typeCodeFileName);
            }

            XElement root = XElement.Load(typeCodeFileName);
            Market market = null;
            Group group = null;

            foreach (XElement marketElement in root.Elements("market"))
            {
                market = new Market();
                // Attribute(...).Value throws NullReferenceException when h3type, h5type or MIC is
                // missing from a market element.
                market.H3type = marketElement.Attribute("h3type").Value;
                market.H5type = marketElement.Attribute("h5type").Value;
                // H5type is parsed as base 16, so "1100" becomes 4352; a value that is not
                // hexadecimal throws FormatException.
                market.H5MarketNo = Convert.ToInt32(market.H5type, 16);
                market.MIC = marketElement.Attribute("MIC").Value;
                market.Groups = new List<Group>();
                market.CodetypeDic = new Dictionary<string, int>();
                market.CodeNoDic = new Dictionary<int, string>();
                
                foreach (XElement groupElement in marketElement.Elements("group"))
                {
                    // codetype may list several entries separated by ';'. Only the first becomes
                    // Group.Codetype, but every entry is mapped below.
                    string[] codeType = groupElement.Element("codetype").Value.Split(';');
                    group = new Group();
                    group.Name = groupElement.Element("name").Value;
                    group.Hq4Type = groupElement.Element("hq4_type").Value;
                    group.Codetype = codeType[0];
                    // A missing px_precision defaults to 2 decimal places, and a missing
                    // priceScale defaults to a factor of 1.
                    group.Precision = groupElement.Element("px_precision") == null ? 2 : Convert.ToInt32(groupElement.Element("px_precision").Value);
                    group.PriceScale = groupElement.Element("priceScale") == null ? 1 : Convert.ToInt32(groupElement.Element("priceScale").Value);
                    group.TradeSections = new List<TradeSection>();
                    if (groupElement.Element("tradeHours") != null)
                    {
                        foreach(XElement tradeHour in groupElement.Element("tradeHours").Elements("tradeTime"))
                        {
                            // A tradeTime without open is skipped. One with open must also carry
                            // openMinutes, close and closeMinutes, or reading them throws.
                            if (tradeHour.Attribute("open") == null)
                                continue;
                            group.TradeSections.Add(new TradeSection() {
                                OpenTime = int.Parse(tradeHour.Attribute("open").Value),
                                OpenMinutes = int.Parse(tradeHour.Attribute("openMinutes").Value),
                                CloseTime = int.Parse(tradeHour.Attribute("close").Value),
                                CloseMinutes = int.Parse(tradeHour.Attribute("closeMinutes").Value) });
                        }
                    }
                    foreach (string codeTypeItem in codeType)
                    {
                        // Keys join the MIC and one code type with a dot, e.g. MIC XABC and entry
                        // A give "XABC.A", the shape FormatMicString later splits.
                        string marketCodeType = market.MIC + "." + codeTypeItem;
                        // hq4_type is parsed as hexadecimal, so every code type of one group maps
                        // to the same number.
                        int h5MarketNo = Convert.ToInt32(group.Hq4Type, 16);
                        // Add throws ArgumentException if the same MIC.codetype pair appears twice
                        // within a market.
                        market.CodetypeDic.Add(marketCodeType, h5MarketNo);
                        // The reverse table keeps only the first code type for a number, so
                        // GetMarketMicTypeCodeByNo returns the first entry listed for it.
                        if (!market.CodeNoDic.ContainsKey(h5MarketNo))
                        {
                            market.CodeNoDic.Add(h5MarketNo, marketCodeType);
                        }
                    }
                    market.Groups.Add(group);
                }
                // A market whose MIC or number is already taken is still parsed but is not
                // registered under that key.
                if (!MarketMicDic.ContainsKey(market.MIC))
                {
                    MarketMicDic.Add(market.MIC, market);
                }
                if (!MarketNoMicDic.ContainsKey(market.H5MarketNo))
                {
                    MarketNoMicDic.Add(market.H5MarketNo, market);
                }
            }
        }

        /// <summary>
        /// Path.Combine returns newFilePath unchanged when it is rooted; a relative path resolves
        /// against the base directory. Call this before InitializeHqTypeCode.
        /// </summary>
        internal static void UpdateTypeCodeFileName(string newFilePath)
        {
            typeCodeFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, newFilePath);
        }

        /// <summary>
        /// Returns the text before the first dot, so "XABC.A" gives "XABC" and a plain MIC comes
        /// back as is; a null argument throws.
        /// </summary>
        public static string FormatMicString(string mic)
        {
            if (mic.Contains('.'))
            {
                string[] tmpMic = mic.Split('.');
                return tmpMic[0];
            }
            else
            {
                return mic;
            }
        }

        /// <summary>
        /// Accepts a bare MIC or a MIC.codetype string; returns -1 for an unknown market.
        /// </summary>
        public static int GetMarketNoByMic(string mic)
        {
            string stdMic = FormatMicString(mic);
            if(MarketMicDic.ContainsKey(stdMic))
            {
                return MarketMicDic[stdMic].H5MarketNo;
            }
            else
            {
                return -1;
            }
        }

        public static string GetMarketMicByNo(int marketNo)
        {
            if (MarketNoMicDic.ContainsKey(marketNo))
            {
                return MarketNoMicDic[marketNo].MIC;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the MIC.codetype string for a known code type, the bare MIC when only the market
        /// is known, and an empty string otherwise.
        /// </summary>
        public static string GetMarketMicTypeCodeByNo(int marketNo, int codeType)
        {
            if (MarketNoMicDic.ContainsKey(marketNo))
            {
                if (MarketNoMicDic[marketNo].CodeNoDic.ContainsKey(codeType))
                {
                    return MarketNoMicDic[marketNo].CodeNoDic[codeType];
                }
                else
                {
                    return MarketNoMicDic[marketNo].MIC;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Inverse of GetMarketMicTypeCodeByNo. "XABC.A" gives the hq4_type number of its group, a
        /// bare or unmatched MIC gives the market number, and an unknown MIC gives -1.
        /// </summary>
        public static int GetMarketNoByCodeType(string marketCodeType)
        {
            string stdMic = FormatMicString(marketCodeType);
            if (MarketMicDic.ContainsKey(stdMic))
            {
                if (MarketMicDic[stdMic].CodetypeDic.ContainsKey(marketCodeType))
                {
                    return MarketMicDic[stdMic].CodetypeDic[marketCodeType];
                }
                else
                {
                    return MarketMicDic[stdMic].H5MarketNo;
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Unknown market numbers are ignored without error.
        /// </summary>
        public static void UpdateMarketStatus(int marketNo, MarketStatus mktStatus)
        {
            if (MarketNoMicDic.ContainsKey(marketNo))
            {
                MarketNoMicDic[marketNo].MarketStatus = mktStatus;
            }
        }

        /// <summary>
        /// Checks against MKT_INITIALIZED by default; an unknown market number gives false.
        /// </summary>
        public static bool MarketStatusChecking(int marketNo, MarketStatus mktStatus = MarketStatus.MKT_INITIALIZED)
        {
            bool isInMktStatus = false;
            if (MarketNoMicDic.ContainsKey(marketNo))
            {
                return MarketNoMicDic[marketNo].MarketStatus == mktStatus;
            }
            else
            {
                return isInMktStatus;
            }
        }

        /// <summary>
        /// The string is reduced with FormatMicString first, so a MIC.codetype value checks the
        /// status of its whole market.
        /// </summary>
        public static bool MarketStatusChecking(string marketCode, MarketStatus mktStatus = MarketStatus.MKT_INITIALIZED)
        {
            bool isInMktStatus = false;
            string stdMktCode = FormatMicString(marketCode);
            if (MarketMicDic.ContainsKey(stdMktCode))
            {
                return MarketMicDic[stdMktCode].MarketStatus == mktStatus;
            }
            else
            {
                return isInMktStatus;
            }
        }
    }
}
