namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    ///     Defines the TextMode.
    /// </summary>
    public enum TextMode
    {
        /// <summary>
        ///     Defines the Reserve.
        /// </summary>
        Reserve,

        /// <summary>
        ///     Defines the Clear.
        /// </summary>
        Clear,

        /// <summary>
        ///     Defines the Origin.
        /// </summary>
        Origin
    }
}
