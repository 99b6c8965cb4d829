using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqHisFundStockAllQry : IRequest
    {
        public int RequestID { get; set; }

        public int EndDate { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public char QueryMode { get; set; }

        public int RequestNum { get; set; }

        public int StartDate { get; set; }
    }
}
