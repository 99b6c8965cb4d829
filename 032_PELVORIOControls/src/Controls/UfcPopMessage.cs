/*
 * Popup that shows a text message for a timed span. Show sets Text and runs a storyboard that
 * animates IsOpen to true at DisplayTime and back to false at HideTime. By default it opens at
 * once and closes after one second. A class-wide focus handler activates the Win32 window hosting
 * any text box that gains keyboard focus. For content inside the popup, that is the popup's own
 * window, so keyboard input reaches it.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows.Media.Animation;

namespace PELVORIO.Controls.Controls
{
    public class UfcPopMessage : Popup
    {
        public static readonly DependencyProperty IsDisplayProperty =
            DependencyProperty.Register(
                "IsDisplay",
                typeof(Boolean),
                typeof(UfcPopMessage));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(UfcPopMessage),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DisplayTimeProperty = DependencyProperty.Register(
            "DisplayTime",
            typeof(KeyTime),
            typeof(UfcPopMessage),
            new PropertyMetadata(KeyTime.FromTimeSpan(new TimeSpan(0))));

        /// <summary>
        /// By default the popup closes one second after the start.
        /// </summary>
        public static readonly DependencyProperty HideTimeProperty = DependencyProperty.Register(
    "HideTime",
    typeof(KeyTime),
    typeof(UfcPopMessage),
    new PropertyMetadata(KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(1000))));

        static UfcPopMessage()
        {
            // handledEventsToo is true, so the handler sees focus events even after inner elements
            // mark them handled.
            EventManager.RegisterClassHandler(
                   typeof(UfcPopMessage),
                   UIElement.PreviewGotKeyboardFocusEvent,
                   new KeyboardFocusChangedEventHandler(OnPreviewGotKeyboardFocus),
                   true);
        }

        public UfcPopMessage()
        {
            DefaultStyleKey = typeof(UfcPopMessage);
        }

        private BooleanAnimationUsingKeyFrames displayAnimation;

        /// <summary>
        /// Stored for the style; this class's code does not read it.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public KeyTime DisplayTime
        {
            get { return (KeyTime)GetValue(DisplayTimeProperty); }
            set { SetValue(DisplayTimeProperty, value); }
        }

        public KeyTime HideTime
        {
            get { return (KeyTime)GetValue(HideTimeProperty); }
            set { SetValue(HideTimeProperty, value); }
        }


        public void Show(string message)
        {
            Text = message;
            
            // Each call builds its own storyboard. Beginning it replaces the earlier animation on
            // IsOpen, so a second Show restarts the timing.
            Storyboard storyboard = new Storyboard();

            this.displayAnimation = new BooleanAnimationUsingKeyFrames();
            DiscreteBooleanKeyFrame first = new DiscreteBooleanKeyFrame();
            // KeyTime values are offsets from the storyboard's start, not from each other:
            // HideTime 1000 ms means one second after Begin, whatever DisplayTime is.
            first.KeyTime = this.DisplayTime;
            first.Value = true;

            DiscreteBooleanKeyFrame second = new DiscreteBooleanKeyFrame();
            second.KeyTime = this.HideTime;
            second.Value = false;

            displayAnimation.KeyFrames.Add(first);
            displayAnimation.KeyFrames.Add(second);
            Storyboard.SetTarget(this.displayAnimation, this);
            Storyboard.SetTargetProperty(this.displayAnimation, new PropertyPath("IsOpen"));
            storyboard.Children.Add(this.displayAnimation);
            // The default HoldEnd fill keeps IsOpen held at false once the clock ends. Only a
            // later Show, not a direct IsOpen assignment, opens the popup again.
            storyboard.Begin();
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        private static void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving to a non-text element is ignored.
            TextBoxBase textBoxBase = e.NewFocus as TextBoxBase;
            if (textBoxBase != null)
            {
                HwndSource windowHandle = PresentationSource.FromVisual(textBoxBase) as HwndSource;
                if (windowHandle != null)
                {
                    // Call Win32 SetActiveWindow method
                    SetActiveWindow(windowHandle.Handle);
                }
            }
        }
    }
}
