/*
 * Declares the contract for showing a notification, where every setting except the content is
 * optional.
 */
using System;
using System.Windows;
using PELVORIO.Controls.UserControls.Notification.Controls;

namespace PELVORIO.Controls.UserControls.Notification
{

    public interface INotificationManager
    {
        /// <summary>
        /// A null expirationTime and an empty areaName are the defaults, and the implementation
        /// decides what they mean.
        /// </summary>
        void Show(
            object content,
            ControlsType controlsType = ControlsType.NotificationNormal,
            string areaName = "",
            TimeSpan? expirationTime = null,
            Action onClick = null,
            Action onClose = null);
    }
}
