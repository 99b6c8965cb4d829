namespace QUABERIX.Core.LayoutManager
{
    /// <summary>
    /// A message together with the element that published it
    /// </summary>
    internal class LayoutMessage<T>
    {
        /// <summary>
        /// Compared with each element so the sender never receives its own message.
        /// </summary>
        internal ILayoutElement Sender { get; set; }

        internal T Message { get; set; }
    }
}
