namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    ///     Defines the IconPlacement.
    /// </summary>
    public enum IconPlacement
    {
        /// <summary>
        ///     Defines the Left.
        /// </summary>
        Left,

        /// <summary>
        ///     Defines the Right.
        /// </summary>
        Right
    }
}
