namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 委托导出为条件单文件：各列的列键（表头第一行）与默认文件名
    /// </summary>
    public static class ExcelHelper
    {
        public const string FileName = "OrderToCondition.xls";

        public const string FundAccount = "FundAccount";
        public const string SecuriyCode = "SecuriyCode";
        public const string TradeType = "TradeType";
        public const string Compensation = "Compensation";
        public const string PosiPolicy = "PosiPolicy";
        public const string Hedge = "Hedge";
        public const string EntruPrice = "EntruPrice";
        public const string RealEntruPrice = "RealEntruPrice";
        public const string EntruQua = "EntruQua";
        public const string MarkedPrice = "MarkedPrice";
        public const string CondiingPrice = "CondiingPrice";
        public const string TriStatus = "TriStatus";
        public const string StatusIsNot = "StatusIsNot";
        public const string StatusIs = "StatusIs";
        public const string ProfitPrice = "ProfitPrice";
        public const string StopLossPrice = "StopLossPrice";
        public const string StopLossOrR = "StopLossOrR";
        public const string InsertDate = "InsertDate";
        public const string ExpireTime = "ExpireTime";
    }
}
