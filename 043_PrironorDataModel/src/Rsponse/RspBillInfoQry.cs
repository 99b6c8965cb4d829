using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspBillInfoQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccountType { get; set; }

        public double AccruedInterest { get; set; }

        public string BankName { get; set; }

        public int BeginDate { get; set; }

        public string BillInfo { get; set; }

        public char BillType { get; set; }

        public int BranchNo { get; set; }

        public string BusinessName { get; set; }

        public char BusinessType { get; set; }

        public string CheckTabData { get; set; }

        public char ComeFrom { get; set; }

        public string Content { get; set; }

        public char ContractType { get; set; }

        public double CurrBalance { get; set; }

        public char DepartmentType { get; set; }

        public int DoneDate { get; set; }

        public char Drawable { get; set; }

        public int EndDate { get; set; }

        public string ExchangeType { get; set; }

        public string FundAccount { get; set; }

        public string FutuCode { get; set; }

        public int FutuEntrustAmount { get; set; }

        public char FutuEntrustBs { get; set; }

        public double FutuExchangeFee { get; set; }

        public char FutuMatchType { get; set; }

        public double FutuPrice { get; set; }

        public char FutuProductType { get; set; }

        public char FutuReportBs { get; set; }

        public int FutuSortId { get; set; }

        public int FutuTradeAmount { get; set; }

        public double FutuTradeFee { get; set; }

        public string FutuUnitCode { get; set; }

        public string FuturesAccount { get; set; }

        public char HedgeType { get; set; }

        public double Interest { get; set; }

        public char LanguageType { get; set; }

        public double LastBalance { get; set; }

        public string MoneyType { get; set; }

        public char MsgType { get; set; }

        public double OccurBalance { get; set; }

        public int OccurTime { get; set; }

        public int OpBranchNo { get; set; }

        public string OpStation { get; set; }

        public string OrderId { get; set; }

        public int ReportNo { get; set; }

        public int RequestNum { get; set; }

        public char ReversedFlag { get; set; }

        public char TotalType { get; set; }
    }
}
