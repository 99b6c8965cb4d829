using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspSysLogin : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AutoTax { get; set; }

        public string CommPhaseNo { get; set; }

        public int CurrDate { get; set; }

        public int CurrTime { get; set; }

        public int ExchangeDate { get; set; }

        public int ExchangeDate1 { get; set; }

        public int ExchangeDate2 { get; set; }

        public char ExchangeDateFlag { get; set; }

        public string ExchangeMethod { get; set; }

        public int ExchangeTime { get; set; }

        public char ExchangeTimeFlag { get; set; }

        public char FileIntfAcceptType { get; set; }

        public int InitDate { get; set; }

        public char LanguageType { get; set; }

        public int LastUpdateTime { get; set; }

        public string OpStation { get; set; }

        public char RepairReason { get; set; }

        public string SrvChannel { get; set; }

        public int SrvRecvSn { get; set; }

        public char SysStatus { get; set; }

        public string UpdateAddress { get; set; }

        public int UpdateType { get; set; }

        public char UpdateVersionFlag { get; set; }
    }
}
