/*
 * Carries a candle response with the request ID that IRequest requires, instrument and exchange
 * identifiers, period and mode settings, and a list of CandleGrp entries.
 */
using Prironor.DataModel.BusinessFrame;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspKLines : IRequest
    {
        public int RequestID { get; set; }
        public string Code;
        public string ExchangeType;
        public string OriginalExchangeType;
        public uint CandlePeriod;
        public byte CandleMode;
        public byte AllDataFlag;
        public List<CandleGrp> Candle;

        /// <summary>
        /// The strings start empty and Candle starts as an empty list, so readers see no null there
        /// unless a caller assigns one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RspKLines()
        {
            Code = "";
            ExchangeType = "";
            OriginalExchangeType = "";
            Candle = new List<CandleGrp>();
        }
    }
}
