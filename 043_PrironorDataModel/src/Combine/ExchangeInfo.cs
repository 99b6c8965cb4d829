using System;
using System.Collections.Generic;

namespace Prironor.DataModel.Combine
{
    /// <summary>
    /// Exchange information.
    /// </summary>
    public class ExchangeInfo
    {
        /// <summary>
        /// Exchange type.
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// Sort index.
        /// </summary>
        public int SortIndex { get; set; }
        /// <summary>
        /// Chinese name.
        /// </summary>
        public string NameZhCn { get; set; }
        /// <summary>
        /// English name.
        /// </summary>
        public string NameEng { get; set; }

        /// <summary>
        /// The list of Hq type.
        /// </summary>
        public List<HqTypeInfo> HqTypeList { get; set; }
        /// <summary>
        /// Trading times.
        /// </summary>
        public List<TradingTimeInfo> TradingTimes { get; set; }

        /// <summary>
        /// Neither list is created here, so HqTypeList and TradingTimes stay null until assigned;
        /// callers must check before iterating.
        /// </summary>
        public ExchangeInfo()
        {
        }
    }

    /// <summary>
    /// Hq type info.
    /// </summary>
    public class HqTypeInfo
    {
        /// <summary>
        /// Hq type.
        /// </summary>
        public string HqType { get; set; }

        /// <summary>
        /// Chinese name.
        /// </summary>
        public string NameZhCn { get; set; }

        /// <summary>
        /// English name.
        /// </summary>
        public string NameEng { get; set; }

        /// <summary>
        /// Underlying Type.
        /// </summary>
        public string UnderlyingType { get; set; }

        /// <summary>
        /// Trading time.
        /// </summary>
        public List<TradingTimeInfo> TradingTimes { get; set; }

        /// <summary>
        /// TradingTimes is left null, so a quote type without its own hours must be handled by the
        /// caller, perhaps by using the exchange's list.
        /// </summary>
        public HqTypeInfo() { }
    }

    /// <summary>
    /// Trading time.
    /// </summary>
    public class TradingTimeInfo
    {
        /// <summary>
        /// Open time.
        /// </summary>
        public int OpenTime { get; set; }
        /// <summary>
        /// Close time.
        /// </summary>
        public int CloseTime { get; set; }

        /// <summary>
        /// Both times default to zero; nothing here checks that OpenTime comes before CloseTime, so
        /// a session crossing midnight is not rejected.
        /// </summary>
        public TradingTimeInfo() { }
    }
}
