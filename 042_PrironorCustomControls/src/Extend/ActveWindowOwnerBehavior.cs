/*
 * Attaches to an HsWindow and, once that window closes, activates its owner window and gives it
 * focus. OnAttached subscribes to Closed and OnDetaching removes the same handler, and the handler
 * takes the window from sender.
 */
using System.Windows.Interactivity;
using HSUCF.WPF.Controls;
using System;

namespace Prironor.CustomControls.Extend
{
    public class ActveWindowOwnerBehavior : Behavior<HsWindow>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            HsWindow hsWin = this.AssociatedObject;
            if (hsWin != null)
            {
                hsWin.Closed += new EventHandler(HsWin_OnClosed);
            }
        }

        void HsWin_OnClosed(object sender, EventArgs e)
        {
            var hsWin = sender as HsWindow;
            // A window without an owner is skipped, so closing a top-level window does nothing
            // more.
            if (hsWin != null && hsWin.Owner != null)
            {
                hsWin.Owner.Activate();
                hsWin.Owner.Focus();
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            HsWindow hsWin = this.AssociatedObject;
            if (hsWin != null)
            {
                hsWin.Closed -= new EventHandler(HsWin_OnClosed);
            }
        }
    }
}
