using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqAccountFares : IRequest
    {
        public int RequestID { get; set; }

        public string ClientId { get; set; }

        public char EntrustBs { get; set; }

        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }

        public char FutuProductType { get; set; }

        public string FutucodeType { get; set; }

        public char FutufareType { get; set; }

        public string PositionStr { get; set; }

        public int RequestNum { get; set; }

        public string TradeUnit { get; set; }
    }
}
