/*
 * Carries the outcome of a securities query: the exchange and instrument it concerns, plus a
 * numeric status and a message text. All four members are unchecked get/set pairs.
 */
using System;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspInfoField
    {
        private string exchangeID;
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        private string instrumentID;
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }
        /// <summary>
        /// 证券查询结果状态
        /// </summary>
        private int errorNo;
        /// <summary>
        /// ErrorNo and ErrorInfo start at 0 and null until they are set, so an instance that has
        /// never been filled looks like a status of 0 with no message.
        /// </summary>
        public int ErrorNo
        {
            get { return errorNo; }
            set { errorNo = value; }
        }
        /// <summary>
        /// 证券查询结果信息
        /// </summary>
        private String errorInfo;
        public string ErrorInfo
        {
            get { return errorInfo; }
            set { errorInfo = value; }
        }
    }
}
