/*
 * Names update kinds with fixed numeric codes.
 */
namespace Prironor.Persistence.Database.SqlLite
{
    public enum UpdateType
    {
        UpdateTradeCmd = 48,
        UpdateTradeCmdPrice = 49,
        /// <summary>
        /// Implicitly 50.
        /// </summary>
        UpdateTradeCmdRunStatus,



        InitDate = 1000,
        /// <summary>
        /// Implicitly 1001.
        /// </summary>
        SetAllStop
    }
}
