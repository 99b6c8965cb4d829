/*
 * Enumerates notification control variants; INotificationManager.Show defaults to
 * NotificationNormal, not NotificationDefault.
 */
namespace PELVORIO.Controls.UserControls.Notification.Controls
{

    public enum ControlsType
    {
        NotificationDefault,
        NotificationNormal,
        NotificationWithYesNo
    }
}
