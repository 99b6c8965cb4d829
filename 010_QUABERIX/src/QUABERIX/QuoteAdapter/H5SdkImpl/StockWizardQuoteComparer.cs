/*
 * Orders quote snapshots by a fixed market ranking and then by product code. The static
 * constructor creates the shared Instance and fills a table mapping market codes to ranks. Compare
 * looks up both snapshots' market codes, places markets found in the table before those not in it,
 * orders unlisted markets by their code string, and breaks ties within one listed market by
 * ProdCode.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.QuoteAdapter.H5SdkImpl
{
    internal class StockWizardQuoteComparer:IComparer<QuoteSnapshot>
    {
        public static StockWizardQuoteComparer Instance { get; private set; }
        static StockWizardQuoteComparer()
        {
            Instance = new StockWizardQuoteComparer();
            _marketDic = new Dictionary<string, int>();
            // A lower rank sorts first, so "ShortCuts" at -1 comes before every other listed
            // market. Dictionary.Add throws on a duplicate key, so each code may appear only once
            // in this list.
            _marketDic.Add("ShortCuts", -1);                _marketDic.Add("XSHE.ESA.M", 0);            _marketDic.Add("XSHG.ESA.M", 1);
                                                            _marketDic.Add("XSHE.ESB", 2);              _marketDic.Add("XSHG.ESB", 3);
                                                            _marketDic.Add("XSHE.MRI", 4);              _marketDic.Add("XSHG.MRI", 5);
                                                            _marketDic.Add("XSHE.EU", 6);               _marketDic.Add("XSHG.EU", 7);
                                                            _marketDic.Add("XSHE.D", 8);                _marketDic.Add("XSHG.D", 9);
                                                            _marketDic.Add("XSHE.ESA.SMSE", 10);
                                                            _marketDic.Add("XSHE.ESA.GEM", 11);
                                                            _marketDic.Add("XSHE.EM.SF", 12);
                                                            _marketDic.Add("XSHG.EM.LOF", 13);          _marketDic.Add("XSHG.EM.ETF", 14);
                                                            _marketDic.Add("XSHE.EM.LOF", 15);          _marketDic.Add("XSHE.EM.ETF", 16);
                                                            _marketDic.Add("XSHE.EM.CEF", 17);
        }
        public int Compare(QuoteSnapshot quoteData1, QuoteSnapshot quoteData2)
        {
            // int.MinValue marks a market missing from the table. It works as a marker because no
            // listed rank equals it.
            int marketIndex1 = _marketDic.ContainsKey(quoteData1.MarketCode) ? _marketDic[quoteData1.MarketCode] : int.MinValue;
            int marketIndex2 = _marketDic.ContainsKey(quoteData2.MarketCode) ? _marketDic[quoteData2.MarketCode] : int.MinValue;
            if (marketIndex1 == int.MinValue && marketIndex2 == int.MinValue)
            {
                // Two unlisted markets compare with string.CompareTo, which is culture-sensitive.
                // Two products in the same unlisted market return 0, so their ProdCode is never
                // compared.
                return quoteData1.MarketCode.CompareTo(quoteData2.MarketCode);
            }
            else if (marketIndex1 == int.MinValue)
            {
                // Example: an unlisted market compared with "XSHE.ESB" (rank 2) returns 1, so the
                // unlisted one sorts after it.
                return 1;
            }
            else if (marketIndex2 == int.MinValue)
            {
                return -1;
            }
            else if (marketIndex1 > marketIndex2)
            {
                // Example: "XSHG.ESB" (rank 3) against "XSHE.ESB" (rank 2) returns 1. Equal ranks
                // fall through to ProdCode order.
                return 1;
            }
            else if (marketIndex1 < marketIndex2)
            {
                return -1;
            }
            else
                return quoteData1.ProdCode.CompareTo(quoteData2.ProdCode);
        }

        static Dictionary<string, int> _marketDic;
    }
}
