using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisEntrust : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessBalance { get; set; }

        public double BusinessPrice { get; set; }

        public string CancelInfo { get; set; }

        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustDate { get; set; }

        public int EntrustNo { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public char EntrustType { get; set; }

        public string ExchangeType { get; set; }

        public string PositionStr { get; set; }

        public string StockAccount { get; set; }

        public string StockCode { get; set; }

        public string StockName { get; set; }

        public int WithdrawAmount { get; set; }
    }
}
