using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    public class ReqAccInfoRelation : IRequest
    {
        public int RequestID { get; set; }

        public char AccessPlatType { get; set; }

        public string BrokerId { get; set; }

        public string FundAccount { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public int RequestNum { get; set; }

        public string TraderId { get; set; }
    }
}
