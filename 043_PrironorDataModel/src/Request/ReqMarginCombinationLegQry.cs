/*
 * Holds four settable properties and has no behaviour; RequestID and PositionStr match the fields
 * of the same name on RspFutuMarginCombinationLegQry.
 */
namespace Prironor.DataModel.Request
{
    public class ReqMarginCombinationLegQry
    {
        public int RequestID { get; set; }
        public string FutuExchType { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
    }
}
