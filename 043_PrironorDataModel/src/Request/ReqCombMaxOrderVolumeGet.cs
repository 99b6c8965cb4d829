using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqCombMaxOrderVolumeGet : IRequest
    {
        public int RequestID { get; set; }

        public string TradeUnit { get; set; }

        public string ExchangeType { get; set; }

        public char WeaveType { get; set; }

        public string ArbitCode { get; set; }

        public string Code { get; set; }

        public string SecondCode { get; set; }

        public char EntrustBs { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public double EntrustPrice { get; set; }
    }
}
