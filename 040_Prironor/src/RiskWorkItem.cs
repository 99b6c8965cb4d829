/*
 * Pairs a risk warning with whether it came from a query or a push.
 */
using Prironor.DataModel.Rsponse;

internal class RiskWorkItem
{
    public WorkKind Kind { get; set; }

    public RspRiskWarnningInfo Info { get; set; }
}
