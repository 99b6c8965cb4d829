namespace QUABERIX.Core.LayoutManager
{
    using System;
    using HSUCF.Log;

    /// <summary>
    /// The publish message.
    /// </summary>
    /// <typeparam name="T">
    /// The Type of Publish Message
    /// </typeparam>
    internal class PublishMessage<T>
    {
        /// <summary>
        /// Gets or sets the sender.
        /// </summary>
        internal ILayoutElement Sender { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        internal T Message { get; set; }
    }

    /// <summary>
    /// The resize dir.
    /// </summary>
    internal enum ResizeDir
    {
        /// <summary>
        /// The values are distinct powers of two, so they can be OR-combined for corner resizes,
        /// such as Top | Left being 10.
        /// </summary>
        Top = 2,
        Bottom = 4,
        Left = 8,
        Right = 16
    }
}
