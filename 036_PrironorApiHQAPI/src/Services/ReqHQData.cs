/*
 * Carries a business type plus exchange and instrument ID strings as settable properties.
 */
using Prironor.DataModel.Common;
using Prironor.Log;
using System.Collections.Concurrent;

namespace Prironor.Api.HQAPI.Services
{
    public class ReqHQData
    {
        public BusiType BusiType { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
    }
}
