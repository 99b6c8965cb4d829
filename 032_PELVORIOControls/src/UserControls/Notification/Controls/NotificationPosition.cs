/*
 * Names four corner positions, each pairing a vertical and horizontal edge.
 */
namespace PELVORIO.Controls.UserControls.Notification.Controls
{

    public enum NotificationPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
