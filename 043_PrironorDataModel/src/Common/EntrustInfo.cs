/*
 * Pairs an order command id with an order query record; the constructor fills ErrorOrderInfo with
 * a new RspQryOrder, so it is non-null unless a caller later sets it to null.
 */
using System.Collections.Concurrent;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 委托信息
    /// </summary>
    public class EntrustInfo
    {
        private string _CmdId;
        private RspQryOrder _ErrorOrderInfo;

        public string CmdId
        {
            get { return _CmdId; }
            set { _CmdId = value; }
        }

        public RspQryOrder ErrorOrderInfo
        {
            get { return _ErrorOrderInfo; }
            set { _ErrorOrderInfo = value; }
        }

        public EntrustInfo()
        {
            ErrorOrderInfo = new RspQryOrder();
        }
    }
}
