namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Back-test frequency chosen on the history back-test screen: by day ("D") or by month ("MS").
    /// </summary>
    public enum RunPeriod
    {
        Day,
        Month
    }
}
