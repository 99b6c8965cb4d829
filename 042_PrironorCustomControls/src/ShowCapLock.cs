/*
 * Exposes as ShowMessage whether keyboard focus is inside the control while Caps Lock is on. The
 * value is recomputed on focus changes and on every previewed key press and release, so toggling
 * Caps Lock while typing updates it. Placement only stores a PlacementMode, Bottom by default, for
 * use by the control's style.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prironor.CustomControls
{
    public class ShowCapLock : ContentControl
    {
        public static readonly DependencyProperty PlacementProperty;
        public static readonly DependencyProperty ShowMessageProperty;

        public PlacementMode Placement
        {
            get { return (PlacementMode)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        }
        public bool ShowMessage
        {
            get
            {
                return (bool)GetValue(ShowMessageProperty);
            }
            set
            {
                SetValue(ShowMessageProperty, value);


            }
        }

        static ShowCapLock()
        {

            PlacementProperty = DependencyProperty.Register("Placement",
                                            typeof(PlacementMode),
                                            typeof(ShowCapLock),
                                            new PropertyMetadata(PlacementMode.Bottom));
            ShowMessageProperty = DependencyProperty.Register("ShowMessage", typeof(bool), typeof(ShowCapLock), new PropertyMetadata(false));
            // Points the default style key at this type, so the theme style for ShowCapLock
            // applies instead of the ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShowCapLock), new FrameworkPropertyMetadata(typeof(ShowCapLock)));

        }


        public ShowCapLock()
        {
            IsKeyboardFocusWithinChanged += ShowCapLock_IsKeyboardFocusWithinChanged;
            PreviewKeyDown += ShowCapLock_PreviewKeyDown;
            PreviewKeyUp += ShowCapLock_PreviewKeyUp;
        }

        void SetShowMessage()
        {
            // Console.CapsLock reads the current toggle state. When focus leaves, the first
            // operand makes the result false whatever Caps Lock is.
            ShowMessage = this.IsKeyboardFocusWithin && Console.CapsLock;
        }

        void ShowCapLock_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetShowMessage();
        }

        void ShowCapLock_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            SetShowMessage();

        }

        void ShowCapLock_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            SetShowMessage();

        }
    }
}
