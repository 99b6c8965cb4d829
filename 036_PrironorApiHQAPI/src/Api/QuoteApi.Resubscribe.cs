using Prironor.Api.HQAPI.Services;
using Prironor.DataModel.Hq.Request;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Api.HQAPI.Api
{
    public abstract partial class QuoteApi
    {
        /// <summary>
        /// 重新订阅已缓存的合约：一次请求订阅全部合约，列表为空时返回-1
        /// </summary>
        public virtual int ReqSubabscribeQuote(List<ReqHQData> contracts)
        {
            if (contracts == null || contracts.Count == 0)
            {
                return -1;
            }
            return ReqDepthMarketDataSubscribe(contracts.Select(x => new ReqDepthMarketDataField
            {
                ExchangeID = x.ExchangeID,
                InstrumentID = x.InstrumentID
            }).ToList());
        }
    }
}
