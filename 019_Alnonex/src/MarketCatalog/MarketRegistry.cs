/*
 * Loads market and session settings from an XML file into two static lookup tables, then answers
 * code, id and status queries from them. LoadConfiguration builds one MarketInfo2 per Marketconfig
 * element and fills its sessions and its maps between instrument codes and integer ids. It then
 * registers the market under its MIC string in ExchangesByCode and under the integer from
 * GetPrecision in ExchangesById. Query methods cut a code down to the part before its first dot
 * before the lookup, so any code that starts with a MIC and a dot resolves to that market.
 * SetConfigFilePath must run before LoadConfiguration to change which file is read, and lookups
 * find nothing until loading has filled the tables.
 */
using Alnonex.Framework.Communication;
using QUABERIX.Adapter.Quote;
using Markets;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Sessions;
using System.IO;
using QUABERIX.Common.Models;
using System.Linq;

namespace MarketCatalog
{


    /// <summary>
    ///  市场配置帮助类
    /// </summary>
    internal class MarketRegistry
    {
        /// <summary>
        /// Default location under the application base directory; SetConfigFilePath replaces it.
        /// </summary>
        private static string _configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "HSlib", "Marketconfig.xml");

        /// <summary>
        /// When neither key is a duplicate, this table and ExchangesById hold the same MarketInfo2
        /// instances, so a status set through one table shows through the other.
        /// </summary>
        internal static Dictionary<string, MarketInfo2> ExchangesByCode = new Dictionary<string, MarketInfo2>();
        internal static Dictionary<int, MarketInfo2> ExchangesById = new Dictionary<int, MarketInfo2>();

