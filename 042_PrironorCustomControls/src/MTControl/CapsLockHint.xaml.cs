/*
 * A user control that shows a Message text and fades it out. Show restarts a fade of the control's
 * opacity from 1 to 0 over the given number of seconds. The sine ease-in keeps the hint nearly
 * opaque early and makes it drop faster near the end.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// Interaction logic for CapsLockHint.xaml
    /// </summary>
    public partial class CapsLockHint : UserControl
    {
        public static readonly DependencyProperty MessageProperty =
           DependencyProperty.Register("Message", typeof(string), typeof(CapsLockHint), new PropertyMetadata(""));

        public CapsLockHint()
        {
            this.InitializeComponent();
        }

        public string Message
        {
            get { return (string)this.GetValue(CapsLockHint.MessageProperty); }
            set { this.SetValue(CapsLockHint.MessageProperty, value); }
        }

        public void Show(int seconds)
        {
            // Passing null clears animations on Opacity, so a repeated Show restarts at full
            // opacity instead of carrying on from the previous fade.
            this.BeginAnimation(UIElement.OpacityProperty, null);
            DoubleAnimation opacityAnimation = new DoubleAnimation();
            opacityAnimation.From = 1;
            opacityAnimation.To = 0;
            opacityAnimation.EasingFunction = new SineEase()
            {
                EasingMode = EasingMode.EaseIn
            };
            // For example, Show(3) fades over three seconds, while Show(0) gives a zero duration
            // and the hint drops to 0 at once.
            opacityAnimation.Duration = new Duration(TimeSpan.FromSeconds(seconds));

            Storyboard sb = new Storyboard();
            sb.Children.Add(opacityAnimation);
            Storyboard.SetTarget(opacityAnimation, this);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(UIElement.OpacityProperty));
            // The storyboard keeps its default HoldEnd fill, so the control stays transparent
            // after the fade until the next Show.
            sb.Begin();
        }
    }
}
