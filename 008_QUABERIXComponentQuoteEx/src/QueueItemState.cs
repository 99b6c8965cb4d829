/*
 * Defines six queue item states: Normal, Up and Down, each with a BigOrder variant.
 */
using System.ComponentModel;

namespace QUABERIX.Component.QuoteEx
{
    public enum QueueItemState
    {
        /// <summary>
        /// Normal has value zero, so it is the default.
        /// </summary>
        Normal,
        NormalBigOrder,
        Up,
        UpBigOrder,
        Down,
        DownBigOrder
    }
}
