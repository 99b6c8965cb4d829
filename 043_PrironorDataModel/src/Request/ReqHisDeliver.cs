using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqHisDeliver : IRequest
    {
        public int RequestID { get; set; }

        public char DeliverType { get; set; }

        public int EndDate { get; set; }

        public string ExchangeType { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public int RequestNum { get; set; }

        public int StartDate { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }
    }
}
