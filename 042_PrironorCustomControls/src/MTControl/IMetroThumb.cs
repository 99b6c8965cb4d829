using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    ///     Defines the <see cref="IMetroThumb" />.
    /// </summary>
    public interface IMetroThumb : IInputElement
    {
        #region Events

        /// <summary>
        ///     Defines the DragStarted.
        /// </summary>
        event DragStartedEventHandler DragStarted;

        /// <summary>
        ///     Defines the DragDelta.
        /// </summary>
        event DragDeltaEventHandler DragDelta;

        /// <summary>
        ///     Defines the DragCompleted.
        /// </summary>
        event DragCompletedEventHandler DragCompleted;

        /// <summary>
        ///     Defines the MouseDoubleClick.
        /// </summary>
        event MouseButtonEventHandler MouseDoubleClick;

        #endregion
    }
}
