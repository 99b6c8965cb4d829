/*
 * Nested fund-flow snapshot: a wrapper holds one model for a product code, the model holds a list
 * of groups with an integer Date, and each group splits flows into super, large, medium and little
 * buckets with matching in and out counters. All counters are non-nullable longs, so a missing
 * value cannot be told apart from zero.
 */
namespace QUABERIX.Common.Models
{
    public interface IFundFlowSnapshot
    {
        IFundFlowSnapshotModel Data { get; set; }
    }

    public interface IFundFlowSnapshotModel
    {
        string ProdCode { get; set; }

        System.Collections.Generic.List<IFundFlowSnapshotGrp> FundFlowSnapshotGrps { get; set; }
    }

    public interface IFundFlowSnapshotGrp
    {
        int Date { get; set; }

        IFundFlowInOutItem SuperGrp { get; set; }
        IFundFlowInOutItem LargeGrp { get; set; }
        IFundFlowInOutItem MediumGrp { get; set; }
        IFundFlowInOutItem LittleGrp { get; set; }       
    }

    public interface IFundFlowInOutItem
    {
        long AmountIn { get; set; }

        long TurnoverIn { get; set; }

        long CountIn { get; set; }

        long EntrustCountIn { get; set; }

        long AmountOut { get; set; }

        long TurnoverOut { get; set; }

        long CountOut { get; set; }

        long EntrustCountOut { get; set; }
    }
}
