/*
 * Throttles quote queries for the current contract: ReqQryQuoteInfo sends at most one request per
 * second and records the time of each request it lets through.
 */
using System;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class QryQuoteHelper
    {
        private DateTime lastReqQryTime;

        public QryQuoteHelper()
        {
            // 合约查询时时候，存储上次请求时间
            lastReqQryTime = new DateTime(2021, 1, 1, 0, 0, 1);
        }

        /// <summary>
        /// 请求合约
        /// </summary>
        /// <param name="user"></param>
        public void ReqQryQuoteInfo(UserBase user)
        {
            // A call less than one second after the last sent request returns without sending and
            // without updating the stored time.
            DateTime currTime = DateTime.Now;
            // 查询间隔时间
            if ((currTime - lastReqQryTime).TotalSeconds < 1)
            {
                return;
            }
            
            // 记录本次合约查询时间
            lastReqQryTime = currTime;

            ReqQryQuoteField req = new ReqQryQuoteField();
            // 查询报价的类别0-当前合约
            req.QuoteQueryType = '0';
            ClientService.GetInstance().ReqQryQuote(req, user);
        }
    }

}
