/*
 * Smooths changes to an HsProgressBar's Value. When Value changes, an animation runs Value from
 * the old number to the new one over 0.3 seconds, and the event is marked handled. The
 * m_isAnimating flag ignores further changes until the animation's Completed clears it, so a
 * change made mid-animation starts no new animation.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace Prironor.CustomControls.Extend
{
    public class ProgresBarAnimateBehavior : Behavior<HSUCF.WPF.Controls.HsProgressBar>
    {
        private bool m_isAnimating;

        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.ValueChanged += new RoutedPropertyChangedEventHandler<double>(ProgressBar_ValueChanged);
        }

        void ProgressBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The running animation changes Value on each frame and raises ValueChanged again, and
            // this guard keeps those frames from starting nested animations.
            if (this.m_isAnimating == true)
            {
                return;
            }

            this.m_isAnimating = true;
            var progressbar = sender as HSUCF.WPF.Controls.HsProgressBar;
            // FillBehavior.Stop removes the animation at the end and shows the base value again,
            // which is already the new value; for example, 20 to 80 animates through 20..80, then
            // stays at 80.
            DoubleAnimation anim = new DoubleAnimation(e.OldValue, e.NewValue, new Duration(TimeSpan.FromSeconds(0.3)), FillBehavior.Stop);
            anim.Completed += new EventHandler(delegate(object s, EventArgs args) { m_isAnimating = false; });
            progressbar.BeginAnimation(RangeBase.ValueProperty, anim);

            e.Handled = true;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(ProgressBar_ValueChanged);
        }
    }
}
