/*
 * Lets the calling thread's WPF dispatcher run its queued work above Background priority and then
 * returns, by pushing a nested message loop that a queued Background-priority callback ends.
 */
using System;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.Common
{
    public static class DispatcherHelper
    {
        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public static void UpdateUI()
        {
            DispatcherFrame frame = new DispatcherFrame();
            // Background ranks below input and render priorities, so those queued items run before
            // this callback clears Continue and PushFrame returns.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(arg =>
                {
                    ((DispatcherFrame)arg).Continue = false;
                    return null;
                }), frame);
            try
            {
                Dispatcher.PushFrame(frame);
            }
            catch
            {
            }
        }
    }
}
