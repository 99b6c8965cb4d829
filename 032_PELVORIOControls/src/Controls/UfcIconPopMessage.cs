/*
 * Popup that shows a message for a timed span, holding text, an icon resource key and a visibility
 * value. Show stores the text and starts a storyboard whose two discrete key frames drive the
 * popup's IsOpen: true at DisplayTime, then false at HideTime. A class-wide focus handler
 * activates the Win32 window hosting any text box that takes keyboard focus. For content inside
 * the popup, that is the popup's own window, so typing reaches it.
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
    public class UfcIconPopMessage : Popup
    {
        public static readonly DependencyProperty IsDisplayProperty =
            DependencyProperty.Register(
                "IsDisplay",
                typeof(Boolean),
                typeof(UfcIconPopMessage));

        /// <summary>
        /// Text, IconResourceKey and Visibile are only stored; this class's code reads none of
        /// them.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(UfcIconPopMessage),
            new FrameworkPropertyMetadata(string.Empty));


        public static readonly DependencyProperty IconResourceKeyProperty = DependencyProperty.Register(
            "IconResourceKey",
            typeof(string),
            typeof(UfcIconPopMessage),
            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
            "Visibile",
            typeof(Visibility),
            typeof(UfcIconPopMessage),
            new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The default of zero makes Show open the popup at once.
        /// </summary>
        public static readonly DependencyProperty DisplayTimeProperty = DependencyProperty.Register(
            "DisplayTime",
            typeof(KeyTime),
            typeof(UfcIconPopMessage),
            new PropertyMetadata(KeyTime.FromTimeSpan(new TimeSpan(0))));

        /// <summary>
        /// By default the popup closes one second after the start.
        /// </summary>
        public static readonly DependencyProperty HideTimeProperty = DependencyProperty.Register(
    "HideTime",
    typeof(KeyTime),
    typeof(UfcIconPopMessage),
    new PropertyMetadata(KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(1000))));

        /// <summary>
        /// Registered with handledEventsToo set to true, so the handler runs even when an inner
        /// element has already marked the focus event handled.
        /// </summary>
        static UfcIconPopMessage()
        {
            EventManager.RegisterClassHandler(
                   typeof(UfcIconPopMessage),
                   UIElement.PreviewGotKeyboardFocusEvent,
                   new KeyboardFocusChangedEventHandler(OnPreviewGotKeyboardFocus),
                   true);
        }

        public UfcIconPopMessage()
        {
            // Makes the style lookup use this type as its key.
            DefaultStyleKey = typeof(UfcIconPopMessage);
        }

        private BooleanAnimationUsingKeyFrames displayAnimation;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string IconResourceKey
        {
            get { return (string)GetValue(IconResourceKeyProperty); }
            set { SetValue(IconResourceKeyProperty, value); }
        }

        public Visibility Visibile
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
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


        /// <summary>
        /// With the defaults (DisplayTime 0, HideTime 1000 ms), IsOpen turns true at once and false
        /// after one second. With 500 ms and 3000 ms, it opens at 0.5 s and closes at 3 s. Each
        /// call makes a new storyboard, which replaces the earlier animation on IsOpen.
        /// </summary>
        public void Show(string message)
        {
            Text = message;

            Storyboard storyboard = new Storyboard();

            this.displayAnimation = new BooleanAnimationUsingKeyFrames();
            DiscreteBooleanKeyFrame first = new DiscreteBooleanKeyFrame();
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
            // The storyboard's default HoldEnd fill keeps IsOpen held at false after the last
            // frame. Setting IsOpen directly then does not reopen the popup, but calling Show
            // again does.
            storyboard.Begin();
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);

        private static void OnPreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only text inputs are handled; focus moving to any other element changes nothing.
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
