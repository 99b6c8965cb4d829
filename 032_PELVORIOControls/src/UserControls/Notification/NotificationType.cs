/*
 * Enumerates four notification kinds whose underlying values run from zero (Information) to three
 * (Error).
 */
namespace PELVORIO.Controls.UserControls.Notification
{

    public enum NotificationType
    {
        Information,
        Success,
        Warning,
        Error
    }
}
