/*
 * Modes for fetching a strategy, with several alias names.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum DownloadStrategyMode
    {
        Normal,
        Authorize,
        Polling,
        SourceCode,
        Encode,
        LastResult,
        BackTest,
        /// <summary>
        /// Each alias takes its target's value, so Authorization, AUTHORIZE and Authorize are all
        /// 1.
        /// </summary>
        Authorization = Authorize,
        AUTHORIZE = Authorize,
        Origin = SourceCode,
        /// <summary>
        /// None is fixed at 99, well outside the 0 to 6 run of the other members.
        /// </summary>
        None = 99
    }
}
