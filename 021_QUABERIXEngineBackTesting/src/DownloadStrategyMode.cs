namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// None is pinned at 99, apart from the other members, which take 0 to 3.
    /// </summary>
    public enum DownloadStrategyMode
    {
        Normal,
        Authorize,
        Polling,
        SourceCode,
        None = 99
    }
}
