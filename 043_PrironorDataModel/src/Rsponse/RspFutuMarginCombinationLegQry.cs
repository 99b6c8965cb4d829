/*
 * Holds one reply record with no behaviour. RequestID, FutuExchType and PositionStr mirror the
 * request's fields, ErrorNo and ErrorInfo carry the result status, and the remaining members
 * describe one leg.
 */
namespace Prironor.DataModel.Rsponse
{
    public class RspFutuMarginCombinationLegQry
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo{ get; set; }
        public string PositionStr { get; set; }
        public int CombineNo { get; set; }
        public int FutulegNo { get; set; }
        public string FutuExchType { get; set; }
        public string FutuCode { get; set; }
        /// <summary>
        /// EntrustBs is a single char code, the same type as KTradeCmd.EntrustBs.
        /// </summary>
        public char EntrustBs { get; set; }
        public int LegMultiple { get; set; }
        public int PriorityLevel { get; set; }
        public char WeaveType { get; set; }
    }
}
