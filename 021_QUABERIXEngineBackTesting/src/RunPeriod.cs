/*
 * Run granularity from daily down to tick, coarsest first, so larger values are finer.
 */
namespace QUABERIX.Engine.BackTesting
{
    public enum RunPeriod
    {
        Daily,
        Hour,
        Minute,
        Second,
        Tick
    }
}
