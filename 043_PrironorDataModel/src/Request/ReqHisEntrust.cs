using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqHisEntrust : IRequest
    {
        public int RequestID { get; set; }

        public int EndDate { get; set; }

        public string ExchangeType { get; set; }

        public string PositionStr { get; set; }

        public char QueryType { get; set; }

        public int RequestNum { get; set; }

        public string SortDirection { get; set; }

        public int StartDate { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }
    }
}
