/*
 * Converts a trading phase code string into a TradeStatus by upper-casing it and looking only at
 * its first character. Each of SHSE and SZSE has its own letter table, and any other mic value
 * uses a third table. Characters that none of these tables lists fall through to TradeStatus.Trade
 * rather than failing.
 */
using System.Linq;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public static class TradingphasecodeToStatus
    {
        //SHSE、SZSE、BJSE
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TradeStatus ToTradeStatus(string tradingphasecode, string mic)
        {
            // A null code throws here, and ToUpper uses the current culture.
            tradingphasecode = tradingphasecode.ToUpper();
            // Enumerable.First throws on an empty string, so callers must pass at least one
            // character. For example, "T111" reduces to 'T'.
            char firstword = tradingphasecode.First();  //先获取第一个单词
            // Plain string equality against the exchange constants. A null or unknown mic reaches
            // the final else table.
            if (mic == ExchangeIDModel.SHSE)
            {
                switch (firstword)
                {
                    case 'S':
                        return TradeStatus.Start;
                    case 'C':
                        return TradeStatus.CollectBid;
                    case 'T':
                        return TradeStatus.Trade;
                    case 'B':
                        return TradeStatus.Break;
                    case 'P':
                        return TradeStatus.STOPT;
                    case 'U':
                        return TradeStatus.PCALL;
                    case 'E':
                        return TradeStatus.EndTrade;
                    case 'M':
                        return TradeStatus.Halt;
                    case 'N':
                        return TradeStatus.Halt;
                    default:
                        break;
                }
            }
            else if (mic == ExchangeIDModel.SZSE)
            {
                // SZSE letters differ from SHSE. For example, 'C' gives PCALL here but CollectBid
                // on SHSE, and 'O' gives CollectBid only here.
                switch (firstword)
                {
                    case 'S':
                        return TradeStatus.Start;
                    case 'O':
                        return TradeStatus.CollectBid;
                    case 'T':
                        return TradeStatus.Trade;
                    case 'B':
                        return TradeStatus.Break;
                    case 'C':
                        return TradeStatus.PCALL;
                    case 'E':
                        return TradeStatus.EndTrade;
                    case 'H':
                        return TradeStatus.TemporarySuspend;
                    case 'A':
                        return TradeStatus.POSMT;
                    case 'V':
                        return TradeStatus.Halt;
                    default:
                        break;
                }
            }
            else
            {
                // Any other mic, including null, uses this table, where 'U' maps to POSMT while on
                // SHSE it maps to PCALL.
                switch (firstword)
                {
                    case 'S':
                        return TradeStatus.Start;
                    case 'C':
                        return TradeStatus.CollectBid;
                    case 'T':
                        return TradeStatus.Trade;
                    case 'B':
                        return TradeStatus.Break;
                    case 'E':
                        return TradeStatus.EndTrade;
                    case 'P':
                        return TradeStatus.STOPT;
                    case 'U':
                        return TradeStatus.POSMT;
                    default:
                        break;
                }
            }
            // Fallback for unlisted letters. For example, "H01" on SHSE returns Trade, because 'H'
            // is only listed for SZSE.
            return TradeStatus.Trade;
        }
    }
}