        /// <summary>
        /// The tables are not cleared first: a second call keeps the existing entries and drops new
        /// ones with known keys. A missing required attribute or element makes .Value throw
        /// NullReferenceException, and text that is not hexadecimal makes Convert.ToInt32 throw;
        /// either stops the load and leaves the markets already registered in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LoadConfiguration()
        {
            // A missing file throws instead of leaving the tables empty.
            if (!File.Exists(_configFilePath))
            {
                throw new Exception("[MarketInfos] find no file:" + _configFilePath);
            }

            XElement xe = XElement.Load(_configFilePath);

            MarketInfo2 marketConfig = null;
            TradingSession marketTime = null;

            foreach (var item in xe.Elements("Marketconfig"))
            {
                marketConfig = new MarketInfo2();

                // NAME goes to SetMarketCode and CODE goes to SetMarketName; the CODE text, parsed
                // as hexadecimal, then becomes the market's integer id through SetPrecision, e.g.
                // "10" gives 16.
                marketConfig.SetMarketCode(item.Attribute("NAME").Value);
                marketConfig.SetMarketName(item.Attribute("CODE").Value);
                marketConfig.SetPrecision(Convert.ToInt32(marketConfig.GetMarketName(), 16));
                // The MIC is the key in ExchangesByCode and the prefix of every instrument code
                // built below.
                marketConfig.Mic = item.Attribute("MIC").Value;
                marketConfig.SetSessions(new List<TradingSession>());
                marketConfig.SetCodeToIndex(new Dictionary<string, int>());
                marketConfig.SetIndexToCode(new Dictionary<int, string>());
                
                foreach (var time in item.Elements("MarketTime"))
                {
                    // Codes is a semicolon-separated list; its first entry is stored as the
                    // session type, and every entry is registered as an instrument code.
                    var codes = time.Element("Codes").Value.Split(';');
                    marketTime = new TradingSession();
                    marketTime.SetSessionCode(time.Element("TimeType").Value);
                    marketTime.SetSessionName(time.Element("TimeDesc").Value);
                    marketTime.SetSessionType(codes[0]);
                    // Type and DayMinutes are optional and default to 2 and 1 when the element is
                    // absent.
                    marketTime.SetStartTime(time.Element("Type") == null ? 2 : Convert.ToInt32(time.Element("Type").Value));
                    marketTime.SetEndTime(time.Element("DayMinutes") == null ? 1 : Convert.ToInt32(time.Element("DayMinutes").Value));
                    marketTime.SetTradeSections(new List<TradeSection>());
                    if (time.Element("TradeSections") != null)
                    {
                        foreach (var section in time.Element("TradeSections").Elements("TradeSection"))
                        {
                            // Sections without an OpenTime attribute are skipped; when OpenTime is
                            // present, the other three attributes must exist and be integers, or
                            // parsing throws.
                            if (section.Attribute("OpenTime") != null)
                            {
                                marketTime.GetTradeSections().Add(new TradeSection()
                                {
                                    OpenTime = int.Parse(section.Attribute("OpenTime").Value),
                                    OpenMinutes = int.Parse(section.Attribute("OpenMinutes").Value),
                                    CloseTime = int.Parse(section.Attribute("CloseTime").Value),
                                    CloseMinutes = int.Parse(section.Attribute("CloseMinutes").Value)
                                });
                            }
                        }
                    }

                    foreach (var code in codes)
                    {
                        // Each code becomes MIC.ARGUS.code, which NormalizeCode later cuts back to
                        // the MIC.
                        string newcode = marketConfig.Mic + ".ARGUS." + code;
                        // The id for these codes is TimeDesc parsed as hexadecimal, so all codes
                        // of one session share one id.
                        int mktcode = Convert.ToInt32(marketTime.GetSessionName(), 16);
                        // Dictionary.Add throws ArgumentException if the same built code appears
                        // twice within one market, while the reverse map keeps only the first code
                        // for each id.
                        marketConfig.GetCodeToIndex().Add(newcode, mktcode);
                        if (!marketConfig.GetIndexToCode().ContainsKey(mktcode))
                        {
                            marketConfig.GetIndexToCode().Add(mktcode, newcode);
                        }
                    }
                    marketConfig.GetSessions().Add(marketTime);
                }

                // The first market with a given MIC or id wins; later duplicates are left out of
                // that table without any error.
                if (!ExchangesByCode.ContainsKey(marketConfig.Mic))
                {
                    ExchangesByCode.Add(marketConfig.Mic, marketConfig);
                }

                if (!ExchangesById.ContainsKey(marketConfig.GetPrecision()))
                {
                    ExchangesById.Add(marketConfig.GetPrecision(), marketConfig);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConfigFilePath(string relativePath)
        {
            // The path is joined to the base directory; under Path.Combine, an absolute
            // relativePath replaces the base entirely.
            _configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string NormalizeCode(string code)
        {
            // Returns the text before the first dot, e.g. "X.ARGUS.Y" gives "X"; a code without
            // dots comes back unchanged, and a null code throws.
            if (code.Contains('.'))
            {
                return code.Split('.')[0];
            }
            return code;
        }


        /// <summary>
        /// 获得市场代码
        /// </summary>
        /// <param name="code">形如SH600036.ARGUS.EQA</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetMktCode(string code)
        {
            // Returns the market's hex-derived id, or -1 when the prefix matches no MIC.
            string bsm = NormalizeCode(code);

            if (ExchangesByCode.ContainsKey(bsm))
            {
                return ExchangesByCode[bsm].GetPrecision();
            }
            return -1;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static MarketInfo2 FindExchange(string code)
        {

            string bsm = NormalizeCode(code);

            if (ExchangesByCode.ContainsKey(bsm))
            {
                return ExchangesByCode[bsm];
            }
            return null;
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetExchangeCode(int iMktCode)
        {
            if (ExchangesById.ContainsKey(iMktCode))
            {
                return ExchangesById[iMktCode].Mic;
            }
            // An unknown id gives an empty string, not null.
            return string.Empty;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static string GetInstrumentCode(int iMktCode, int iStockType)
        {
            // Maps a market id and a session id back to the first code registered for that
            // session; if the session id is unknown it falls back to the market's MIC.
            if (ExchangesById.ContainsKey(iMktCode))
            {
                if (ExchangesById[iMktCode].GetIndexToCode().ContainsKey(iStockType))
                {
                    return ExchangesById[iMktCode].GetIndexToCode()[iStockType];
                }
                else
                {
                    return ExchangesById[iMktCode].Mic;
                }
            }
            return string.Empty;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetInstrumentId(string code)
        {
            // The prefix picks the market, but the full code, not cut down, is looked up in
            // CodeToIndex. Only codes written exactly as LoadConfiguration built them return a
            // session id; other codes get the market id, and unknown markets get -1.
            string bsm = NormalizeCode(code);

            if (ExchangesByCode.ContainsKey(bsm))
            {
                if (ExchangesByCode[bsm].GetCodeToIndex().ContainsKey(code))
                {
                    return ExchangesByCode[bsm].GetCodeToIndex()[code];
                }
                return ExchangesByCode[bsm].GetPrecision();
            }
            return -1;
        }



        /// <summary>
        /// 设置市场状态
        /// </summary>
        /// <param name="mstatus">市场状态</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetMarketStatus(int mktInt, MarketStatus mstatus)
        {
            // Unknown market ids are ignored without error.
            if (ExchangesById.ContainsKey(mktInt))
            {
                ExchangesById[mktInt].SetMarketStatus(mstatus);
            }
        }


        /// <summary>
        /// 根据市场代码获取市场状态
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsExchangeInStatus(int mktInt, MarketStatus status= MarketStatus.MKT_INITIALIZED)
        {
            // Unknown markets report false for every status.
            bool isStatus = false;

            if (ExchangesById.ContainsKey(mktInt))
            {

                return ExchangesById[mktInt].GetMarketStatus() == status;
            }
            return isStatus;
        }


        /// <summary>
        /// 根据市场代码获取市场状态
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsCodeInStatus(string code, MarketStatus status= MarketStatus.MKT_INITIALIZED)
        {
            bool isStatus = false;

            // Works like IsExchangeInStatus, but finds the market through the code's prefix before
            // the first dot.
            string bsm = NormalizeCode(code);

            if (ExchangesByCode.ContainsKey(bsm))
            {

                return ExchangesByCode[bsm].GetMarketStatus() == status;
            }
            return isStatus;
        }
    }
}
