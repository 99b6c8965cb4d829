namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Resource keys of the quote component; each key's text is the key itself.
    /// </summary>
    public static partial class QuaberixCommonKeys
    {
        /// <summary>Label of the pause button while paused (resume).</summary>
        public const string I116069 = nameof(I116069);

        /// <summary>Label of the pause button while running (pause).</summary>
        public const string I116070 = nameof(I116070);
    }
}
