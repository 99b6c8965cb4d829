/*
 * Gathers the streamed rows of a bill-information query into one text and hands it to the client
 * service. ReqBillInfoQry sends the query through the trade API, and each returned row goes to
 * FormatStr, which appends it to a shared buffer. The last row sends the notification and sets the
 * buffer to be cleared when the next query's first row arrives.
 */
using System.Collections.Generic;
using System.Text;
using Prironor.Api.TradeApi.Mgr;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Core.Services.Detail
{
    public class BillQryMgr
    {
        /// <summary>
        /// 单例
        /// </summary>
        private static readonly BillQryMgr Instance = new BillQryMgr();

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public static BillQryMgr GetInstace()
        {
            return Instance;
        }

        /// <summary>
        /// 
        /// </summary>
        private bool _isFirst = true;
        /// <summary>
        /// 
        /// </summary>
        private StringBuilder _sb;
        /// <summary>
        /// 
        /// </summary>
        public BillQryMgr()
        {
            _sb = new StringBuilder();
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void ReqBillInfoQry(ReqBillInfoQry req, UserBase user)
        {
            if (user == null) return;
            // When operator users are set they replace the passed user, so the query goes out
            // under them; a null user has already ended the call above.
            var oprUser = ClientService.GetInstance().GetOprUsers();  //兼容交易员&交易账号模式的对账单 
            if (oprUser != null) 
                user = oprUser;
            var tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(user);
            tradeApi?.ReqBillInfoQry(req, (rsp, isend) =>
            {
                FormatStr(rsp, isend);
            });
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        internal string GetResultText()
        {
            return _sb.ToString();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        internal List<RspBillInfoQry> CreateEmptyBillList()
        {
            return new List<RspBillInfoQry>();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="item"></param>
        private void FormatStr(RspBillInfoQry item, bool isend)
        { 
            // The previous query's text is cleared only when the next query's first row arrives,
            // so GetResultText keeps returning the last full result until then.
            if (_isFirst)
            {
                _sb.Clear();
                _isFirst = false;
            }
            if (item.ErrorNo == 0)
            {
                _sb.Append(item.CheckTabData);
            }
            else
            {
                _sb.Append(item.ErrorNo);
                _sb.Append(@"|");
                _sb.Append(item.ErrorInfo);
            }
            // Every row ends with '&': a good row A followed by error 5 with info x gives
            // 'A&5|x&'.
            _sb.Append(@"&");
            // Once the last row is in, this sets the buffer to be cleared at the start of the next
            // query.
            _isFirst = isend;
            if (isend) 
                ClientService.GetInstance().SetRspStrBillInfoNotify(_sb.ToString());
        }
    }
}
